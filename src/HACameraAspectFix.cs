/*
 * Forces the main camera aspect to width / height at Start or from the editor button; defaults
 * give about 1.78.
 */
using UnityEngine;

public class HACameraAspectFix : MonoBehaviour
{
    public float width = 1280;
    public float height = 720;

    private void Start()
    {
        FixCameraAspect();
    }

    [EditorButton]
    private void FixCameraAspect()
    {
        Debug.Log("FixCameraAspect");
        Camera.main.aspect = width / height;
    }
}
