/// <summary>
/// Base of the bosses: an enemy whose health is announced with OnBossHealthChange (for the boss
/// health bar) when it starts and whenever it is hurt or healed.
/// </summary>
public class BaseBoss : BaseEnemy
{
    protected override void Init()
    {
        base.Init();
        TriggerEventBossHealthChange();
    }

    protected override void DoDamageEnemy(float amount)
    {
        base.DoDamageEnemy(amount);
        TriggerEventBossHealthChange();
    }

    public override void Heal(float amount)
    {
        base.Heal(amount);
        TriggerEventBossHealthChange();
    }

    protected void TriggerEventBossHealthChange()
    {
        EventManager.Instance.TriggerEvent(new OnBossHealthChange
        {
            maxHealth = tempMaxHealth,
            currentHeath = health
        });
    }
}
