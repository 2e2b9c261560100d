/*
 * Inspector attribute that holds a source field name, one or two enum values, and hide and inverse
 * flags as data for a property drawer.
 */
using UnityEngine;
using System;


[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct, Inherited = true)]
public class ConditionalEnumHideAttribute : PropertyAttribute
{
    public string ConditionalSourceField = string.Empty;
    public int EnumValue1;
    public int EnumValue2;
    public bool HideInInspector;
    public bool Inverse;

    public ConditionalEnumHideAttribute(string conditionalSourceField, int enumValue1, bool IsHideInInspector = true)
    {
        this.ConditionalSourceField = conditionalSourceField;
        this.EnumValue1 = enumValue1;
        // A single value fills both slots, so one-value and two-value uses are read through the
        // same fields.
        this.EnumValue2 = enumValue1;
        this.HideInInspector = IsHideInInspector;
    }

    /// <summary>
    /// This overload leaves HideInInspector and Inverse false.
    /// </summary>
    public ConditionalEnumHideAttribute(string conditionalSourceField, int enumValue1, int enumValue2)
    {
        this.ConditionalSourceField = conditionalSourceField;
        this.EnumValue1 = enumValue1;
        this.EnumValue2 = enumValue2;
    }
}
