/*
 * Takes the first argument as the label and the rest as dropdown options. For example, ("Mode",
 * "A", "B") gives label Mode with options A and B.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropDownSelectionAttribute : PropertyAttribute
{
    public readonly string label;
    public readonly string[] options;
    Queue<string> choices = new Queue<string>();

    public DropDownSelectionAttribute(params string[] attrs)
    {

        foreach (string attr in attrs)
        {
            choices.Enqueue(attr);
        }

        this.label = choices.Dequeue();
        this.options = choices.ToArray();


    }
}
