/*
 * Shows health as the bar's fill fraction and as a whole number with culture group separators,
 * e.g. 1,234.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthBar : MonoBehaviour
{
    public Image healthBar;
    public TextMeshProUGUI healthBarCount;

    public void ShowProgress(float progress, int health)
    {
        healthBar.fillAmount = progress;
        healthBarCount.text = health.ToString("N0");
    }

}
