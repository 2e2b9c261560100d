using System;
using UnityEngine;


// Designed to keep in touch with the fields of ReorderableListAttribute
/// <summary>
/// Attribute used to specify a collection of Unity Objects should be decorated with <see cref="ReorderableList"/>. 
/// </summary>
public class ReorderableAttribute : PropertyAttribute
{
    /// <summary>
    /// All four flags default to true, so every list feature is on unless turned off.
    /// </summary>
    public bool showAdd = true;
    public bool showDelete = true;
    public bool showOrder = true;
    public bool showBox = true;


}
