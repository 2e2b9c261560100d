/*
 * Draws ammo as a clip image whose fill snaps to whole steps of 1/ammoSegment, and can also write
 * the clip count as text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Ammo percent progress class
/// </summary>
public class AmmoPercentProgress : AmmoUIProgress {
    public Image ammoClipImage;
    public TextMeshProUGUI txtAmmo;
    public int ammoSegment = 10;

    private float percentSegment;

    protected void Awake () {
        percentSegment = 1f / ammoSegment;
    }


    public override void ShowProgress (float progress) {
        // Awake must run first to set percentSegment. With ammoSegment 10, progress 0.34 gives
        // 3.4, which rounds to 3 and a fill of 0.3.
        int filledSegments = Mathf.RoundToInt (progress / percentSegment);
        ammoClipImage.fillAmount = percentSegment * filledSegments;
    }

    public override void ShowProgress (float progress, int clip) {
        ShowProgress (progress);

        if ( txtAmmo == null ) {
            return;
        }
        txtAmmo.text = clip.ToString ();
    }
}
