/*
 * Marker attribute with no fields; its effect comes from whatever drawer reads it.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
}
