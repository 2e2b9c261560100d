/*
 * Shows boss health as an image fill that starts hidden, tracks boss health events as a
 * current-to-max ratio, and fades in over one second when EnableHealthBar is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIBossHealthBar : MonoBehaviour
{

    [SerializeField]
    public Image healthBarImage;

    private CanvasGroup canvasGroup;

    private void Awake()
    {
        canvasGroup = gameObject.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;

        EventManager.Instance.AddListener<OnBossHealthChange>(OnBossHealthChange);
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveListener<OnBossHealthChange>(OnBossHealthChange);
    }

    private void OnBossHealthChange(OnBossHealthChange parameters)
    {
        FillHealthBar(parameters.maxHealth, parameters.currentHeath);
    }

    private void FillHealthBar(float maxHealth, float currentHealth)
    {
        float filledRatio = currentHealth / maxHealth;

        // For example, 30 of 120 gives 0.25, and 150 of 100 is held at 1.
        filledRatio = Mathf.Clamp(filledRatio, 0f, 1f);

        healthBarImage.fillAmount = filledRatio;
    }

    public void EnableHealthBar()
    {
        canvasGroup.alpha = 0f;
        canvasGroup.DOFade(1f, 1.0f);
    }
}
