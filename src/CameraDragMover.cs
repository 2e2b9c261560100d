/*
 * Pans an orthographic camera when the user drags over a UI RectTransform, keeping the view inside
 * a bounding box. Awake sets the orthographic size, reads the camera's view size, and builds the
 * bounds from the rect. Update records the world point where the mouse went down. Each drag event
 * from CanvasUIEvents then tweens the camera, clamped so the view stays inside the bounds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraDragMover : MonoBehaviour
{
    [Header("Bounds")]
    public Bounds limitMoveBound;

    [ConditionalEnumHide("boundType", (int)CameraDragBoundType.BY_RECT_TRANSFORM, true)]
    public RectTransform rectTransform;

    [ConditionalEnumHide("boundType", (int)CameraDragBoundType.BY_RECT_TRANSFORM, true)]
    public Canvas canvas;

    /// <summary>
    /// Camera view size, read once in Awake; half of each axis is the margin kept from the bound
    /// edges when clamping.
    /// </summary>
    private Bounds cameraSize;
    [Header("Configs")]
    public float smoothTimeMove = 0.01f;
    public CameraDragBoundType boundType = CameraDragBoundType.BY_RECT_TRANSFORM;

    private Vector2 lastTouchPosition = Vector2.zero;

    private void Awake()
    {
        FixAspectRatio();

        cameraSize = TORSATRAGuiHelper.Instance.GetCameraSize(GetComponent<Camera>());
        InitBoundsByRectTransform();
    }

    private void FixAspectRatio()
    {
        float orthographicSize = Camera.main.orthographicSize;

        float aspect = (float)Screen.width / Screen.height;
        // Both ratios are rounded to one decimal so near-4:3 screens match: 1024x768 gives 1.3 and
        // equals rounded 4/3, while 1920x1080 gives 1.8 and keeps the current size.
        aspect = (float)System.Math.Round(aspect, 1);
        float fourThirdsAspect = (float)System.Math.Round(4f / 3f, 1);
        if (aspect == fourThirdsAspect) {
            orthographicSize = 6f;
        }

        Camera.main.orthographicSize = orthographicSize;
    }

    private void Update()
    {
        CacheFirstLastTouchPosition();
    }

    private void CacheFirstLastTouchPosition()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastTouchPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            return;
        }
    }

    private void MoveCameraByDragAndTouch()
    {
        var currentTouchPosition = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The press point stays fixed, so moving by press minus current puts the pressed world
        // point back under the cursor: camera at x 0, press at 2, cursor at 3 sends the camera to
        // -1, where the cursor again sees 2.
        var dragOffset = lastTouchPosition - currentTouchPosition;
        var nextPosition = gameObject.transform.position;
        nextPosition += (Vector3)dragOffset;

        // A bound from -10 to 10 with a view 8 wide lets the centre range from -6 to 6.
        nextPosition.x = Mathf.Clamp(nextPosition.x,
            limitMoveBound.min.x + cameraSize.size.x / 2,
            limitMoveBound.max.x - cameraSize.size.x / 2);

        nextPosition.y = Mathf.Clamp(nextPosition.y,
           limitMoveBound.min.y + cameraSize.size.y / 2,
           limitMoveBound.max.y - cameraSize.size.y / 2);

        // Killing the running tween first makes each drag event replace the previous move instead
        // of stacking.
        gameObject.transform.DOKill();
        gameObject.transform.DOMove(nextPosition, smoothTimeMove).SetEase(Ease.OutFlash);
    }

    #region EDITOR BOUND CALCULATOR

    [EditorButton]
    private void InitBoundsByRectTransform()
    {
        if (boundType != CameraDragBoundType.BY_RECT_TRANSFORM)
        {
            return;
        }

        if (rectTransform == null || canvas == null)
        {
            Debug.LogError("CalculateBoundsByRectTransform: Rectransform or canvas is null!");
            return;
        }

        limitMoveBound = TORSATRAGuiHelper.Instance.GetRectransformSize(rectTransform, canvas);
        FixBoundLimitByAspect();
        // The rect must carry CanvasUIEvents; its drag events drive every camera move.
        rectTransform.GetComponent<CanvasUIEvents>().OnUIDrag += OnRectTransformDrag;
    }

    private void FixBoundLimitByAspect()
    {
        var extents = limitMoveBound.extents;
        // The y extent is rebuilt from the x extent, dropping the rect's own height: x extent 10
        // gives 7.69 below aspect 1.7, otherwise 5.88.
        var xShorten = Camera.main.aspect < 1.7f ? 1.3f : 1.7f;
        extents.y = extents.x / xShorten;
        limitMoveBound.extents = extents;
    }

    private void OnRectTransformDrag(PointerEventData eventData)
    {
        MoveCameraByDragAndTouch();
    }

    #endregion EDITOR BOUND CALCULATOR
}
