/*
 * Extension helpers that apply a layer, destruction or active state to a GameObject's children.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameObjectExtension
{

    public static void SetLayer(this GameObject parent, int layer, bool includeChild)
    {
        parent.layer = layer;
        if (!includeChild)
        {
            return;
        }

        // Enumerating a transform yields only direct children, so grandchildren keep their layer.
        foreach (Transform child in parent.transform)
        {
            child.gameObject.layer = layer;
        }
    }

    public static void RemoveAllChild(this GameObject parent)
    {
        List<GameObject> childs = new List<GameObject>();
        // Children are listed before destroying so removal does not alter the enumeration in
        // progress.
        foreach (Transform child in parent.transform)
        {
            childs.Add(child.gameObject);
        }

        foreach (GameObject child in childs)
        {
            GameObject.DestroyImmediate(child);
        }
    }


    public static void SetActiveAllChild(this GameObject parent, bool enable)
    {
        foreach (Transform child in parent.transform)
        {
            child.gameObject.SetActive(enable);
        }
    }
}
