/*
 * Shows progress by writing a fill fraction, clamped to 0–1, into the sprite material's _Fill
 * value.
 */
using UnityEngine;

public class SpriteHealthBar : MonoBehaviour {
	public SpriteRenderer spriteProgress;
	public void Fill(float value) {
		value = Mathf.Clamp(value, 0, 1);
		spriteProgress.material.SetFloat("_Fill", value);
	}
}
