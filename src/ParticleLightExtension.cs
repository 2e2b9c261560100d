/*
 * Particle wrapper that, when activated in the Darkest environment, spawns a twinkling light at
 * its position sized to the particle shape's radius, and fades that light out when the particle
 * hides.
 */
using UnityEngine;

public class ParticleLightExtension : ParticleExtension {
	[Header("Light Twinkles")]
	public GameObject lightPrefab;
	public LightTwinkleInformation lightInformation;
	
	private LightTwinkle lightTwink;

	public override void SetActiveParticle(bool enable) {
		base.SetActiveParticle(enable);

		if(enable == true) {
			SpawnLightTwink();
		}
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

		// This writes into the shared lightInformation object, which Init keeps by reference, so
		// the radius overrides any size set in the inspector.
		lightInformation.size = particleShape.radius;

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
