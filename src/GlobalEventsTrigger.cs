/// <summary>
/// Static shortcuts that build an event payload and send it through EventManager.
/// </summary>
public static class GlobalEventsTrigger
{
    /// <summary>
    /// Listeners registered for OnMusicVolumeChange get the new volume in currentVolume; with none
    /// registered, TriggerEvent returns without calling anything.
    /// </summary>
    public static void OnMusicVolumeChangedTrigger(float volume)
    {
        // Reading EventManager.Instance creates the persistent EventManager object if none exists
        // yet, so these shortcuts work from any scene.
        EventManager.Instance.TriggerEvent(new OnMusicVolumeChange { currentVolume = volume });
    }

    public static void OnSoundVolumeChangedTrigger(float volume)
    {
        EventManager.Instance.TriggerEvent(new OnSoundVolumeChange { currentVolume = volume });
    }

    public static void OnZombieSpawnTrigger(BaseEnemy enemy)
    {
        EventManager.Instance.TriggerEvent(new EnemySpawn { enemy = enemy });
    }

    /// <summary>
    /// This payload and the drop payloads below carry no data, so listeners learn only that the
    /// event happened.
    /// </summary>
    public static void TriggerEventOnMiniGameRatFightZombieDead()
    {
        EventManager.Instance.TriggerEvent(new OnMiniGameRatFightZombieDead());
    }

    public static void TriggerEventOnPlayerReceiveAmmoDrop()
    {
        EventManager.Instance.TriggerEvent(new OnPlayerReceiveAmmoDrop());
    }

    public static void TriggerEventOnPlayerReceiveHPDrop()
    {
        EventManager.Instance.TriggerEvent(new OnPlayerReceiveHPDrop());
    }

    public static void TriggerEventOnReceiveGoldDrop()
    {
        EventManager.Instance.TriggerEvent(new OnReceiveGoldDrop());
    }

    public static void TriggerEventOnReceiveRubyDrop()
    {
        EventManager.Instance.TriggerEvent(new OnReceiveRubyDrop());
    }

    /// <summary>
    /// Handlers run synchronously in registration order, all before this method returns.
    /// </summary>
    public static void TriggerEventOnUpgradeSuccess(int currentLevel, BaseInfor baseInfor)
    {
        EventManager.Instance.TriggerEvent(new OnUpgradeSuccess { currentLevel = currentLevel, baseInfor = baseInfor });
    }
}
