/*
 * Ice overlay placed on a frozen enemy. StartFreeze plays the Appear animation and starts a timer
 * that plays Broken one second before the duration ends. When that second is over, the timer
 * destroys the object through the spawner and spawns expPrefab at its position. DoBroken skips the
 * wait and does the destroy and spawn at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FreezeIce : MonoBehaviour {
	
	public GameObject expPrefab;
	
	private SpriteRenderer spriteRenderer;
	
	private Animator animator;
	
	private IEnumerator brokenCoroutine;

	private void Awake() {
		CacheSpriteRenderer();
		animator = gameObject.GetComponent<Animator>();
	}

	public void StartFreeze(float duration) {
		PlayAppearAnimation();

		if(brokenCoroutine != null) {
			StopCoroutine(brokenCoroutine);
		}

		brokenCoroutine = IEFreeze(duration);

		StartCoroutine(brokenCoroutine);
	}

	private IEnumerator IEFreeze(float duration) {

		// With a duration of 3, Broken starts at 2 s and the object is removed at 3 s. A duration
		// of 1 s or less leaves no hold before Broken plays.
		float waitTime = duration - 1f;

		yield return new WaitForSeconds(waitTime);

		PlayBrokenAnimation();

		yield return new WaitForSeconds(1f);

		SpawnerManager.Instance.Destroy(this.gameObject);

		SpawnExpPrefab();
	}

	private void SetActiveAnimation(bool enable) {
		animator.enabled = enable;
	}

	private void PlayBrokenAnimation() {
		animator.Play("Broken", -1, 0);
	}

	private void PlayAppearAnimation() {
		animator.Play("Appear", -1, 0);
	}

	private void SpawnExpPrefab() {
		GameObject expGo = SpawnerManager.Instance.Instantiate(expPrefab);

		expGo.transform.position = gameObject.transform.position;
	}

	public void SetSortingOrder(int sortingOrder) {
		spriteRenderer.sortingOrder = sortingOrder;
	}

	private void CacheSpriteRenderer() {
		if(spriteRenderer != null) {
			return;
		}

		spriteRenderer = gameObject.GetComponentInChildren<SpriteRenderer>();
	}

	public void DoBroken() {
		// Requires StartFreeze to have run first so that brokenCoroutine is set.
		StopCoroutine(brokenCoroutine);

		SpawnerManager.Instance.Destroy(gameObject);
		SpawnExpPrefab();
	}
}
