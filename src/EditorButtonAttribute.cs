/*
 * Marker attribute that is allowed only on methods and holds no data.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class EditorButtonAttribute : PropertyAttribute
{
    public EditorButtonAttribute() { }

}
