using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The GamePlay level: waves, zombies, enemy projectiles and pooled effects.</summary>
public class GamePlayLevelTests
{
    List<string> events = new List<string>();
    List<OnEnemyDead> dead = new List<OnEnemyDead>();
    int hurts;

    void Load()
    {
        TestKit.Load("GamePlay");
        EventManager.Instance.AddListener<OnShowUpReadyEnd>(e => events.Add("ready"));
        EventManager.Instance.AddListener<OnSubWaveChange>(e => events.Add("subwave"));
        EventManager.Instance.AddListener<OnGamePlayEnding>(e => events.Add("ending"));
        EventManager.Instance.AddListener<Event_DialogOpened>(e => events.Add(e.dialog.GetType().Name));
        EventManager.Instance.AddListener<OnEnemyDead>(e => dead.Add(e));
        EventManager.Instance.AddListener<OnPlayerHealthChange>(e => hurts++);
    }

    static DamageExtraInfomation Hit(DamagedByType type, DamageableWeapon weapon = DamageableWeapon.AK47)
    {
        return new DamageExtraInfomation { damageByType = type, damageByWeapon = weapon };
    }

    static void RunUntil(Func<bool> done, float maxSeconds)
    {
        for (int frames = (int)(maxSeconds * 60); frames > 0 && !done(); frames--) EngineHost.Step();
        Assert.True(done(), "not reached in " + maxSeconds + " s");
    }

    /// <summary>The live zombie of that type once it has stopped walking and attacks.</summary>
    static T Attacking<T>(float maxSeconds = 30f) where T : BaseEnemy
    {
        T found = null;
        RunUntil(() => (found = Array.Find(Object.FindObjectsOfType<T>(), z => !z.IsActive)) != null, maxSeconds);
        return found;
    }

    static void KillAllBut(BaseEnemy keep)
    {
        foreach (BaseEnemy enemy in Object.FindObjectsOfType<BaseEnemy>())
        {
            if (enemy != keep && !(enemy is ZombieGuard)) enemy.TakeDamage(100000f, Hit(DamagedByType.Explosion));
        }
    }

    [Fact]
    public void G1_ReadyCountdownStartsTheWavesAndTheLastKillShowsVictory()
    {
        Load();
        Image number = NotificationReadyGame.Instance.imageTextNotification;
        EngineHost.Step(2);
        Assert.Equal("text_3", number.sprite.name);
        EngineHost.RunSeconds(0.8f);
        Assert.Equal("text_2", number.sprite.name);
        EngineHost.RunSeconds(0.8f);
        Assert.Equal("text_1", number.sprite.name);
        EngineHost.RunSeconds(2f);
        Assert.DoesNotContain("ready", events);
        EngineHost.RunSeconds(1f);
        Assert.Equal(new[] { "NotificationReadyGame", "ready" }, events);

        // The first zombie comes out of the bottom spawner and walks its path plus the first barrier slot.
        RunUntil(() => events.Contains("subwave"), 1f);
        var bar = Object.FindObjectOfType<WaveProgressBar>();
        float thumbX = bar.thumb.transform.position.x;
        BaseEnemy first = Object.FindObjectOfType<ZombieNormal>();
        Assert.Equal(new Vector3(9.5f, -2.5f, 0), first.transform.position);
        Assert.Equal(new[] { new Vector3(6, -3, 0), new Vector3(2, -2, 0), new Vector3(-3.5f, 1.5f, 0) }, first.GetComponent<WaypointsEnemyMover>().waypoints);
        EngineHost.RunSeconds(1f);
        Assert.True(first.transform.position.x < 9f && first.IsActive);
        Assert.True(bar.thumb.transform.position.x > thumbX);
        Assert.Equal(1f, bar.GetComponent<CanvasGroup>().alpha, 2);
        Assert.True(Object.FindObjectOfType<ZombieDetectUIAnimation>().progressAnimation.fillAmount > 0f);
        RunUntil(() => !first.IsActive, 10f);
        Assert.Equal(new Vector3(-3.5f, 1.5f, 0), first.transform.position);

        // Every zombie of both waves killed: victory, and the second wave did run.
        RunUntil(() =>
        {
            foreach (BaseEnemy enemy in Object.FindObjectsOfType<BaseEnemy>()) enemy.TakeDamage(100000f, Hit(DamagedByType.BULLET));
            return events.Contains("ending");
        }, 80f);
        Assert.Equal(1, GameLevelController.Instance.GetCurrentLevelWave().CurrentWaveIndex);
        Assert.Equal("NotificationVictory", events[events.Count - 1]);
        Assert.False(GamePlayScene.player.IsDead);
    }

