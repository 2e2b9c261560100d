/*
 * Builds Bounds centred on a UI element, a canvas or a camera, with sizes converted from layout
 * units into world or screen units by the matching scale. Each method works on its own with no
 * shared state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TORSATRAGuiHelper {

    private static TORSATRAGuiHelper _Instance;
    public static TORSATRAGuiHelper Instance {
        get {
            if (_Instance == null) {
                _Instance = new TORSATRAGuiHelper();
            }
            return _Instance;
        }
    }

    public Bounds GetRectransformSize(RectTransform rectTransform, Canvas maincanvas) {
        Vector2 scaleFactorVector = new Vector2(maincanvas.scaleFactor, maincanvas.scaleFactor);

        // A world-space canvas is sized by its transform scale rather than by scaleFactor.
        if(maincanvas.renderMode == RenderMode.WorldSpace) {
            scaleFactorVector = maincanvas.transform.localScale;
        }

        // A width of 200 with scaleFactor 1.5 and a local scale of 1 gives 300.
        float width = rectTransform.rect.width * scaleFactorVector.x * rectTransform.localScale.x;
        float height = rectTransform.rect.height * scaleFactorVector.y * rectTransform.localScale.y;
        return new Bounds(rectTransform.transform.position, new Vector3(width, height));
    }

    public Bounds GetCanvasSize(Canvas maincanvas) {
        RectTransform rectTransform = maincanvas.GetComponent<RectTransform>();
        float width = rectTransform.rect.width * maincanvas.scaleFactor;
        float height = rectTransform.rect.height * maincanvas.scaleFactor;
        return new Bounds(rectTransform.transform.position, new Vector3(width, height));
    }

    public Bounds GetCameraSize(Camera cam) {
        // orthographicSize is half the view height, so a size of 5 at aspect 16/9 gives 10 by
        // about 17.78. The result only fits orthographic cameras.
        float height = 2f * cam.orthographicSize;
        float width = height * cam.aspect;
        return new Bounds(cam.transform.position, new Vector3(width, height));
    }

}
