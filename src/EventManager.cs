using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Type-keyed event hub. Instance creates a DontDestroyOnLoad object on first use, so no scene has
/// to hold one. After each scene load, listeners of destroyed objects are dropped and
/// OnEventManagerReloaded tells plain listeners (quests) to register again.
/// </summary>
public class EventManager : MonoBehaviour
{
    private static EventManager instance;

    public static EventManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("EventManager").AddComponent<EventManager>();
            }
            return instance;
        }
    }

    public event Action OnEventManagerReloaded;

    /// <summary>
    /// One entry per handler: the handler as given (to find it again on removal) and a call that
    /// casts the payload back to the handler's type.
    /// </summary>
    private class Listener
    {
        public Delegate handler;
        public Action<IEventParameterBase> invoke;
    }

    private readonly Dictionary<Type, List<Listener>> listeners = new Dictionary<Type, List<Listener>>();

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Handlers whose object went with the old scene are removed; the new scene's objects have
        // already registered in their Awake.
        foreach (var list in listeners.Values)
        {
            list.RemoveAll(listener => listener.handler.Target is UnityEngine.Object && (UnityEngine.Object)listener.handler.Target == null);
        }
        if (OnEventManagerReloaded != null)
        {
            OnEventManagerReloaded();
        }
    }

    /// <summary>
    /// A handler already registered for T is not added twice, so re-registering after a reload
    /// keeps one call per event.
    /// </summary>
    public void AddListener<T>(Action<T> listener) where T : IEventParameterBase
    {
        List<Listener> list;
        if (!listeners.TryGetValue(typeof(T), out list))
        {
            list = new List<Listener>();
            listeners[typeof(T)] = list;
        }
        if (list.Exists(item => item.handler.Equals(listener)))
        {
            return;
        }
        list.Add(new Listener { handler = listener, invoke = parameters => listener((T)parameters) });
    }

    public void RemoveListener<T>(Action<T> listener) where T : IEventParameterBase
    {
        List<Listener> list;
        if (listeners.TryGetValue(typeof(T), out list))
        {
            list.RemoveAll(item => item.handler.Equals(listener));
        }
    }

    /// <summary>
    /// Calls every handler registered for the payload's runtime type, in registration order. A copy
    /// is walked, so handlers may add or remove listeners while it runs.
    /// </summary>
    public void TriggerEvent(IEventParameterBase eventParameters)
    {
        List<Listener> list;
        if (!listeners.TryGetValue(eventParameters.GetType(), out list))
        {
            return;
        }
        foreach (var listener in list.ToArray())
        {
            listener.invoke(eventParameters);
        }
    }
}
