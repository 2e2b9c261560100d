/*
 * Shows reorderable lists nested two deep. The top list holds ExampleChild items, and each one has
 * a single-line list of NestedChildCustomDrawer entries, since that is NestedChildList's element
 * type.
 */
using Malee;
using System;
using UnityEngine;

public class NestedExample : MonoBehaviour
{

    [ReorderableList]
    public ExampleChildList list;

    [Serializable]
    public class ExampleChild
    {

        [ReorderableList( singleLine = true)]
        public NestedChildList nested;

    }

    [Serializable]
    public class NestedChild
    {

        public float myValue;

    }

    [Serializable]
    public class NestedChildCustomDrawer
    {

        public bool myBool;
        public GameObject myGameObject;

    }

    [Serializable] public class ExampleChildList : ReorderableArray<ExampleChild> { }
    [Serializable] public class NestedChildList : ReorderableArray<NestedChildCustomDrawer> { }
}
