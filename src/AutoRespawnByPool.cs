/*
 * Returns its GameObject to SpawnerManager lifeTime seconds after every enable.
 */
using System.Collections;
using UnityEngine;

public class AutoRespawnByPool : MonoBehaviour
{
	public float lifeTime;

	private void OnEnable()
	{
		StartCoroutine(Destroy());
	}

	private IEnumerator Destroy()
	{
		yield return new WaitForSeconds(lifeTime);
		SpawnerManager.Instance.Destroy(gameObject);
	}
}
