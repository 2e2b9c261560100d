/*
 * Relays Unity drag events on this UI object to any handlers subscribed to OnUIDrag.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class CanvasUIEvents : MonoBehaviour, IDragHandler
{
    public Action<PointerEventData> OnUIDrag;

    public void OnDrag(PointerEventData eventData)
    {
        if (OnUIDrag != null)
        {
            OnUIDrag.Invoke(eventData);
        }
    }
}
