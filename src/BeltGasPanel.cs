/*
 * Shows gas as an image fill equal to the progress fraction. The panel starts hidden with a full
 * fill until Active shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeltGasPanel : BaseBeltPanel {

    public Image gasImage;

    private void Start () {
        this.gameObject.SetActive (false);
        this.gasImage.fillAmount = 1;
    }

    public override void Active () {
        this.gameObject.SetActive (true);
    }

    public override void DeActive () {
        this.gameObject.SetActive (false);
    }

    public override void ShowProgress (float progress) {
        this.gasImage.fillAmount = progress;
    }
}
