/*
 * Draws a red wireframe box for scene debugging, centred at origin plus offset and turned by the
 * given rotation.
 */
using UnityEngine;

public class HA_GizmosHelper : MonoBehaviour {
    public static void DrawBox(Vector2 origin, Vector2 offset, Vector2 size, Quaternion rotation) {
        Gizmos.color = Color.red;
        Gizmos.matrix = Matrix4x4.TRS(origin + offset, rotation, Vector3.one);
        Gizmos.DrawWireCube(Vector2.zero, size);
    }
}
