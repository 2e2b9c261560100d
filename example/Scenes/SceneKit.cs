using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small builders for scene objects: a named object under a parent, a component on a new object,
/// a UI element in screen pixels, blank placeholder art.
/// </summary>
public static class SceneKit
{
    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = position;
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, Vector3 position = default(Vector3)) where T : Component
    {
        return Obj(name, parent, position).AddComponent<T>();
    }

    /// <summary>A UI element: its position is its screen point, size in pixels.</summary>
    public static RectTransform UI(string name, Transform parent, Vector2 screenPoint, Vector2 size)
    {
        GameObject go = new GameObject(name);
        RectTransform rect = go.AddComponent<RectTransform>();
        if (parent != null) rect.SetParent(parent, false);
        rect.sizeDelta = size;
        rect.position = screenPoint;
        return rect;
    }

    public static T UI<T>(string name, Transform parent, Vector2 screenPoint, Vector2 size) where T : Component
    {
        return UI(name, parent, screenPoint, size).gameObject.AddComponent<T>();
    }

    /// <summary>A blank placeholder sprite.</summary>
    public static Sprite Sprite(string name)
    {
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    /// <summary>A blank placeholder clip of the given length.</summary>
    public static AudioClip Clip(string name, float length = 0.5f)
    {
        return AudioClip.Create(name, Mathf.Max(1, (int)(length * 44100)), 1, 44100, false);
    }
}
