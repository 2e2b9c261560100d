/*
 * Answers UI hit questions: whether a GameObject is a Button or sits under one, and which UI
 * elements lie under a screen point.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIUtilities : MonoBehaviour {
	/// <summary>
	/// Walks up the parent chain, so a child such as a button's label also counts as a button. A
	/// null input returns false.
	/// </summary>
	public static bool IsButton(GameObject gameObject)
	{
		if (gameObject == null)
		{
			return false;
		}
		Transform trans = gameObject.transform;
		while (trans != null)
		{
			Button button = trans.GetComponent<Button>();
			if (button != null)
			{
				return true;
			}
			trans = trans.parent;
		}
		return false;
	}

	/// <summary>
	/// Every call reuses one shared list, so the next call clears and overwrites a list that was
	/// returned earlier. Without an EventSystem the list comes back empty.
	/// </summary>
	static List<RaycastResult> uiRaycastResultCache = new List<RaycastResult>();
	public static List<RaycastResult> GetUIContainsScreenPos(Vector2 position)
	{
		uiRaycastResultCache.Clear();
		EventSystem eventSystem = EventSystem.current;
		if (eventSystem != null)
		{
			PointerEventData eventData = new PointerEventData(eventSystem);
			eventData.position = position;
			eventSystem.RaycastAll(eventData, uiRaycastResultCache);
		}
		return uiRaycastResultCache;
	}
}
