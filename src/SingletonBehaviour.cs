using UnityEngine;

/// <summary>
/// Scene singleton base under the name some callers use; the instance lookup is InstanceManager's.
/// </summary>
public class SingletonBehaviour<T> : InstanceManager<T> where T : MonoBehaviour
{
}
