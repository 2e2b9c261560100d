/*
 * Keeps a reorderable list of GameObjects and appends this object to it each time Space is
 * pressed.
 */
using Malee;
using System;
using UnityEngine;

public class GameObjectExample : MonoBehaviour
{

    [ReorderableList]
    public GameObjectList list;


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space)) list.Add(gameObject);
    }
    [Serializable] public class GameObjectList : ReorderableArray<GameObject> { }
}
