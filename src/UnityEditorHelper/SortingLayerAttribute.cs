/*
 * Empty marker attribute for a sorting-layer field that holds no data.
 */
using UnityEngine;

namespace UnityEditorHelper
{
    public class SortingLayerAttribute : PropertyAttribute
    {
    }
}
