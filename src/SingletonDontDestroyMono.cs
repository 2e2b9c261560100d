/*
 * Keeps one instance of T across scene loads: the first copy to run Awake registers itself and
 * survives loading, while later copies destroy their own GameObject.
 */
using UnityEngine;
using DG.Tweening;

public class SingletonDontDestroyMono<T> : MonoBehaviour where T : MonoBehaviour
{

    private static T instance;

    /// <summary>
    /// Returns the instance of this singleton.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
            }

            return instance;
        }
    }
    protected virtual void Awake()
    {
        InitSingleTon();
    }

    void InitSingleTon()
    {
        // If Instance was read before this Awake ran, the scene search may already have stored
        // this very object, and the ID check keeps it from destroying itself.
        if (instance != null && instance.GetInstanceID() != this.GetInstanceID())
            DestroyImmediate(this.gameObject);
        else
        {
            instance = this as T;
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
