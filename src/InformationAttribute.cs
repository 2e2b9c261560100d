/*
 * The constructor takes a message, a type and a placement flag but keeps no fields.
 */
using UnityEngine;

public class InformationAttribute : PropertyAttribute
{
    public InformationAttribute(string message, InformationType type, bool messageAfterProperty) { }

    public enum InformationType
    {
        Error,
        Info,
        None,
        Warning
    }
}
