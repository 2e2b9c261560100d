/*
 * Lets the pointer drag a UI map while keeping it inside limits computed in Awake. Update records
 * the pointer when the left button goes down. Each OnDrag moves the map by the pointer delta since
 * the last recorded point, clamps the result, and records the new point.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAndMoveMap : MonoBehaviour, IDragHandler {
	
    public Canvas canvasParent;
    
    [ReadOnly]
    public Bounds limitPosition;
    
    public float moveDuration = 0.01f;
    
    private Vector2 lastTouchPosition = Vector2.zero;

    private RectTransform mapRectTransform;
    
    private Bounds mapSize;
    
    private void Awake()
    {
        CalculateLimitPosition();
    }
    
    [EditorButton]
    private void CalculateLimitPosition()
    {
        mapRectTransform = gameObject.GetComponent<RectTransform>();

        mapSize = TORSATRAGuiHelper.Instance.GetRectransformSize(mapRectTransform, canvasParent);

        Bounds canvasBounds = TORSATRAGuiHelper.Instance.GetCanvasSize(canvasParent);

        Vector2 boxSize = Vector2.zero;

        // Per axis, the half-size is the canvas extent plus twice the map's overhang. For example,
        // a canvas extent of 400 and a map extent of 600 give 400 + 200 * 2 = 800.
        boxSize.x = canvasBounds.extents.x + (mapSize.extents.x - canvasBounds.extents.x) * 2f;
        boxSize.y = canvasBounds.extents.y + (mapSize.extents.y - canvasBounds.extents.y) * 2f;

        limitPosition = new Bounds(canvasParent.transform.position, boxSize * 2);
    }
    
    #region Move with touch handler

    public void OnDrag(PointerEventData eventData)
    {
        MoveMapWithTouch();
    }
    
    private void MoveMapWithTouch()
    {
        Vector2 offsetPosition = (Vector2)Input.mousePosition - lastTouchPosition;

        Vector2 destinationPos = (Vector2)gameObject.transform.position + offsetPosition;

        // The clamp range is the box minus half the map size on each side. In the example above,
        // that is center ± (800 - 600), so the map slides 200 either way, which equals its
        // overhang.
        destinationPos.x = Mathf.Clamp(destinationPos.x, limitPosition.min.x + mapSize.size.x / 2, limitPosition.max.x - mapSize.size.x / 2);

        destinationPos.y = Mathf.Clamp(destinationPos.y, limitPosition.min.y + mapSize.size.y / 2, limitPosition.max.y - mapSize.size.y / 2);

        // Velocity is reset to zero on every call, so no momentum carries between drag events.
        // Each call takes one damped step toward the clamped target.
        Vector3 velocity = Vector2.zero;
        gameObject.transform.position = Vector3.SmoothDamp(gameObject.transform.position, destinationPos, ref velocity, moveDuration);
        
        lastTouchPosition = Input.mousePosition;
    }
    #endregion
    
    private void Update()
    {
        CacheFirstTimeLastTouchPoint();
    }
    
    private void CacheFirstTimeLastTouchPoint()
    {
        if(Input.GetMouseButtonDown(0))
        {
            lastTouchPosition = Input.mousePosition;
            return;
        }
    }
}
