/*
 * Auto-disabling animator that, only in the Darkest environment, spawns a twinkling light at its
 * position shortly after being enabled and fades that light out when the animator object hides.
 */
using UnityEngine;

public class AutoDisableAnimatorWithLight : AutoDisableAnimator {
	[Header("Light Aimbient Effect")]
	public GameObject lightPrefab;
	public LightTwinkleInformation lightInformation;
	
	private LightTwinkle lightTwink;

	protected override void OnEnable() {
		base.OnEnable();

		// Invoke calls SpawnLightTwink by name after 0.1 s, so renaming that method silently stops
		// the spawn.
		Invoke("SpawnLightTwink", 0.1f);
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

	/// <summary>
	/// Only the most recently spawned light is tracked. LightTwinkle.Hide fades it and then
	/// destroys it through the spawner.
	/// </summary>
	private void HideLightTwink() {
		if(lightTwink != null) {
			lightTwink.Hide();
		}
	}
}
