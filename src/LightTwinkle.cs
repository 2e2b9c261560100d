/*
 * Ambient light sprite that pulses. Init sets scale and color, records the starting alpha, and
 * loops fades between that alpha and 75% of it, each leg lasting twinkRate seconds. Hide fades to
 * zero over fadeOutDuration and then destroys the object through the spawner, while Disable fades
 * without destroying. When IndieWorking is set, Awake initializes the instance with its own
 * inspector values.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class LightTwinkleInformation {
	public Color color;
	public float size;
	public float twinkRate = 1;
	public float fadeOutDuration = 0.5f;
}

public class LightTwinkle : MonoBehaviour {
	public bool IndieWorking;
	
	public LightTwinkleInformation lightInformation;
	
	private float firstAlpha;
	
	private SpriteRenderer lightSprite;

	private bool IsInited;

	private void Awake() {
		lightSprite = gameObject.GetComponent<SpriteRenderer>();


		if(IndieWorking) {
			Init(lightInformation);
		}
	}

	public void Init(LightTwinkleInformation lightInformation) {
		// Further Init calls are ignored until Hide or Disable clears IsInited.
		if(IsInited) {
			return;
		}

		lightSprite.DOKill(false);

		gameObject.transform.DOScale(lightInformation.size, 0);
		lightSprite.color = lightInformation.color;
		
		firstAlpha = lightSprite.color.a;
		
		this.lightInformation = lightInformation;
		
		DoTwink();

		IsInited = true;
	}
	
	private void OnDisable() {
		lightSprite.DOKill(false);
	}

	private void OnDestroy() {
		lightSprite.DOKill(false);
	}
	
	private void DoTwink() {
		// For example, a starting alpha of 0.8 dims to 0.6 and then returns to 0.8, and the loop
		// repeats endlessly.
		float alphaResult = firstAlpha - firstAlpha * 0.25f;

		lightSprite.DOFade(alphaResult, lightInformation.twinkRate).OnComplete(() => {
			lightSprite.DOFade(firstAlpha, lightInformation.twinkRate).OnComplete(() => {
				DoTwink();
			});
		});
	}

	public void Hide() {
		IsInited = false;

		lightSprite.DOKill(false);

		lightSprite.DOFade(0, lightInformation.fadeOutDuration).OnComplete(() => {
			SpawnerManager.Instance.Destroy(gameObject);
		});

	}

	public void Disable() {
		IsInited = false;

		lightSprite.DOKill(false);

		lightSprite.DOFade(0, lightInformation.fadeOutDuration);
	}
}
