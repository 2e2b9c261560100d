/*
 * Shows a combo count as "x" plus the amount and restarts the ScorePopup animation. The group
 * fades in only when the effect was inactive. DisableEffect fades it out; Awake calls it with 0 to
 * hide the group at once.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class ScoreComboEffect : MonoBehaviour
{
    public CanvasGroup comboGroup;
    public TextMeshProUGUI textCombo;

    private bool IsActive;

    private Animator animator;
    private void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
        SetTextCombo(string.Empty);
        DisableEffect(0f);
    }

    public void DoComboEffect(int amount)
    {
        if (!IsActive)
        {
            // Skipped while already active, so repeated combos do not restart the fade.
            comboGroup.DOFade(1f, 0.5f);
        }
        // N0 adds digit grouping in the current culture, for example 1500 becomes "x1,500".
        SetTextCombo("x" + amount.ToString("N0"));
        
        animator.Play("ScorePopup", -1, 0f);
        IsActive = true;
    }

    public void DisableEffect(float duration = 0.5f)
    {
        comboGroup.DOFade(0f, duration);
        IsActive = false;
    }

    private void SetTextCombo(string combo)
    {
        textCombo.text = combo;
    }
}
