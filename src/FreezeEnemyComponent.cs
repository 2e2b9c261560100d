/*
 * Freezes an enemy for a set time. Init must run first to supply the ice prefabs, ice size and
 * sprite renderer. DoFreeze starts a coroutine that raises OnFreezeStart, spawns a randomly chosen
 * ice prefab over the enemy, waits, then clears the flag and raises OnFreezeEnd. BrokenIce
 * shatters the ice and clears the flag early, but the coroutine keeps running, so OnFreezeEnd
 * still fires when the original duration ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FreezeEnemyComponent : MonoBehaviour {
	
	private IEnumerator coroutineFreeze;
	
	private GameObject[] freezeIcePrefabs;

	private float iceSize;
	
	private FreezeIce freezeIce;
	
	private SpriteRenderer enemySpriteRenderer;
	
	private bool isFreezing;

	public System.Action OnFreezeStart;
	public System.Action OnFreezeEnd;
	public bool IsFreezing { get { return isFreezing; } set { isFreezing = value; } }
	
	public void Init(BaseEnemy enemy) {
		freezeIcePrefabs = enemy.freezeIcePrefabs;
		iceSize = enemy.iceSize;
		enemySpriteRenderer = enemy.SpriteRenderer;
	}

	private void OnEnable() {
		isFreezing = false;
	}

	public void DoFreeze(float duration) {
		// Calls made while already frozen are ignored, so they never extend the duration.
		if(isFreezing) {
			return;
		}

		if(coroutineFreeze != null) {
			StopCoroutine(coroutineFreeze);
		}

		coroutineFreeze = Freezing(duration);

		StartCoroutine(coroutineFreeze);
	}

	private IEnumerator Freezing(float duration) {
		isFreezing = true;

		if(OnFreezeStart != null) {
			OnFreezeStart();
		}

		SpawnFreezeIce(duration);

		yield return new WaitForSeconds(duration);

		isFreezing = false;

		if(OnFreezeEnd != null) {
			OnFreezeEnd();
		}
	}

	private void SpawnFreezeIce(float duration) {
		int randomIndex = Random.Range(0, freezeIcePrefabs.Length);

		GameObject iceGo = SpawnerManager.Instance.Instantiate(freezeIcePrefabs[randomIndex]);

		iceGo.transform.position = gameObject.transform.position;
		
		iceGo.transform.localScale = new Vector3(iceSize, iceSize, 1);

		freezeIce = iceGo.GetComponent<FreezeIce>();

		freezeIce.SetSortingOrder(GetSortingOrder());
		
		freezeIce.StartFreeze(duration);
	}

	private int GetSortingOrder() {
		
		if(enemySpriteRenderer == null) {
			// Without a renderer the ice gets a fixed order of 100. Otherwise it draws 5 above the
			// enemy, so 12 becomes 17.
			return 100;
		}

		return enemySpriteRenderer.sortingOrder + 5;
	}

	public void BrokenIce() {
		if(freezeIce != null) {
			freezeIce.DoBroken();
		}

		freezeIce = null;

		isFreezing = false;
	}
}
