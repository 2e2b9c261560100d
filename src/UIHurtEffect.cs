/*
 * Flashes a UI overlay when damage is taken: alpha jumps to 1 and then fades to 0 over one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UIHurtEffect : MonoBehaviour {
	private CanvasGroup canvasGroup;
	
	private IEnumerator coroutineEffect;

	private void Awake() {
		canvasGroup = gameObject.GetComponent<CanvasGroup>();

		if(canvasGroup == null) {
			Debug.LogError("Canvas group is null!");
		}
	}

	public void DoEffect() {
		// Stopping the running fade lets a new hit restart from full alpha instead of competing
		// with the old tween.
		canvasGroup.DOKill(false);

		canvasGroup.alpha = 1;

		canvasGroup.DOFade(0, 1f);
	}
}
