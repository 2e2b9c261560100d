/*
 * Auto-destructing particle that, only in the Darkest environment, spawns a twinkling light at its
 * position shortly after being enabled and fades that light out when the particle hides.
 */
using UnityEngine;

public class AutoDestructParticleWithLight : AutoDestructParticle {
	[Header("Light Aimbient Effect")]
	public GameObject lightPrefab;
	public LightTwinkleInformation lightInformation;
	
	private LightTwinkle lightTwink;

	protected override void OnEnable() {
		base.OnEnable();

		// Invoke calls SpawnLightTwink by name after 0.05 s, so renaming that method silently
		// stops the spawn.
		Invoke("SpawnLightTwink", 0.05f);
	}

	private void SpawnLightTwink() {
		if(EnvironmentManager.Instance == null || EnvironmentManager.Instance.CurrentEnvironmentType != EnvironmentType.Darkest) {
			return;
		}
		
		if(lightPrefab == null) {
			return;
		}
		
		GameObject lightGo = SpawnerManager.Instance.Instantiate(lightPrefab);

		lightGo.transform.position = gameObject.transform.position;

		lightTwink = lightGo.GetComponent<LightTwinkle>();

		lightTwink.Init(lightInformation);
	}

	protected override void Hide() {
		base.Hide();

		HideLightTwink();
	}

	private void HideLightTwink() {
		if(lightTwink != null) {
			lightTwink.Hide();
		}
	}
}
