/*
 * Base for hostile projectiles that can be shot and that hurt the player. StartMoving lazily
 * caches the player, so subclasses call it before they read player. OnCompleteMoving hurts the
 * player and hides the projectile. SlowDown briefly lowers the time scale of the movement tween
 * stored in tweenMove.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class DamageableEntity : BaseEntity
{
    [Header("Defaults")] public float slowDownPercent = 0.8f;
    [Header("Options")] [HideInInspector] public float damage;
    public float speed;
    [HideInInspector] public float shieldPenetration;
    protected PlayerController player;
    protected IEnumerator coroutineSlowdown;
    protected TweenerCore<Vector3, Path, PathOptions> tweenMove;

    protected virtual void DoDamage(GameObject victim)
    {
        var t = victim.transform;
        // Climbs from the hit object toward the root until one level has an IDamagable. If even
        // the root has none, it logs and deals no damage.
        while (t.gameObject.GetComponent<IDamagable>() == null)
        {
            if (t.parent == null) break;

            t = t.parent;
        }

        if (t.gameObject.GetComponent<IDamagable>() == null)
        {
            DebugColor.Log("Victim can't damaged!", Color.red);
            return;
        }

        var damageInfo = new DamageExtraInfomation();
        damageInfo.damageByType = DamagedByType.None;
        damageInfo.damageByWeapon = DamageableWeapon.NONE;
        t.gameObject.GetComponent<IDamagable>().TakeDamage(damage, damageInfo);
    }

    public virtual void StartMoving()
    {
        if (player == null) player = Finder.Instance.playerController;
    }

    protected virtual void OnCompleteMoving()
    {
        player.Hurt(damage, shieldPenetration);
        player.CreateBloodExp();
        Hide();
    }

    protected virtual void SlowDown()
    {
        if (tweenMove == null) return;

        // Restarting the coroutine lets each new hit extend the slowdown: hits at 0 s and 0.3 s
        // restore full speed at 0.8 s.
        if (coroutineSlowdown != null) StopCoroutine(coroutineSlowdown);
        coroutineSlowdown = IE_SlowDown();
        StartCoroutine(coroutineSlowdown);
    }

    public IEnumerator IE_SlowDown()
    {
        tweenMove.timeScale = slowDownPercent;
        yield return new WaitForSeconds(0.5f);
        tweenMove.timeScale = 1;
    }
}
