/*
 * Heals the player by a fraction of maximum health when used: 0.5 with maxHealth 200 adds 100.
 * Nothing happens when no player controller exists.
 */
using UnityEngine;

/// <summary>
/// Health dropping item.
/// </summary>
public class HealthDroppingItem : DroppingItem {
    public float bonusHeathPercent = 0.5f;

    void Awake() {
        droppingItem = DROPPING_ITEM.HEALTH;
    }

    public override void Use() {
        base.Use();
        
        if (Finder.Instance.playerController != null)
            Finder.Instance.playerController.Health += bonusHeathPercent * Finder.Instance.playerController.maxHealth;
    }
}
