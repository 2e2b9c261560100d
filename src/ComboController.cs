using UnityEngine;

/// <summary>
/// Counts kills that follow each other within comboInterval seconds. The second quick kill makes
/// combo 1, the next combo 2, and so on; each rise raises OnComboChange and shows the combo
/// effect. A gap longer than comboInterval drops the combo back to 0 and hides the effect.
/// </summary>
public class ComboController : InstanceManager<ComboController>
{
    public ScoreComboEffect scoreComboEffect;
    public float comboInterval = 1.5f;

    private int currentCombo;
    private float lastKillTime = float.NegativeInfinity;

    protected override void Awake()
    {
        base.Awake();
        EventManager.Instance.AddListener<OnEnemyDead>(OnEnemyDead);
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveListener<OnEnemyDead>(OnEnemyDead);
    }

    private void Update()
    {
        if (currentCombo > 0 && Time.time - lastKillTime > comboInterval)
        {
            currentCombo = 0;
            if (scoreComboEffect != null)
            {
                scoreComboEffect.DisableEffect();
            }
        }
    }

    private void OnEnemyDead(OnEnemyDead eventParams)
    {
        if (Time.time - lastKillTime <= comboInterval)
        {
            currentCombo++;
            if (scoreComboEffect != null)
            {
                scoreComboEffect.DoComboEffect(currentCombo);
            }
            EventManager.Instance.TriggerEvent(new OnComboChange { currentCombo = currentCombo });
        }
        lastKillTime = Time.time;
    }

    public int GetCurrentCombo()
    {
        return currentCombo;
    }
}