    [Fact]
    public void G1_PlayerDeathStopsTheWavesAndShowsTheEndGameNotice()
    {
        Load();
        RunUntil(() => events.Contains("subwave"), 6f);
        GamePlayScene.player.Hurt(100000f, 1f);
        Assert.Equal(new[] { "ending", "NotificationEndGame" }, events.GetRange(events.Count - 2, 2));
        int subWaves = events.FindAll(e => e == "subwave").Count;
        EngineHost.RunSeconds(10f);
        Assert.Equal(subWaves, events.FindAll(e => e == "subwave").Count);
        Assert.Single(events.FindAll(e => e == "ending"));
    }

    [Fact]
    public void G2_EveryZombieWalksAttacksDoesItsSpecialAndDiesByTheLastWeapon()
    {
        Load();
        var summoned = new List<BaseEnemy>();
        EventManager.Instance.AddListener<OnWaveRootSpawnEnemy>(e => { if (e._enemy.IsActive) summoned.Add(e._enemy); });
        var attacking = new HashSet<Type>();
        bool healing = false, thrown = false;
        RunUntil(() =>
        {
            foreach (BaseEnemy zombie in Object.FindObjectsOfType<BaseEnemy>()) if (!zombie.IsActive) attacking.Add(zombie.GetType());
            healing |= Object.FindObjectOfType<EffectHealArea>() != null;
            thrown |= Object.FindObjectOfType<BulletEnemyThrower>() != null;
            return attacking.Count == 8;
        }, 25f);
        Assert.DoesNotContain(typeof(ZombieBomber), attacking);
        Assert.True(healing && thrown);
        Assert.True(GamePlayScene.player.Health < GamePlayScene.player.maxHealth);

        // The bomber blew up at the barrier and went back to the pool; it killed nobody's weapon.
        Assert.Equal(EnemyType.Zombie_Bomber, dead[0].deadInfomation.enemyType);
        Assert.Equal(DamageableWeapon.NONE, dead[0].deadInfomation.lastDamagedWeapon);
        Assert.False(dead[0].deadEnemy.gameObject.activeSelf);
        // The dracula woke up with its other collider; the tank's children walk the rest of its path.
        ZombieDracula dracula = Object.FindObjectOfType<ZombieDracula>();
        Assert.True(dracula.colliderAwaken.gameObject.activeSelf && !dracula.colliderNormal.gameObject.activeSelf);
        List<Vector3> tankPath = Object.FindObjectOfType<ZombieTank>().GetComponent<WaypointsEnemyMover>().waypoints;
        Assert.NotEmpty(summoned);
        foreach (BaseEnemy child in summoned)
        {
            List<Vector3> path = child.GetComponent<WaypointsEnemyMover>().waypoints;
            Assert.Equal(tankPath.GetRange(tankPath.Count - path.Count, path.Count), path);
        }

        var weapons = new[] { DamageableWeapon.ROCKET, DamageableWeapon.SAW_BLADE, DamageableWeapon.BARRET_M82A1 };
        int killed = dead.Count, shots = 0;
        foreach (BaseEnemy zombie in Object.FindObjectsOfType<BaseEnemy>())
        {
            DamageableWeapon weapon = weapons[shots++ % weapons.Length];
            zombie.TakeDamage(100000f, Hit(DamagedByType.BULLET, weapon));
            if (zombie is ZombieGuard) zombie.TakeDamage(100000f, Hit(DamagedByType.BULLET, weapon));
            Assert.Equal(zombie, dead[dead.Count - 1].deadEnemy);
            Assert.Equal(zombie.enemyType, dead[dead.Count - 1].deadInfomation.enemyType);
            Assert.Equal(weapon, dead[dead.Count - 1].deadInfomation.lastDamagedWeapon);
        }
        Assert.Equal(killed + shots, dead.Count);
    }

