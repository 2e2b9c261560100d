/*
 * Shows ammo as a liquid level by tweening the liquid image's local y to -(1 - progress) ×
 * liquidHeight, where liquidHeight is the image height from Awake. For example, progress 0.25 with
 * height 200 gives y -150. The tween lasts progressSpeed × deltaTime, about 0.16 s at 60 fps.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LiquidPercentProgress : AmmoUIProgress
{
    public Image liquidImage;
    public Mask mask;
    public float liquidHeight;

    public TMPro.TextMeshProUGUI txtAmmo;

    public float progressSpeed = 10f;

    public override void ShowProgress(float progress)
    {
        var position = (Vector3.down * (1f - progress)) * liquidHeight;

        liquidImage.rectTransform.DOLocalMoveY(
            position.y,
            progressSpeed * Time.deltaTime);
    }
    
    public override void ShowProgress(float progress, int clip)
    {
        ShowProgress(progress);
        txtAmmo.text = clip.ToString();
    }

    protected void Awake()
    {
        liquidHeight = liquidImage.rectTransform.sizeDelta.y;
    }
}
