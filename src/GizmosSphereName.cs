/*
 * Holds only a name-drawing toggle and a gizmo color, which is yellow by default.
 */
using UnityEngine;


public class GizmosSphereName : MonoBehaviour
{
    public bool IsDrawName = false;
    public Color color = Color.yellow;
}