    [Fact]
    public void G2_AGuardsShieldTakesHitsAndAFreezeOrBreakStopsItsAttackWithoutDoublingIt()
    {
        Load();
        ZombieGuard guard = Attacking<ZombieGuard>();
        KillAllBut(guard);
        EngineHost.RunSeconds(3f);
        int before = hurts;
        EngineHost.RunSeconds(3f);
        Assert.Equal(3, hurts - before);

        guard.Freeze(3f);
        before = hurts;
        EngineHost.RunSeconds(2.9f);
        Assert.Equal(0, hurts - before);
        EngineHost.RunSeconds(3f);
        Assert.Equal(3, hurts - before);

        // 120 breaks the 100 shield without reaching health; the break stuns it for a second.
        guard.TakeDamage(120f, Hit(DamagedByType.BULLET));
        before = hurts;
        EngineHost.RunSeconds(3.9f);
        Assert.Equal(3, hurts - before);
        guard.TakeDamage(149f, Hit(DamagedByType.BULLET));
        Assert.Empty(dead.FindAll(d => d.deadEnemy == guard));
        guard.TakeDamage(1f, Hit(DamagedByType.BULLET));
        Assert.Equal(guard, dead[dead.Count - 1].deadEnemy);
    }

    bool Dead(BaseEnemy zombie)
    {
        return dead.Exists(d => d.deadEnemy == zombie);
    }

    [Fact]
    public void G2_AnAwakeDraculaHasItsAwakenHealthAndIronManTakesMoreFromBlastsThanBullets()
    {
        Load();
        ZombieDracula dracula = Attacking<ZombieDracula>();
        dracula.TakeDamage(249f, Hit(DamagedByType.BULLET));
        Assert.False(Dead(dracula));
        dracula.TakeDamage(1f, Hit(DamagedByType.BULLET));
        Assert.True(Dead(dracula));

        // 200 health: the base takes the hit as it is, then the hit scaled by type (x0.5 bullet, x1.5 other).
        ZombieIronMan ironMan = Attacking<ZombieIronMan>();
        ironMan.TakeDamage(100f, Hit(DamagedByType.BULLET));
        Assert.False(Dead(ironMan));
        ironMan.TakeDamage(20f, Hit(DamagedByType.Explosion));
        Assert.True(Dead(ironMan));
    }

    [Fact]
    public void G2_AHealerHealsTheZombiesInItsCircle()
    {
        Load();
        ZombieHealer healer = Attacking<ZombieHealer>();
        BaseEnemy near = Array.Find(Object.FindObjectsOfType<ZombieNormal>(), z => Vector2.Distance(z.transform.position, healer.transform.position) < 2f);
        BaseEnemy far = Object.FindObjectOfType<ZombieThrower>();
        near.TakeDamage(near.maxHealth - 1f, Hit(DamagedByType.BULLET));
        far.TakeDamage(far.maxHealth - 1f, Hit(DamagedByType.BULLET));
        RunUntil(() => healer.GetComponent<Animator>().GetBool("IsHealing"), 3.5f);
        EngineHost.RunSeconds(3.5f);
        Assert.False(healer.GetComponent<Animator>().GetBool("IsHealing"));
        near.TakeDamage(25f, Hit(DamagedByType.BULLET));
        far.TakeDamage(25f, Hit(DamagedByType.BULLET));
        Assert.False(Dead(near));
        Assert.True(Dead(far));
    }

