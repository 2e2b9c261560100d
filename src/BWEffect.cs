/*
 * Blends each rendered camera frame through a material, feeding intensity to its _bwBlend
 * property, also in edit mode; at zero intensity the frame is copied unchanged without the
 * material.
 */
using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode]
public class BWEffect : MonoBehaviour {
    public float intensity;
    public Material material;
    void OnRenderImage(RenderTexture source, RenderTexture destination) {
        if (intensity == 0) {
            Graphics.Blit(source, destination);
            return;
        }
        
        material.SetFloat("_bwBlend", intensity);
        Graphics.Blit (source, destination, material);
    }
}
