/*
 * Scene-wide marker for where a grenade will land. Show moves the lazily found static instance to
 * the given position, with z set to 0, and switches on the target circle for the grenade type.
 * Hide turns off the last circle shown and the indicator itself. Awake registers the instance and
 * hides it.
 */
using UnityEngine;

public class GrenadeIndicator : MonoBehaviour {
	
	private static GrenadeIndicator instance;

	public TargetCircle[] targetCircles;
	
	private TargetCircle currentTargetCircle;
	
	public static GrenadeIndicator Instance {
		get {
			
			if(instance == null) {
				instance = FindObjectOfType<GrenadeIndicator>();
			}

			return instance;
		}

		set {
			instance = value;
		}
	}
	
	private void Awake() {
		Instance = this;

		Instance.Hide();
	}

	public void Show(Vector3 pos, float radius, ITEM_TYPE grenadeType) {
		if(Instance == null) {
			return;
		}

		if(Instance.gameObject.activeInHierarchy == false) {
			Instance.gameObject.SetActive(true);
		}

		pos.z = 0;

		Instance.gameObject.transform.position = pos;

		int circleIndex = 0;

		// FROZEN_GRENADE maps to circle 0 and ICE_GRENADE to circle 1. Any other type falls back
		// to circle 0.
		switch (grenadeType)
		{
			case ITEM_TYPE.FROZEN_GRENADE:
				circleIndex = 0;
				break;

			case ITEM_TYPE.ICE_GRENADE:
				circleIndex = 1;
				break;

		}

		TargetCircle circle = targetCircles[circleIndex];

		if(circle.gameObject.activeInHierarchy == false) {
			circle.gameObject.SetActive(true);
		}

		// Only this circle is tracked for Hide. A different circle shown by an earlier call stays
		// active.
		currentTargetCircle = circle;
	}

	public void Hide() {
		if(Instance == null) {
			return;
		}

		if(currentTargetCircle != null) {
			currentTargetCircle.gameObject.SetActive(false);
		}

		if(Instance.gameObject.activeInHierarchy == true) {
			Instance.gameObject.SetActive(false);
		}
	}
}
