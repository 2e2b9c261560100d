/*
 * Builds the GamePlay scene's world: camera, HUD canvas, level services, pooled effect prefabs,
 * zombie prefabs, two spawn paths, two waves, the wave HUD, the notices and the night-level set
 * pieces. It runs before the drops part, which reads canvas and zombiePrefabs from here. The
 * Level* helpers give every prefab shared defaults, so each zombie differs only in its stats and
 * extra parts. The Scenes half adds watchers for wave, spawn and death events. When a scene named
 * GamePlay loads it also adds a LevelWatch object, which polls every enemy each frame and prints
 * changes in walking, healing and lasers.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// GamePlay scene, level part: camera, HUD canvas, level services, the pooled effects, the zombie
/// prefabs, the spawn paths and waves, the wave HUD and the ready / victory / end-game notices.
/// Zombies walk from the right edge to the barrier on the left (x about -3.5).
/// </summary>
public static partial class GamePlayScene
{
    /// <summary>
    /// Shared with the other GamePlay parts; set once by BuildLevel.
    /// </summary>
    public static Camera mainCamera;
    public static Canvas canvas;
    public static GameLevelController levelController;
    /// <summary>One zombie prefab per EnemyType, in the enum's order.</summary>
    public static GameObject[] zombiePrefabs;

    /// <summary>
    /// Order matters inside: effect prefabs before the zombies that use them, zombies before the
    /// waves that spawn them, and the canvas before every HUD element.
    /// </summary>
    static partial void BuildLevel()
    {
        // At z -10 the camera looks at the 2D plane at z 0; the MainCamera tag is what Unity's
        // Camera.main looks for.
        mainCamera = Add<Camera>("Main Camera", null, new Vector3(0, 0, -10));
        mainCamera.gameObject.tag = "MainCamera";
        mainCamera.gameObject.AddComponent<CameraShake>();
        canvas = UI<Canvas>("Canvas", null, new Vector2(960, 540), new Vector2(1920, 1080));
        Add<EventSystem>("EventSystem");
        Add<SoundManager>("SoundManager");
        Add<EnvironmentManager>("EnvironmentManager").CurrentEnvironmentType = EnvironmentType.Darkest;

        // Pooled effects.
        GameObject light = LevelPrefab("LightTwinkle", true);
        light.AddComponent<LightTwinkle>();
        // The same death particle is given to every zombie, and later to the boss.
        GameObject deathExp = LevelParticle<AutoDestructParticle>("ZombieDeathExp", 0.6f);
        GameObject iceShatter = LevelAnimated<AutoDisableAnimator>("IceShatter", "shatter", 0.4f);
        GameObject shieldSpark = LevelAnimated<AutoDisableAnimator>("ShieldSpark", "spark", 0.3f);
        GameObject shieldBroken = LevelParticle<AutoDestructParticle>("ShieldBroken", 0.5f);
        GameObject healPlus = LevelPrefab("HealPlus", true);
        healPlus.AddComponent<AutoRespawnByPool>().lifeTime = 0.6f;
        // LevelAnimated returns the GameObject, so GetComponent fetches the typed component to set
        // its light fields.
        var awakeBlast = LevelAnimated<AutoDisableAnimatorWithLight>("DraculaAwakeBlast", "blast", 0.5f).GetComponent<AutoDisableAnimatorWithLight>();
        awakeBlast.lightPrefab = light;
        // Each light user gets its own LightTwinkleInformation from LevelLightInfo.
        awakeBlast.lightInformation = LevelLightInfo();
        var draculaDeath = LevelParticle<AutoDestructParticleWithLight>("DraculaDeathExp", 0.8f).GetComponent<AutoDestructParticleWithLight>();
        draculaDeath.lightPrefab = light;
        draculaDeath.lightInformation = LevelLightInfo();
        // Built by hand because it needs a Debris child, whose particles detach after 0.2 s; the
        // GameObject overload of LevelParticle then adds the root particle system and the light
        // component.
        GameObject bomberBlast = EngineHost.NewPrefab("BomberExplosion");
        GameObject debris = Obj("Debris", bomberBlast.transform);
        debris.AddComponent<ParticleSystem>();
        debris.AddComponent<AutoDetachParticle>().delayDetach = 0.2f;
        LevelParticle<AutoDestructParticleWithLight>(bomberBlast, 1f);
        bomberBlast.GetComponent<AutoDestructParticleWithLight>().lightPrefab = light;
        bomberBlast.GetComponent<AutoDestructParticleWithLight>().lightInformation = LevelLightInfo();
        GameObject smoke = LevelParticle<AutoDestructParticle>("CarSmoke", 1.5f);

        GameObject ice = EngineHost.NewPrefab("FreezeIce");
        Obj("Ice", ice.transform).AddComponent<SpriteRenderer>().sprite = Sprite("ice");
        // Two clips: Appear for 0.3 s and Broken for 1 s.
        LevelAnimator(ice, "Appear", 0.3f, "Broken", 1f);
        ice.AddComponent<FreezeIce>().expPrefab = iceShatter;
        // A one-element array shared by every zombie as freezeIcePrefabs.
        GameObject[] ices = { ice };

        // Zombies.
        GameObject normalA = LevelZombie<ZombieNormal>("ZombieNormalA", EnemyType.Zombie_Normal, 100, 4, 2f, deathExp, ices).gameObject;
        GameObject normalB = LevelZombie<ZombieNormal>("ZombieNormalB", EnemyType.Zombie_Normal, 120, 4, 1.8f, deathExp, ices).gameObject;
        GameObject normal = EngineHost.NewPrefab("ZombieNormal");
        // The waves spawn this multi-skin wrapper, while zombiePrefabs and the tank's summons use
        // normalA directly.
        normal.AddComponent<ZombieMultiSkins>().zombiePrefabs = new[] { normalA, normalB };

        // Passing Body puts the sprite and its sorting fixer on a child; the collider, animator
        // and mover stay on the root.
        var fly = LevelZombie<ZombieFly>("ZombieFly", EnemyType.Zombie_Fly, 60, 3, 2.5f, deathExp, ices, "Body");

        var bomber = LevelZombie<ZombieBomber>("ZombieBomber", EnemyType.Zombie_Bomber, 80, 20, 2.5f, deathExp, ices);
        bomber.explosionPrefab = bomberBlast;
        bomber.soundEplosion = new AudioClipExtend { clip = Clip("bomber_explosion") };

        // 120 health, then healthAwake 250 after awakening, with its own blast, death effect and
        // ice.
        var dracula = LevelZombie<ZombieDracula>("ZombieDracula", EnemyType.Zombie_Dracula, 120, 8, 2f, deathExp, ices, "Body");
        dracula.healthAwake = 250;
        dracula.effectExplosionAwake = awakeBlast.gameObject;
        dracula.deathExpAwake = draculaDeath.gameObject;
        dracula.freezeIceAwake = ice;
        // LevelZombie skips the root BoxCollider2D for Dracula, so its two colliders live on
        // children; the awakened one is 1.5 by 2, the normal one keeps the default size.
        dracula.colliderNormal = LevelChild(dracula, "ColliderNormal").AddComponent<BoxCollider2D>();
        dracula.colliderAwaken = LevelChild(dracula, "ColliderAwaken").AddComponent<BoxCollider2D>();
        dracula.colliderAwaken.size = new Vector2(1.5f, 2f);

        var guard = LevelZombie<ZombieGuard>("ZombieGuard", EnemyType.Zombie_Guard, 150, 6, 1.5f, deathExp, ices, "Body");
        guard.gameObject.AddComponent<FreezeEnemyComponent>();
        // Shield of 100 health; fastMovingRate is 1.5.
        guard.shieldHeath = 100;
        guard.fastMovingRate = 1.5f;
        guard.sheildTouchEffect = shieldSpark;
        guard.effectBrokenShieldPrefab = shieldBroken;
        guard.sheildTouchEffectPosition = LevelChild(guard, "ShieldPoint").transform;
        // The spark point sits 0.4 left and 0.3 up; zombies walk leftward, so left is the guard's
        // front.
        guard.sheildTouchEffectPosition.localPosition = new Vector3(-0.4f, 0.3f, 0);

        // The healer deals 0 damage.
        var healer = LevelZombie<ZombieHealer>("ZombieHealer", EnemyType.Zombie_Healer, 100, 0, 1.6f, deathExp, ices);
        GameObject healArea = Obj("HealArea", healer.transform);
        healer.healCollider = healArea.AddComponent<CircleCollider2D>();
        healer.healCollider.radius = 2.5f;
        healArea.AddComponent<EffectHealArea>();
        // The heal area, a circle of radius 2.5, starts inactive.
        healArea.SetActive(false);
        // layerHeal is the Enemy mask, the layer every zombie is put on.
        healer.layerHeal = LayerMask.GetMask("Enemy");
        healer.healRate = 3f;
        // Heal rate 3, 30 health per rate, for a 2-second duration.
        healer.healthPerRate = 30f;
        healer.healDuration = 2f;
        healer.effectHeal = healPlus;

        var ironMan = LevelZombie<ZombieIronMan>("ZombieIronMan", EnemyType.Zombie_IronMan, 200, 12, 2f, deathExp, ices);
        ironMan.gameObject.AddComponent<MeshRenderer>();
        // IronMan also gets a MeshRenderer and the Spine sorting fixer, which the other zombies
        // lack.
        ironMan.gameObject.AddComponent<SpineSortingLayerEnemyFixer>();
        ironMan.lasers = new[] { LevelChild(ironMan, "LaserLeft"), LevelChild(ironMan, "LaserRight") };
        // Both lasers start off; only the attack clip's events switch them on.
        foreach (GameObject laser in ironMan.lasers) laser.SetActive(false);
        // Its attack animation switches the lasers on and off through its events.
        ironMan.GetComponent<Animator>().runtimeAnimatorController.animationClips[1] = new AnimationClip
        {
            name = "Attack", length = 1f, isLooping = true, events = new[]
            {
                new AnimationEvent { time = 0.2f, functionName = "SetActiveLaserLeft", intParameter = 1 },
                new AnimationEvent { time = 0.2f, functionName = "SetActiveLaserRight", intParameter = 1 },
                new AnimationEvent { time = 0.8f, functionName = "DisableAllLasers" }
            }
        };

        var tank = LevelZombie<ZombieTank>("ZombieTank", EnemyType.Zombie_Tank, 400, 15, 1.8f, deathExp, ices);
        tank.summonZombiePrefab = normalA;
        tank.summonRate = 4f;
        // Every 4 (summonRate) the tank summons 2 of normalA; its iceSize is 2.
        tank.summonCountsPerRate = 2;
        tank.iceSize = 2f;

        GameObject bullet = LevelPrefab("ThrowerBullet", true);
        // The bullet is on the Enemy layer, like the thrower that fires it.
        bullet.layer = LayerMask.NameToLayer("Enemy");
        bullet.AddComponent<CircleCollider2D>().radius = 0.3f;
        GameObject trail = Obj("Trail", bullet.transform);
        trail.AddComponent<ParticleSystem>();
        // The trail is a particle child with a ParticleDetacher.
        trail.AddComponent<ParticleDetacher>();
        bullet.AddComponent<BulletEnemyThrower>().speed = 6f;
        var thrower = LevelZombie<ZombieThrower>("ZombieThrower", EnemyType.Zombie_Thrower, 100, 6, 2f, deathExp, ices);
        // Attacks from 7 units away at rate 2, firing from a point 0.3 left and 0.5 up of its
        // origin.
        thrower.distanceToAttack = 7f;
        thrower.bulletPrefab = bullet;
        thrower.attackRate = 2f;
        thrower.attackPoint = LevelChild(thrower, "AttackPoint").transform;
        thrower.attackPoint.localPosition = new Vector3(-0.3f, 0.5f, 0);

        // Nine entries; Zombie_Normal is filled by normalA, not by the multi-skin wrapper.
        zombiePrefabs = new[] { normalA, fly.gameObject, bomber.gameObject, dracula.gameObject, guard.gameObject, healer.gameObject, ironMan.gameObject, tank.gameObject, thrower.gameObject };

        // Spawn paths: zombies end at the top lane's random destination or at the next barrier slot.
        var pathDestinations = Add<PathDestinations>("PathDestinations");
        // useChild is on and the destination array is empty, so the barrier slots are the children
        // made just below.
        pathDestinations.useChild = true;
        pathDestinations.destinations = new Transform[0];
        // Four slots on the barrier line x -3.5, at y = 1.5 - i: 1.5, 0.5, -0.5 and -1.5.
        for (int i = 0; i < 4; i++) Obj("Slot" + i, pathDestinations.transform, new Vector3(-3.5f, 1.5f - i, 0));
        Transform[] topEnds = { Obj("TopEndA", null, new Vector3(-2.5f, 2.5f, 0)).transform, Obj("TopEndB", null, new Vector3(-2.5f, 2f, 0)).transform };
        // Both lanes start off screen at x 9.5 and run through two waypoints; only the top lane
        // has end points of its own.
        PathSpawn top = LevelPathSpawn("PathSpawnTop", new Vector3(9.5f, 2.5f, 0), topEnds, new Vector3(6, 3, 0), new Vector3(2, 2, 0));
        PathSpawn bottom = LevelPathSpawn("PathSpawnBottom", new Vector3(9.5f, -2.5f, 0), new Transform[0], new Vector3(6, -3, 0), new Vector3(2, -2, 0));

        // Waves: every zombie type in the first, a second smaller one.
        WaveRoot waveRoot = Add<WaveRoot>("WaveRoot");
        Transform wave1 = Obj("Wave1", waveRoot.transform).transform;
        LevelSubWave(wave1, 0.5f, normal, 2, top, bottom);
        LevelSubWave(wave1, 1f, fly.gameObject, 1, top);
        LevelSubWave(wave1, 0.5f, bomber.gameObject, 1, bottom);
        LevelSubWave(wave1, 1f, thrower.gameObject, 1, top);
        LevelSubWave(wave1, 0.5f, healer.gameObject, 1, bottom);
        LevelSubWave(wave1, 1f, guard.gameObject, 1, top);
        LevelSubWave(wave1, 0.5f, dracula.gameObject, 1, bottom);
        LevelSubWave(wave1, 1f, ironMan.gameObject, 1, top);
        LevelSubWave(wave1, 0.5f, tank.gameObject, 1, bottom);
        Transform wave2 = Obj("Wave2", waveRoot.transform).transform;
        LevelSubWave(wave2, 0.5f, normal, 3, top, bottom);
        LevelSubWave(wave2, 1f, fly.gameObject, 2, top, bottom);

        // HUD: wave progress and the zombie detector.
        WaveProgressBar bar = UI<WaveProgressBar>("WaveProgressBar", canvas.transform, new Vector2(960, 1020), new Vector2(600, 40));
        bar.gameObject.AddComponent<CanvasGroup>();
        bar.frame = Picture("Frame", bar.transform, new Vector2(960, 1020), new Vector2(600, 40));
        bar.thumb = Picture("Thumb", bar.transform, new Vector2(660, 1020), new Vector2(40, 40));
        bar.thumb.gameObject.AddComponent<UIAutoFaceHorizontalMoveDirection>();
        bar.avatarWaveAnim = Picture("Skull", bar.transform, new Vector2(1290, 1020), new Vector2(60, 60)).gameObject.AddComponent<Animator>();
        ZombieDetectUIAnimation detect = UI<ZombieDetectUIAnimation>("ZombieDetect", canvas.transform, new Vector2(1820, 960), new Vector2(100, 100));
        detect.progressAnimation = Picture("Fill", detect.transform, new Vector2(1820, 960), new Vector2(100, 100));
        // The detector's fill starts empty.
        detect.progressAnimation.fillAmount = 0f;
        var title = Picture("LevelTitle", canvas.transform, new Vector2(960, 800), new Vector2(500, 100)).gameObject.AddComponent<UIImageAutoFadeOutDestroy>();
        // The title stays 2 s, then fades over 1 s.
        title.liveDuration = 2f;
        title.fadeOutDuration = 1f;

        levelController = Add<GameLevelController>("GameLevelController");
        // The controller gets the wave root and the progress bar built above.
        levelController.levelWave = waveRoot;
        levelController.waveProgressBar = bar;

        // Notices.
        Vector2 center = new Vector2(960, 540);
        var ready = UI<NotificationReadyGame>("NotificationReadyGame", canvas.transform, center, new Vector2(1920, 1080));
        ready.gameObject.AddComponent<CanvasGroup>();
        LevelAnimator(ready.gameObject, "ShowUp", 1f);
        ready.imageTextNotification = Picture("TextNumber", ready.transform, center, new Vector2(300, 300));
        // Three number sprites but four sounds: count_1 to count_3, then go.
        ready.imageTextNumbers = new[] { Sprite("text_1"), Sprite("text_2"), Sprite("text_3") };
        ready.readySounds = new[] { LevelSound("count_1"), LevelSound("count_2"), LevelSound("count_3"), LevelSound("go") };

        var victory = UI<NotificationVictory>("NotificationVictory", canvas.transform, center, new Vector2(1920, 1080));
        victory.gameObject.AddComponent<CanvasGroup>();
        victory.spineAnimation = UI<SkeletonGraphic>("Spine", victory.transform, center, new Vector2(800, 400));
        victory.spineAnimation.skeletonDataAsset = new SkeletonDataAsset { animations = { { "victory_show_up", 2f } } };
        // The show-up name matches the single animation in the Spine data asset above.
        victory.animationShowUp = "victory_show_up";
        victory.particleEffect = Obj("Confetti", victory.transform);

        var endGame = UI<NotificationEndGame>("NotificationEndGame", canvas.transform, center, new Vector2(1920, 1080));
        endGame.gameObject.AddComponent<CanvasGroup>();
        LevelAnimator(endGame.gameObject, "ShowUp", 1.5f);

        // Set pieces of the night level.
        var crow = Add<AnimatorSequencePlay>("Crow", null, new Vector3(-6, 4, 0));
        crow.animationName = "crow_caw";
        // The crow caws at intervals between 2 and 4.
        crow.intervalRange = new Vector2(2, 4);
        LevelAnimator(crow.gameObject, "crow_caw", 0.5f);
        LightTwinkle moon = Add<LightTwinkle>("MoonGlow", null, new Vector3(6, 4, 0));
        moon.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite("glow");
        // IndieWorking is set on the moon's glow.
        moon.IndieWorking = true;
        moon.lightInformation = LevelLightInfo();
        Add<SmokeEmiter>("BurningCar", null, new Vector3(4, -4, 0)).smokePrefab = smoke;
        GameObject fire = Obj("CampFire", null, new Vector3(-5, -4, 0));
        fire.AddComponent<ParticleSystem>();
        var fireLight = fire.AddComponent<ParticleLightExtension>();
        fireLight.lightPrefab = light;
        fireLight.lightInformation = LevelLightInfo();
        // An invisible wall at x -4.2 on the Bound layer, 0.5 wide and 10 tall, just behind the
        // barrier line at -3.5.
        GameObject bound = Obj("BarrierBound", null, new Vector3(-4.2f, 0, 0));
        bound.layer = LayerMask.NameToLayer("Bound");
        bound.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 10f);
        var front = Add<MapSortingLayerStaticForEnemy>("BarrierFrontArea", null, new Vector3(-3.5f, 0, 0));
        front.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 5f);
        front.checkingLayermask = LayerMask.GetMask("Enemy");
        front.enemyType = EnemyType.Zombie_Normal;
        // Enemies of the Enemy layer inside the 1.5 by 5 box in front of the barrier get sorting
        // order 500.
        front.sortingOrder = 500;
    }

    /// <summary>A prefab, with a blank sprite on it when asked.</summary>
    static GameObject LevelPrefab(string name, bool sprite)
    {
        GameObject go = EngineHost.NewPrefab(name);
        // The sprite is looked up by the prefab's own name.
        if (sprite) go.AddComponent<SpriteRenderer>().sprite = Sprite(name);
        return go;
    }

    static GameObject LevelParticle<T>(string name, float duration) where T : Component
    {
        // Creates the prefab by name, then hands it to the GameObject overload.
        return LevelParticle<T>(EngineHost.NewPrefab(name), duration);
    }

    /// <summary>A one-shot particle system of that duration, with the component that pools it.</summary>
    static GameObject LevelParticle<T>(GameObject go, float duration) where T : Component
    {
        // Unity's module structs write through to their particle system, so setting fields on this
        // copy changes the system.
        ParticleSystem.MainModule main = go.AddComponent<ParticleSystem>().main;
        main.loop = false;
        main.duration = duration;
        // Particles live half the system's duration: 0.6 gives 0.3.
        main.startLifetime = duration / 2f;
        go.AddComponent<T>();
        return go;
    }

    static GameObject LevelAnimated<T>(string name, string clip, float length) where T : Component
    {
        // The component T is added after the animator, so it finds the Animator already in place.
        GameObject go = LevelPrefab(name, true);
        LevelAnimator(go, clip, length);
        go.AddComponent<T>();
        return go;
    }

    /// <summary>An Animator whose controller has the named clips: name, length, name, length...</summary>
    static Animator LevelAnimator(GameObject go, params object[] clips)
    {
        // clips must alternate a string and a float; an odd count makes clips[i + 1] throw
        // IndexOutOfRangeException, and a length given as an int (1 instead of 1f) fails the float
        // cast.
        var list = new List<AnimationClip>();
        for (int i = 0; i < clips.Length; i += 2) list.Add(new AnimationClip { name = (string)clips[i], length = (float)clips[i + 1] });
        Animator animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = list.ToArray() };
        return animator;
    }

    /// <summary>
    /// A zombie prefab on the Enemy layer: sprite (on a child when bodyChild is named), collider,
    /// animator, waypoint mover and sorting fixer, with its stats.
    /// </summary>
    static T LevelZombie<T>(string name, EnemyType type, float health, float damage, float speed, GameObject deathExp, GameObject[] ices, string bodyChild = null) where T : BaseEnemy
    {
        // Every zombie is on the Enemy layer, which the healer's mask and the barrier front area
        // check.
        GameObject go = EngineHost.NewPrefab(name);
        go.layer = LayerMask.NameToLayer("Enemy");
        // With no body child the sprite goes on the root itself.
        GameObject body = bodyChild == null ? go : Obj(bodyChild, go.transform);
        body.AddComponent<SpriteRenderer>().sprite = Sprite(name);
        body.AddComponent<SortingLayerEnemyFixer>();
        if (typeof(T) != typeof(ZombieDracula)) go.AddComponent<BoxCollider2D>().size = new Vector2(1f, 1.8f);
        // Clip 0 is walk (1 s) and clip 1 is attack (0.6 s); IronMan's setup relies on that index.
        LevelAnimator(go, "walk", 1f, "attack", 0.6f);
        go.AddComponent<WaypointsEnemyMover>();
        go.AddComponent<AlignZombies>();
        T zombie = go.AddComponent<T>();
        zombie.enemyType = type;
        zombie.maxHealth = health;
        zombie.damage = damage;
        // Every zombie gets the same 0.2 shield penetration.
        zombie.shieldPenetration = 0.2f;
        zombie.speed = speed;
        // The health is cast to int before the division: 150 gives 15, and 125 gives 12.
        zombie.score = (int)health / 10;
        zombie.deathExp = deathExp;
        zombie.freezeIcePrefabs = ices;
        return zombie;
    }

    static GameObject LevelChild(Component owner, string name)
    {
        // The child takes the owner's layer, so colliders and lasers on it count as Enemy too.
        GameObject child = Obj(name, owner.transform);
        child.layer = owner.gameObject.layer;
        return child;
    }

    static PathSpawn LevelPathSpawn(string name, Vector3 at, Transform[] destinations, params Vector3[] wps)
    {
        GameObject go = Obj(name, null, at);
        // The waypoints are copied into a new list for the tween path.
        go.AddComponent<DOTweenPath>().wps = new List<Vector3>(wps);
        PathSpawn spawn = go.AddComponent<PathSpawn>();
        spawn.destinations = destinations;
        return spawn;
    }

    static void LevelSubWave(Transform wave, float delay, GameObject prefab, int number, params PathSpawn[] spawns)
    {
        // The object is named after the prefab and count, so "ZombieNormal x2" is what the
        // sub-wave watcher prints.
        SubWave subWave = Add<SubWave>(prefab.name + " x" + number, wave);
        subWave.delay = delay;
        subWave.zombieNumber = new ZombieCreatingNumber { zombiePrefab = prefab, zombieNumber = number };
        subWave.pathSpawns = spawns;
    }

    /// <summary>Each user keeps its own copy, as a serialized field does.</summary>
    static LightTwinkleInformation LevelLightInfo()
    {
        // A warm, partly transparent color, size 2, twink rate 0.5.
        return new LightTwinkleInformation { color = new Color(1f, 0.8f, 0.4f, 0.8f), size = 2f, twinkRate = 0.5f };
    }

    static AudioClipExtend LevelSound(string name)
    {
        // Wraps a named clip.
        return new AudioClipExtend { clip = Clip(name) };
    }
}

public static partial class Scenes
{
    static string At()
    {
        // Invariant culture keeps the decimal point a dot: 3.5 s prints as "t=3.50 ".
        return "t=" + Time.time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " ";
    }

    static partial void TraceLevel()
    {
        Watch<OnShowUpReadyEnd>(e => At() + "3-2-1-GO done");
        // The wave index is read from GameLevelController.Instance when the event arrives, not
        // from the event itself.
        Watch<OnSubWaveChange>(e => At() + "wave " + GameLevelController.Instance.GetCurrentLevelWave().CurrentWaveIndex + " sub-wave " + e.currentSubWaveIndex + ": " + e.subWave.name);
        Watch<OnWaveProgressChanged>(e => At() + "progress " + e.newProgress.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        Watch<OnWaveRootSpawnEnemy>(e => At() + e._enemy.name + " at " + e._enemy.transform.position + ", spawned " + e._totalZombieSpawned);
        Watch<OnEnemyDead>(e => At() + e.deadInfomation.enemyType + " by " + e.deadInfomation.lastDamagedWeapon);
        Watch<OnGamePlayEnding>(e => At() + "level over");
        // Runs on each load of a scene named GamePlay, so every load gets a fresh LevelWatch.
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "GamePlay") new GameObject("LevelWatch").AddComponent<LevelWatch>();
        };
    }

    /// <summary>Prints each zombie's walk: where it starts and where it stops to attack; and when a healer heals or IronMan's lasers switch.</summary>
    class LevelWatch : MonoBehaviour
    {
        /// <summary>
        /// Last IsActive value seen for each enemy; entries are never removed.
        /// </summary>
        readonly Dictionary<BaseEnemy, bool> walking = new Dictionary<BaseEnemy, bool>();
        /// <summary>
        /// Last special state seen for each enemy, null for enemies that are neither IronMan nor a
        /// healer.
        /// </summary>
        readonly Dictionary<BaseEnemy, string> special = new Dictionary<BaseEnemy, string>();

        /// <summary>
        /// LateUpdate runs after every Update, so positions printed here include this frame's
        /// movement.
        /// </summary>
        void LateUpdate()
        {
            foreach (BaseEnemy enemy in FindObjectsOfType<BaseEnemy>())
            {
                // IronMan gives one on or off per laser, such as "lasers on/off"; a healer reads
                // the Animator bool IsHealing; anything else gives null.
                string now = enemy is ZombieIronMan ironMan ? "lasers " + string.Join("/", Array.ConvertAll(ironMan.lasers, l => l.activeSelf ? "on" : "off"))
                    : enemy is ZombieHealer ? (enemy.GetComponent<Animator>().GetBool("IsHealing") ? "heals" : "stops healing") : null;
                // A change from the last state prints; on first sight any state prints except
                // "stops healing", so a healer that is not healing stays quiet until it starts.
                if (now != null && (special.TryGetValue(enemy, out string had) ? had != now : now != "stops healing"))
                    Console.WriteLine("[level] " + At() + enemy.name + " " + now + " at " + enemy.transform.position);
                special[enemy] = now;
                bool was;
                // The first sighting always prints; after that, a line prints only when IsActive
                // flips.
                if (walking.TryGetValue(enemy, out was) && was == enemy.IsActive) continue;
                walking[enemy] = enemy.IsActive;
                Console.WriteLine("[level] " + At() + enemy.name + (enemy.IsActive ? " walks from " : " stops to attack at ") + enemy.transform.position);
            }
        }
    }
}
