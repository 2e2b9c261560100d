using UnityEngine;

/// <summary>
/// Scene singleton base. Instance is the object that woke last, or the first one found in the
/// scene when none has woken yet; it is null when the scene holds none.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
