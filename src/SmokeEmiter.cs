/*
 * Spawns a smoke particle at this position unless the last one spawned, children included, is
 * still alive, so only one smoke plays at a time.
 */
using UnityEngine;

public class SmokeEmiter : MonoBehaviour
{
	public GameObject smokePrefab;
	private ParticleSystem particleSmoke;
	public void Emit()
	{
		if (particleSmoke != null && particleSmoke.IsAlive(true))
		{
			return;
		}
		var smoke = SpawnerManager.Instance.Instantiate(smokePrefab);
		smoke.transform.position = gameObject.transform.position;
		particleSmoke = smoke.GetComponent<ParticleSystem>();
	}
}
