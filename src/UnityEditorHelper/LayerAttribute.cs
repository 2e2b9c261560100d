using System;
using UnityEngine;

namespace UnityEditorHelper
{
    /// <summary>
    /// Attribute used to make a float or int variable in a script be treated as a Layer selection dropdown in the inspector.
    /// </summary>
    public class LayerAttribute : PropertyAttribute
    {
    }
}
