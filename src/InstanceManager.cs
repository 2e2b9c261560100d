/*
 * Keeps one static Instance per subclass type: each Awake overwrites it with itself, and a null
 * read falls back to FindObjectOfType.
 */
using UnityEngine;

public class InstanceManager<T>  : MonoBehaviour where T : MonoBehaviour
{

    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
        set { _instance = value; }
    }

    protected virtual void Awake()
    {
        Instance = this as T;
    }

    public bool useCommonSettings = true;


}
