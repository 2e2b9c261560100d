/*
 * Plays the GamePlay level in EngineHost's simulated time and with taps, and checks the ready
 * countdown, the two waves, each zombie type's walking, attacking and special actions, enemy
 * projectiles, and pooled or timed effects. Load records named events into events, opened dialogs
 * by their class name, every OnEnemyDead into dead, and each OnPlayerHealthChange into hurts,
 * which the guard test reads as a count of attacks. RunUntil steps one frame at a time, at an
 * assumed 60 a second, until its condition holds, and fails the test otherwise. Find waits through
 * it for a zombie of a given type, and Projectile places a projectile with fixed damage, shield
 * penetration and speed, so the asserted timings and damage can be worked out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The GamePlay level: waves, zombies, enemy projectiles and pooled effects.</summary>
public class GamePlayLevelTests
{
    /// <summary>
    /// Entries are kept in the order they arrive, e.g. "NotificationReadyGame" just before "ready".
    /// </summary>
    List<string> events = new List<string>();
    /// <summary>
    /// Every death in order: dead[0] is the first enemy killed, and the last entry is the latest.
    /// </summary>
    List<OnEnemyDead> dead = new List<OnEnemyDead>();
    /// <summary>
    /// Counts every OnPlayerHealthChange, whatever its cause.
    /// </summary>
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

    static readonly DamageExtraInfomation Shot = Hit(DamagedByType.BULLET);

    /// <summary>
    /// The weapon is AK47 unless one is given.
    /// </summary>
    static DamageExtraInfomation Hit(DamagedByType type, DamageableWeapon weapon = DamageableWeapon.AK47)
    {
        return new DamageExtraInfomation { damageByType = type, damageByWeapon = weapon };
    }

    /// <summary>
    /// True once any death recorded since Load named this enemy.
    /// </summary>
    bool Dead(BaseEnemy zombie)
    {
        return dead.Exists(d => d.deadEnemy == zombie);
    }

    static void RunUntil(Func<bool> done, float maxSeconds)
    {
        // done is checked before each frame, so a condition already true costs no frame, and
        // maxSeconds 1 allows 60 frames. The final assert runs done again, which matters for Find,
        // whose condition sets found.
        for (int frames = (int)(maxSeconds * 60); frames > 0 && !done(); frames--) EngineHost.Step();
        Assert.True(done(), "not reached in " + maxSeconds + " s");
    }

    /// <summary>A live zombie of that type, once it has stopped walking (to attack) when asked.</summary>
    static T Find<T>(bool attacking = false, float maxSeconds = 25f) where T : BaseEnemy
    {
        T found = null;
        // The lambda sets found as it checks. With attacking false any instance passes; with true,
        // only one whose IsActive is false, that is, one that stopped to attack.
        RunUntil(() => (found = Array.Find(Object.FindObjectsOfType<T>(), z => !attacking || !z.IsActive)) != null, maxSeconds);
        return found;
    }

    [Fact]
    public void ReadyCountdownStartsTheWavesAndTheLastKillShowsVictory()
    {
        Load();
        var number = NotificationReadyGame.Instance.imageTextNotification;
        foreach (string shown in new[] { "text_3", "text_2", "text_1" })
        {
            // Each digit is read two frames after the 0.77 s wait for the one before, so the three
            // come about 0.8 s apart.
            EngineHost.Step(2);
            Assert.Equal(shown, number.sprite.name);
            EngineHost.RunSeconds(0.77f);
        }
        // Not ready 1.4 s later, ready within 0.6 s more, with the countdown dialog recorded
        // first.
        EngineHost.RunSeconds(1.4f);
        Assert.DoesNotContain("ready", events);
        EngineHost.RunSeconds(0.6f);
        Assert.Equal(new[] { "NotificationReadyGame", "ready" }, events);

        // The first zombie comes out of the bottom spawner and walks its path plus the first barrier slot.
        ZombieNormal first = Find<ZombieNormal>(false, 1f);
        var bar = Object.FindObjectOfType<WaveProgressBar>();
        float thumbX = bar.thumb.transform.position.x;
        Assert.Equal(new Vector3(9.5f, -2.5f, 0), first.transform.position);
        Assert.Equal(new[] { new Vector3(6, -3, 0), new Vector3(2, -2, 0), new Vector3(-3.5f, 1.5f, 0) }, first.GetComponent<WaypointsEnemyMover>().waypoints);
        EngineHost.RunSeconds(1f);
        // After a second it has walked left of x 9, and the wave bar's thumb has moved right.
        Assert.True(first.transform.position.x < 9f && bar.thumb.transform.position.x > thumbX);
        Assert.Equal(1f, bar.GetComponent<CanvasGroup>().alpha, 2);
        Assert.True(Object.FindObjectOfType<ZombieDetectUIAnimation>().progressAnimation.fillAmount > 0f);
        // It stops exactly on its last waypoint, the barrier slot.
        RunUntil(() => !first.IsActive, 10f);
        Assert.Equal(new Vector3(-3.5f, 1.5f, 0), first.transform.position);

        // Every zombie of both waves killed: victory, after the second wave ran.
        RunUntil(() =>
        {
            // Every enemy, whether walking or attacking, is hit each frame until the ending event,
            // so the second wave's zombies die as they come.
            foreach (BaseEnemy enemy in Object.FindObjectsOfType<BaseEnemy>()) enemy.TakeDamage(100000f, Shot);
            return events.Contains("ending");
        }, 80f);
        // Zero-based, so 1 is the second wave.
        Assert.Equal(1, GameLevelController.Instance.GetCurrentLevelWave().CurrentWaveIndex);
        // The victory dialog is the last thing recorded.
        Assert.Equal("NotificationVictory", events[events.Count - 1]);
    }

    [Fact]
    public void PlayerDeathStopsTheWavesAndShowsTheEndGameNotice()
    {
        Load();
        // Waits for the first subwave, so the waves are running before the player dies.
        RunUntil(() => events.Contains("subwave"), 6f);
        // One hurt far above any health kills the player; the ending event and the end-game dialog
        // are the last two entries, in that order, with no frame stepped.
        GamePlayScene.player.Hurt(100000f, 1f);
        Assert.Equal(new[] { "ending", "NotificationEndGame" }, events.GetRange(events.Count - 2, 2));
        int subWaves = events.FindAll(e => e == "subwave").Count;
        // No subwave starts in the next 10 s, and the ending was raised only once.
        EngineHost.RunSeconds(10f);
        Assert.Equal(subWaves, events.FindAll(e => e == "subwave").Count);
        Assert.Single(events.FindAll(e => e == "ending"));
    }

    [Fact]
    public void EveryZombieWalksAttacksDoesItsSpecialAndDiesByTheLastWeapon()
    {
        Load();
        var summoned = new List<BaseEnemy>();
        // Records enemies spawned by other enemies while already walking; the checks below treat
        // them as the tank's children.
        EventManager.Instance.AddListener<OnWaveRootSpawnEnemy>(e => { if (e._enemy.IsActive) summoned.Add(e._enemy); });
        var attacking = new HashSet<Type>();
        bool healing = false, thrown = false;
        var lasers = new SortedSet<string>();
        RunUntil(() =>
        {
            // A type counts once any of its zombies has stopped to attack.
            foreach (BaseEnemy zombie in Object.FindObjectsOfType<BaseEnemy>()) if (!zombie.IsActive) attacking.Add(zombie.GetType());
            // Each IronMan state is stored with both lasers' activeSelf, e.g. "attacks TrueTrue";
            // the SortedSet keeps each distinct string once, in the sorted order the assert below
            // uses.
            foreach (ZombieIronMan m in Object.FindObjectsOfType<ZombieIronMan>()) lasers.Add((m.IsActive ? "walks " : "attacks ") + m.lasers[0].activeSelf + m.lasers[1].activeSelf);
            healing |= Object.FindObjectOfType<EffectHealArea>() != null;
            thrown |= Object.FindObjectOfType<BulletEnemyThrower>() != null;
            // Eight types seen attacking ends the wait; the bomber is never among them.
            return attacking.Count == 8;
        }, 25f);
        Assert.DoesNotContain(typeof(ZombieBomber), attacking);
        // healing and thrown keep true once set, so the heal area and the thrower's bullet may
        // have been seen in any frame of the wait.
        Assert.True(healing && thrown && GamePlayScene.player.Health < GamePlayScene.player.maxHealth);
        // IronMan's attack animation switches its lasers on and off; they stay off while it walks.
        Assert.Equal(new[] { "attacks FalseFalse", "attacks TrueTrue", "walks FalseFalse" }, lasers);

        // The bomber blew up at the barrier and went back to the pool.
        Assert.Equal(EnemyType.Zombie_Bomber, dead[0].deadInfomation.enemyType);
        // NONE, since no weapon hit it.
        Assert.Equal(DamageableWeapon.NONE, dead[0].deadInfomation.lastDamagedWeapon);
        Assert.False(dead[0].deadEnemy.gameObject.activeSelf);
        // The tank's children walk the rest of its path.
        List<Vector3> tankPath = Object.FindObjectOfType<ZombieTank>().GetComponent<WaypointsEnemyMover>().waypoints;
        Assert.NotEmpty(summoned);
        foreach (BaseEnemy child in summoned)
        {
            List<Vector3> path = child.GetComponent<WaypointsEnemyMover>().waypoints;
            // A child's path equals the last path.Count waypoints of the tank's: a tank path of 5
            // and a child path of 2 match tankPath[3] and tankPath[4].
            Assert.Equal(tankPath.GetRange(tankPath.Count - path.Count, path.Count), path);
        }
        // Sorting: lower on screen draws on top; normal zombies at the barrier are pinned to 500.
        foreach (Renderer body in new Renderer[] { Object.FindObjectOfType<ZombieFly>().GetComponentInChildren<SpriteRenderer>(), Object.FindObjectOfType<ZombieIronMan>().GetComponent<MeshRenderer>() })
        {
            // The order is minus the screen y of the body's lowest point, cut to an int: a body
            // 300 pixels up gets −300 and one 100 up gets −100, which draws above it.
            Assert.Equal(-(int)Camera.main.WorldToScreenPoint(body.bounds.min).y, body.sortingOrder);
        }
        // A normal zombie above y 1 stands at the barrier; its order is fixed at 500 and its
        // SortingLayerEnemyFixer is off.
        ZombieNormal atBarrier = Array.Find(Object.FindObjectsOfType<ZombieNormal>(), z => z.transform.position.y > 1f);
        Assert.Equal(500, atBarrier.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.False(atBarrier.GetComponent<SortingLayerEnemyFixer>().enabled);

        // The awake dracula has 250 health, on its other collider.
        ZombieDracula dracula = Object.FindObjectOfType<ZombieDracula>();
        Assert.True(dracula.colliderAwaken.gameObject.activeSelf && !dracula.colliderNormal.gameObject.activeSelf);
        // 249 leaves it alive, so the awake health is above 249.
        dracula.TakeDamage(249f, Shot);
        Assert.False(Dead(dracula));
        // IronMan (200) takes a hit as it is, then again scaled by type: x0.5 bullets, x1.5 the rest.
        ZombieIronMan ironMan = Object.FindObjectOfType<ZombieIronMan>();
        ironMan.TakeDamage(100f, Shot);
        Assert.False(Dead(ironMan));
        // By the rule above, 100 by bullet takes 100 + 50 = 150 of the 200, and 20 by grenade
        // takes 20 + 30 = 50 more, exactly the 50 left.
        ironMan.TakeDamage(20f, Hit(DamagedByType.Explosion, DamageableWeapon.NORMAL_GRENADE));
        Assert.Equal(DamageableWeapon.NORMAL_GRENADE, dead[dead.Count - 1].deadInfomation.lastDamagedWeapon);

        var weapons = new[] { DamageableWeapon.ROCKET, DamageableWeapon.SAW_BLADE, DamageableWeapon.BARRET_M82A1 };
        int shots = 0;
        foreach (BaseEnemy zombie in Object.FindObjectsOfType<BaseEnemy>())
        {
            // The three weapons take turns, and each death must report that enemy, its type and
            // that weapon.
            DamageableWeapon weapon = weapons[shots++ % weapons.Length];
            zombie.TakeDamage(100000f, Hit(DamagedByType.BULLET, weapon));
            // A guard needs a second hit, since the first only breaks its shield.
            if (zombie is ZombieGuard) zombie.TakeDamage(100000f, Hit(DamagedByType.BULLET, weapon));
            Assert.Equal(zombie, dead[dead.Count - 1].deadEnemy);
            Assert.Equal(zombie.enemyType, dead[dead.Count - 1].deadInfomation.enemyType);
            Assert.Equal(weapon, dead[dead.Count - 1].deadInfomation.lastDamagedWeapon);
        }
    }

    [Fact]
    public void AGuardsShieldTakesHitsAndAFreezeOrBreakStopsItsAttackWithoutDoublingIt()
    {
        ZombieGuard guard = null;
        // The guard alone at the barrier, the other zombies killed.
        void LoadGuardAttacking()
        {
            Load();
            // Waits for a guard that has stopped to attack, then kills every other enemy with
            // explosions.
            guard = Find<ZombieGuard>(true);
            foreach (BaseEnemy enemy in Object.FindObjectsOfType<BaseEnemy>()) if (enemy != guard) enemy.TakeDamage(100000f, Hit(DamagedByType.Explosion));
        }
        // No attack until the freeze ends, then one a second.
        void FreezeHoldsItsAttack(float seconds)
        {
            guard.Freeze(seconds);
            int from = hurts;
            EngineHost.RunSeconds(seconds - 0.1f);
            Assert.Equal(0, hurts - from);
            EngineHost.RunSeconds(3f);
            // The freeze ended 0.1 s into this wait, and one attack a second gives 3 in the 3 s.
            Assert.Equal(3, hurts - from);
        }

        LoadGuardAttacking();
        // 3 s to settle into its attack rhythm, then 3 attacks counted in the next 3 s.
        EngineHost.RunSeconds(3f);
        int before = hurts;
        EngineHost.RunSeconds(3f);
        Assert.Equal(3, hurts - before);
        FreezeHoldsItsAttack(3f);

        // 120 breaks the 100 shield without reaching health; the break stuns it for a second.
        guard.TakeDamage(120f, Shot);
        before = hurts;
        // The 1 s stun, then about 3 s of attacks.
        EngineHost.RunSeconds(3.9f);
        Assert.Equal(3, hurts - before);
        // The break left health untouched, so the guard has 150: 149 leaves 1, and one more kills
        // it.
        guard.TakeDamage(149f, Shot);
        Assert.False(Dead(guard));
        guard.TakeDamage(1f, Shot);
        Assert.True(Dead(guard));

        // Frozen during the stun of a break.
        LoadGuardAttacking();
        guard.TakeDamage(120f, Shot);
        EngineHost.RunSeconds(0.5f);
        // A freeze begun 0.5 s into the 1 s stun still holds for its full 2 s, and then 3 attacks
        // come in 3 s, not more.
        FreezeHoldsItsAttack(2f);
    }

    [Fact]
    public void AHealerHealsTheZombiesInItsCircle()
    {
        Load();
        ZombieHealer healer = Find<ZombieHealer>(true);
        // near is a normal zombie within 2 units of the healer, and far the thrower; both are left
        // on 1 health.
        BaseEnemy near = Array.Find(Object.FindObjectsOfType<ZombieNormal>(), z => Vector2.Distance(z.transform.position, healer.transform.position) < 2f);
        BaseEnemy far = Object.FindObjectOfType<ZombieThrower>();
        near.TakeDamage(near.maxHealth - 1f, Shot);
        far.TakeDamage(far.maxHealth - 1f, Shot);
        RunUntil(() => healer.GetComponent<Animator>().GetBool("IsHealing"), 3.5f);
        // A tap 2 units off, inside the grown heal circle, misses it.
        EngineHost.RunSeconds(0.5f);
        EngineHost.Tap(Camera.main.WorldToScreenPoint(healer.transform.position + Vector3.right * 2f));
        Assert.False(Dead(healer));
        RunUntil(() => !healer.GetComponent<Animator>().GetBool("IsHealing"), 4f);
        // 25 kills the far one on 1 health but not the near one, which was healed by more than 24.
        near.TakeDamage(25f, Shot);
        far.TakeDamage(25f, Shot);
        Assert.False(Dead(near));
        Assert.True(Dead(far));
    }

    [Fact]
    public void FreezeHoldsAWalkingZombieUnderIceThenItWalksOn()
    {
        Load();
        ZombieFly fly = Find<ZombieFly>(false, 7f);
        fly.Freeze(2f);
        FreezeIce ice = Object.FindObjectOfType<FreezeIce>();
        // The ice sits on the zombie and draws 5 orders above its sprite.
        Assert.Equal(fly.transform.position, ice.transform.position);
        Assert.Equal(fly.GetComponentInChildren<SpriteRenderer>().sortingOrder + 5, ice.GetComponentInChildren<SpriteRenderer>().sortingOrder);
        Vector3 at = fly.transform.position;
        // A second Freeze of 5 s while frozen leaves the end at 2 s: still held at 1.9 s, the ice
        // gone by 2.1 s.
        fly.Freeze(5f);
        EngineHost.RunSeconds(1.9f);
        Assert.True(at == fly.transform.position && !fly.GetComponent<Animator>().enabled);
        EngineHost.RunSeconds(0.2f);
        Assert.False(ice.gameObject.activeSelf);
        // The shatter effect comes when the ice goes.
        Assert.True(GameObject.Find("IceShatter(Clone)").activeSelf);
        EngineHost.RunSeconds(0.5f);
        // Half a second later the zombie walks on and its Animator runs again.
        Assert.True(at != fly.transform.position && fly.IsActive && fly.GetComponent<Animator>().enabled);
    }

    static T Projectile<T>(Vector3 at) where T : DamageableEntity
    {
        // Every projectile here does 50 damage, passes 40% of it through the shield and moves 10
        // units a second.
        T projectile = SceneKit.Add<T>(typeof(T).Name, null, at);
        projectile.damage = 50f;
        projectile.shieldPenetration = 0.4f;
        projectile.speed = 10f;
        return projectile;
    }

    [Fact]
    public void EnemyProjectilesReachThePlayerAndHurtItThroughItsShield()
    {
        Load();
        EngineHost.Step();
        PlayerController player = GamePlayScene.player;
        float health = player.Health, shield = player.Shield;
        // 9 units at 10 a second; a hit slows the first half second to 8, so it lands 0.1 s late.
        var straight = Projectile<ProjectileStraightDamageToPlayer>(new Vector3(5, 0, 0));
        straight.StartMoving();
        straight.TakeDamage(1f, Shot);
        EngineHost.RunSeconds(0.95f);
        Assert.Equal(health, player.Health);
        EngineHost.RunSeconds(0.1f);
        // 50 damage with 0.4 penetration: 20 goes to health and 30 to the shield.
        Assert.Equal(health - 20f, player.Health, 3);
        Assert.Equal(shield - 30f, player.Shield, 3);
        Assert.False(straight.gameObject.activeSelf);

        var curve = Projectile<ProjectileCurveDamageToPlayer>(new Vector3(4, 2, 0));
        var fall = Projectile<ProjectileFreeFallToPlayer>(new Vector3(0, 3, 0));
        fall.velocity = new Vector3(-4, 2, 0);
        var ahead = Projectile<ProjectileMoveByDirection>(new Vector3(4, -1, 0));
        ahead.moveDirection = Vector2.left;
        // The free-falling and the directed projectiles check the Bound layer.
        fall.layerCheckCollider = ahead.layerCheckCollider = LayerMask.GetMask("Bound");
        foreach (DamageableEntity projectile in new DamageableEntity[] { curve, fall, ahead }) projectile.StartMoving();
        RunUntil(() => !curve.gameObject.activeSelf && !fall.gameObject.activeSelf && !ahead.gameObject.activeSelf, 3f);
        // Each hit took its whole 50: the shield ran out on the last, and health took the rest.
        Assert.Equal(0f, player.Shield);
        // The four hits make 200. The shield, 30 down after the first, gives all it had, and
        // health took the rest, so with the values read at the start health ends at health +
        // shield − 200.
        Assert.Equal(health + shield - 200f, player.Health, 3);

        // Two thrower bullets thrown alike: the tapped one lands later.
        var bullets = new BulletEnemyThrower[2];
        for (int i = 0; i < 2; i++)
        {
            // The prefab's ZombieThrower gives the bullet prefab; one bullet flies from (3, 3) to
            // (−5, 0) and the other from (3, −1) to (−5, −4).
            bullets[i] = SpawnerManager.Instance.Instantiate(GamePlayScene.zombiePrefabs[8].GetComponent<ZombieThrower>().bulletPrefab, new Vector3(3, 3 - 4 * i, 0), Quaternion.identity).GetComponent<BulletEnemyThrower>();
            bullets[i].SetMoveDestination(new Vector2(-5, -4 * i));
            bullets[i].Active();
        }
        // Tapping the first bullet delays it: the untapped one lands within 3 s, and the tapped
        // one within 0.5 s after.
        EngineHost.Tap(Camera.main.WorldToScreenPoint(bullets[0].transform.position));
        RunUntil(() => !bullets[1].gameObject.activeSelf, 3f);
        Assert.True(bullets[0].gameObject.activeSelf);
        RunUntil(() => !bullets[0].gameObject.activeSelf, 0.5f);

        // One thrown at its own height flies straight there: 8 units at 6 a second.
        bullets[0] = SpawnerManager.Instance.Instantiate(GamePlayScene.zombiePrefabs[8].GetComponent<ZombieThrower>().bulletPrefab, new Vector3(3, 1, 0), Quaternion.identity).GetComponent<BulletEnemyThrower>();
        bullets[0].SetMoveDestination(new Vector2(-5, 1));
        bullets[0].Active();
        EngineHost.RunSeconds(0.5f);
        // Half a second at 6 a second is 3 units, from x 3 to x 0, at height 1.
        Assert.True(Vector3.Distance(new Vector3(0, 1, 0), bullets[0].transform.position) < 0.05f, bullets[0].transform.position.ToString());
        // 8 units at 6 a second land it at about 1.33 s, within the next second.
        RunUntil(() => !bullets[0].gameObject.activeSelf, 1f);
    }

    [Fact]
    public void ZombieEffectsGoBackToThePoolAreHandedBackAndLightUpTheDark()
    {
        Load();
        Find<ZombieNormal>(false, 6f).TakeDamage(1000f, Shot);
        GameObject exp = GameObject.Find("ZombieDeathExp(Clone)");
        EngineHost.RunSeconds(1.5f);
        Assert.False(exp.activeSelf);
        Find<ZombieFly>(false, 2f).TakeDamage(1000f, Shot);
        // The next death reuses the same explosion object, now out of the pool again.
        Assert.Same(exp, GameObject.Find("ZombieDeathExp(Clone)"));

        // One damage on a guard gives a ShieldSpark.
        Find<ZombieGuard>(false, 5f).TakeDamage(1f, Shot);
        GameObject spark = GameObject.Find("ShieldSpark(Clone)");
        GameObject plus = SpawnerManager.Instance.Instantiate(GamePlayScene.zombiePrefabs[5].GetComponent<ZombieHealer>().effectHeal);
        // The spark is gone by 0.4 s and the heal plus by 0.7 s.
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
        // After 0.25 s a light stands at the blast, and the debris has no parent.
        Assert.True(blast.transform.position == light.transform.position && debris.parent == null);
        EngineHost.RunSeconds(2.5f);
        // Both are inactive 2.75 s after the blast.
        Assert.False(blast.activeSelf || light.activeSelf);
    }

    [Fact]
    public void SetPiecesAndHudEffectsDoTheirOneThing()
    {
        Load();
        EngineHost.Step();
        Transform camera = Camera.main.transform;
        camera.GetComponent<CameraShake>().ShakeCamera(0.25f, 1f, new Vector3(1, 1, 0));
        EngineHost.Step();
        // The camera is turned one frame in and back to zero four frames later.
        Assert.NotEqual(Vector3.zero, camera.localEulerAngles);
        EngineHost.Step(4);
        Assert.Equal(Vector3.zero, camera.localEulerAngles);

        SmokeEmiter car = Object.FindObjectOfType<SmokeEmiter>();
        car.Emit();
        car.Emit();
        // Two Emit calls leave a single CarSmoke.
        Assert.Single(Array.FindAll(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "CarSmoke(Clone)"));

        // The camp fire brings a light sized to its shape only when the level is darkest.
        ParticleLightExtension fire = Object.FindObjectOfType<ParticleLightExtension>();
        EnvironmentManager.Instance.CurrentEnvironmentType = EnvironmentType.Normal;
        fire.SetActiveParticle(true);
        // Under the normal environment no light comes.
        Assert.Null(GameObject.Find("LightTwinkle(Clone)"));
        EnvironmentManager.Instance.CurrentEnvironmentType = EnvironmentType.Darkest;
        // A radius of 3 is expected to give the light a scale of 3.
        fire.SetParticleShapeRadius(3f);
        fire.SetActiveParticle(true);
        GameObject light = GameObject.Find("LightTwinkle(Clone)");
        fire.SetActiveParticle(false);
        fire.StartAutoHide();

        ParticleDetacher trail = SpawnerManager.Instance.Instantiate(GamePlayScene.zombiePrefabs[8].GetComponent<ZombieThrower>().bulletPrefab).GetComponentInChildren<ParticleDetacher>();
        trail.Dettach(1f);
        // Dettach unparents the trail and stops its emission; the test expects it inactive within
        // 1.5 s.
        Assert.True(trail.transform.parent == null && trail.GetComponent<ParticleSystem>().emission.rateOverTime.constant == 0f);
        GrenadeIndicator.Instance.Show(Vector3.zero, 1f, ITEM_TYPE.NORMAL_GRENADE);
        TargetCircle circle = GrenadeIndicator.Instance.targetCircles[0];
        RectTransform thumb = Object.FindObjectOfType<WaveProgressBar>().thumb.rectTransform;
        // Moving the thumb left is expected to flip it, to x scale −1, within 0.12 s.
        thumb.position += Vector3.left * 50f;
        EngineHost.RunSeconds(0.12f);
        Assert.Equal(-1f, thumb.localScale.x);
        EngineHost.RunSeconds(1.4f);
        Assert.Equal(3f, light.transform.localScale.x);
        Assert.False(trail.gameObject.activeSelf);
        // The inner circle has turned one way and the outer the other, shown as below 359 after
        // wrapping.
        Assert.True(circle.innerCircle.transform.eulerAngles.z > 1f && circle.outerCircle.transform.eulerAngles.z < 359f);
        Assert.InRange(GameObject.Find("MoonGlow").GetComponent<SpriteRenderer>().color.a, 0.6f, 0.79f);
        EngineHost.RunSeconds(1.6f);
        // The level title is hidden about 3.1 s after the fire was set to auto-hide.
        Assert.False(GameObject.Find("Canvas").transform.Find("LevelTitle").gameObject.activeSelf);
        EngineHost.RunSeconds(3f);
        // About 6 s after auto-hide, the fire and its light are both off.
        Assert.False(fire.gameObject.activeSelf || light.activeSelf);
        Assert.True(GameObject.Find("Crow").GetComponent<Animator>().Played.Count >= 2);
    }
}