    [Fact]
    public void G2_FreezeHoldsAWalkingZombieUnderIceThenItWalksOn()
    {
        Load();
        RunUntil(() => Object.FindObjectOfType<ZombieFly>() != null, 7f);
        ZombieFly fly = Object.FindObjectOfType<ZombieFly>();
        fly.Freeze(2f);
        FreezeIce ice = Object.FindObjectOfType<FreezeIce>();
        Assert.Equal(fly.transform.position, ice.transform.position);
        Assert.Equal(fly.GetComponentInChildren<SpriteRenderer>().sortingOrder + 5, ice.GetComponentInChildren<SpriteRenderer>().sortingOrder);
        Vector3 at = fly.transform.position;
        fly.Freeze(5f);
        EngineHost.RunSeconds(1.9f);
        Assert.Equal(at, fly.transform.position);
        Assert.False(fly.GetComponent<Animator>().enabled);
        EngineHost.RunSeconds(0.2f);
        Assert.False(ice.gameObject.activeSelf);
        Assert.True(GameObject.Find("IceShatter(Clone)").activeSelf);
        EngineHost.RunSeconds(0.5f);
        Assert.NotEqual(at, fly.transform.position);
        Assert.True(fly.IsActive && fly.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void G2_SortingFixersDrawLowerZombiesOnTopAndTheBarrierAreaPinsNormalOnes()
    {
        Load();
        RunUntil(() => Object.FindObjectOfType<ZombieIronMan>() != null, 12f);
        EngineHost.Step();
        foreach (Renderer body in new Renderer[] { Object.FindObjectOfType<ZombieFly>().GetComponentInChildren<SpriteRenderer>(), Object.FindObjectOfType<ZombieIronMan>().GetComponent<MeshRenderer>() })
        {
            Assert.Equal(-(int)Camera.main.WorldToScreenPoint(body.bounds.min).y, body.sortingOrder);
        }
        ZombieNormal normal = Attacking<ZombieNormal>();
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(500, normal.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.False(normal.GetComponent<SortingLayerEnemyFixer>().enabled);
    }

    static T Projectile<T>(Vector3 at) where T : DamageableEntity
    {
        T projectile = SceneKit.Add<T>(typeof(T).Name, null, at);
        projectile.damage = 50f;
        projectile.shieldPenetration = 0.4f;
        projectile.speed = 10f;
        return projectile;
    }

    [Fact]
    public void G3_EnemyProjectilesReachThePlayerAndHurtItThroughItsShield()
    {
        Load();
        EngineHost.Step();
        PlayerController player = GamePlayScene.player;
        float health = player.Health, shield = player.Shield;
        // 9 units at 10 a second; a hit slows the first half second to 8, so it lands 0.1 s late.
        var straight = Projectile<ProjectileStraightDamageToPlayer>(new Vector3(5, 0, 0));
        straight.StartMoving();
        straight.TakeDamage(1f, Hit(DamagedByType.BULLET));
        EngineHost.RunSeconds(0.95f);
        Assert.Equal(health, player.Health);
        EngineHost.RunSeconds(0.1f);
        Assert.Equal(health - 20f, player.Health, 3);
        Assert.Equal(shield - 30f, player.Shield, 3);
        Assert.False(straight.gameObject.activeSelf);

        var curve = Projectile<ProjectileCurveDamageToPlayer>(new Vector3(4, 2, 0));
        var fall = Projectile<ProjectileFreeFallToPlayer>(new Vector3(0, 3, 0));
        fall.velocity = new Vector3(-4, 2, 0);
        var ahead = Projectile<ProjectileMoveByDirection>(new Vector3(4, -1, 0));
        ahead.moveDirection = Vector2.left;
        fall.layerCheckCollider = ahead.layerCheckCollider = LayerMask.GetMask("Bound");
        foreach (DamageableEntity projectile in new DamageableEntity[] { curve, fall, ahead }) projectile.StartMoving();
        RunUntil(() => !curve.gameObject.activeSelf && !fall.gameObject.activeSelf && !ahead.gameObject.activeSelf, 3f);
        // Each hit took its whole 50: the shield ran out on the last, and health took the rest.
        Assert.Equal(0f, player.Shield);
        Assert.Equal(health + shield - 200f, player.Health, 3);
    }

    [Fact]
    public void G12_ZombieEffectsGoBackToThePoolAreHandedBackAndLightUpTheDark()
    {
        Load();
        RunUntil(() => Object.FindObjectOfType<ZombieNormal>() != null, 6f);
        Object.FindObjectOfType<ZombieNormal>().TakeDamage(1000f, Hit(DamagedByType.BULLET));
        GameObject exp = GameObject.Find("ZombieDeathExp(Clone)");
        EngineHost.RunSeconds(1.5f);
        Assert.False(exp.activeSelf);
        RunUntil(() => Object.FindObjectOfType<ZombieFly>() != null, 2f);
        Object.FindObjectOfType<ZombieFly>().TakeDamage(1000f, Hit(DamagedByType.BULLET));
        Assert.Same(exp, GameObject.Find("ZombieDeathExp(Clone)"));

        ZombieGuard guard = null;
        RunUntil(() => (guard = Object.FindObjectOfType<ZombieGuard>()) != null, 5f);
        guard.TakeDamage(1f, Hit(DamagedByType.BULLET));
        GameObject spark = GameObject.Find("ShieldSpark(Clone)");
        GameObject plus = SpawnerManager.Instance.Instantiate(GamePlayScene.zombiePrefabs[5].GetComponent<ZombieHealer>().effectHeal);
        EngineHost.RunSeconds(0.4f);
        Assert.False(spark.activeSelf);
        EngineHost.RunSeconds(0.3f);
        Assert.False(plus.activeSelf);

        // The bomber's blast: a light in this dark level, its debris let go, both gone when it ends.
        RunUntil(() => dead.Exists(d => d.deadInfomation.enemyType == EnemyType.Zombie_Bomber), 8f);
        GameObject blast = GameObject.Find("BomberExplosion(Clone)");
        Transform debris = blast.transform.Find("Debris");
        EngineHost.RunSeconds(0.25f);
        GameObject light = GameObject.Find("LightTwinkle(Clone)");
        Assert.Equal(blast.transform.position, light.transform.position);
        Assert.Null(debris.parent);
        EngineHost.RunSeconds(2.5f);
        Assert.False(blast.activeSelf || light.activeSelf);
    }

    [Fact]
    public void G12_SetPiecesAndHudEffectsDoTheirOneThing()
    {
        Load();
        EngineHost.Step();
        Transform camera = Camera.main.transform;
        camera.GetComponent<CameraShake>().ShakeCamera(0.25f, 1f, new Vector3(1, 1, 0));
        EngineHost.Step();
        Assert.NotEqual(Vector3.zero, camera.localEulerAngles);
        EngineHost.Step(4);
        Assert.Equal(Vector3.zero, camera.localEulerAngles);

        SmokeEmiter car = Object.FindObjectOfType<SmokeEmiter>();
        car.Emit();
        car.Emit();
        Assert.Single(Array.FindAll(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "CarSmoke(Clone)"));

        // The camp fire brings a light sized to its shape only when the level is darkest.
        ParticleLightExtension fire = Object.FindObjectOfType<ParticleLightExtension>();
        EnvironmentManager.Instance.CurrentEnvironmentType = EnvironmentType.Normal;
        fire.SetActiveParticle(true);
        Assert.Null(GameObject.Find("LightTwinkle(Clone)"));
        EnvironmentManager.Instance.CurrentEnvironmentType = EnvironmentType.Darkest;
        fire.SetParticleShapeRadius(3f);
        fire.SetActiveParticle(true);
        GameObject light = GameObject.Find("LightTwinkle(Clone)");
        fire.SetActiveParticle(false);
        fire.StartAutoHide();

        ParticleDetacher trail = SpawnerManager.Instance.Instantiate(GamePlayScene.zombiePrefabs[8].GetComponent<ZombieThrower>().bulletPrefab).GetComponentInChildren<ParticleDetacher>();
        trail.Dettach(1f);
        Assert.Null(trail.transform.parent);
        Assert.Equal(0f, trail.GetComponent<ParticleSystem>().emission.rateOverTime.constant);

        GrenadeIndicator.Instance.Show(Vector3.zero, 1f, ITEM_TYPE.NORMAL_GRENADE);
        TargetCircle circle = GrenadeIndicator.Instance.targetCircles[0];
        RectTransform thumb = Object.FindObjectOfType<WaveProgressBar>().thumb.rectTransform;
        thumb.position += Vector3.left * 50f;
        EngineHost.RunSeconds(0.12f);
        Assert.Equal(-1f, thumb.localScale.x);
        EngineHost.RunSeconds(1.4f);
        Assert.Equal(3f, light.transform.localScale.x);
        Assert.False(trail.gameObject.activeSelf);
        Assert.True(circle.innerCircle.transform.eulerAngles.z > 1f && circle.outerCircle.transform.eulerAngles.z < 359f);
        Assert.InRange(GameObject.Find("MoonGlow").GetComponent<SpriteRenderer>().color.a, 0.6f, 0.79f);
        EngineHost.RunSeconds(1.6f);
        Assert.False(GameObject.Find("Canvas").transform.Find("LevelTitle").gameObject.activeSelf);
        EngineHost.RunSeconds(3f);
        Assert.False(fire.gameObject.activeSelf || light.activeSelf);
        Assert.True(GameObject.Find("Crow").GetComponent<Animator>().Played.Count >= 2);

        // A marker attached to a walking zombie follows it and goes a while after the zombie dies.
        RunUntil(() => Object.FindObjectOfType<ZombieNormal>() != null, 2f);
        ZombieNormal zombie = Object.FindObjectOfType<ZombieNormal>();
        AttachComponent marker = SceneKit.Add<AttachComponent>("Marker");
        marker.delayHide = 1f;
        marker.StartAttach(zombie.transform);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(zombie.transform.position, marker.transform.position);
        zombie.TakeDamage(1000f, Hit(DamagedByType.BULLET));
        EngineHost.RunSeconds(1.1f);
        Assert.True(marker == null);
    }
}
