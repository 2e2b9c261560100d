/*
 * Shows progress as a whole number. The int cast truncates it, so 12.9 displays as 12.
 */
using TMPro;

public class AmmoTextProgress : AmmoUIProgress {

    public TextMeshProUGUI ammoText;

    public override void ShowProgress (float progress) {
        ammoText.text = ((int)progress).ToString ( "N0");
    }
}
