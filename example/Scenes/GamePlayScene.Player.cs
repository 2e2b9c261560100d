/*
 * Builds the GamePlay player side when the scene is built. It creates the player with its barrier
 * and effect points, three upgradeable guns and a rocket that has no upgrader, the equipment and
 * vision managers, four grenade prefabs with a landing marker, and a HUD wired to all of them.
 * Objects that other parts need are kept in static fields. GunUpgrader passes its values on to
 * Gun, so an upgrader and its gun prefab start from the same stats, and Grenade, Fx, Circle and
 * Picture hold the setup that repeats. The Scenes half prints weapon, grenade, shield and health
 * events, and on each GamePlay load it adds a HudWatch that prints HUD state when that state
 * changes.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// GamePlay scene, player part: the player behind the barrier on the left with its guns and
/// grenades, and its HUD (health, ammo belt, grenade slots, weapon buttons, vision energy) and the
/// touch / use-item tutorials.
/// </summary>
public static partial class GamePlayScene
{
    /// <summary>
    /// The weapon-button listeners, the trace watchers and HudWatch read player, and HudWatch also
    /// reads gamePlayMenu, so BuildPlayer has to run before any of these fire.
    /// </summary>
    public static PlayerController player;
    public static GamePlayMenu gamePlayMenu;
    public static GamePlayerManager gamePlayerManager;
    public static InGameItemList itemList;

    static partial void BuildPlayer()
    {
        // The same Enemy-layer mask is passed to every gun, every grenade and the Anaconda
        // electric area, so they all test hits against one layer.
        int enemyMask = LayerMask.GetMask("Enemy");
        // The player stands at x -6. The barrier, blood point and flashlight point are placed to
        // its right at x -3.8, -4 and -5.5.
        player = Add<PlayerController>("Player", null, new Vector3(-6f, 0, 0));
        player.gameObject.tag = "Player";
        player.gameObject.layer = LayerMask.NameToLayer("Player");
        player.maxHealth = 400f;
        player.maxShield = 100f;
        player.playerBarrier = Add<PlayerBarrier>("PlayerBarrier", player.transform);
        // The position is set after parenting and as a world position, so the barrier lands at x
        // -3.8 whatever the player's offset is.
        player.playerBarrier.transform.position = new Vector3(-3.8f, 0, 0);
        player.positionCreateBlood = Obj("BloodPoint", player.transform, new Vector3(-4f, 0, 0)).transform;
        player.positionSpawnFlashLight = Obj("FlashLightPoint", player.transform, new Vector3(-5.5f, 0, 0)).transform;
        player.bloodExpPrefab = Fx("BloodExp");
        player.smokePrefab = Fx("Smoke");

        // Guns: the upgraded ones are built by their upgraders at the saved level (stats per level on the upgrader).
        var ak47Upgrader = GunUpgrader<AK47Upgrader, Weapon_AK47>(WEAPON_TYPE.AK47, DamageableWeapon.AK47, 100, 30, 5, enemyMask);
        // The AK47 gets damage 100, 30 rounds per clip and 5 clips. This count is an extra base
        // value on the upgrader, set next to the ones GunUpgrader fills in.
        ak47Upgrader.baseZombieThoughCount = 2;
        // hitRadius sits on the prefab's weapon component, not on the upgrader, so it is set once
        // on the prefab.
        ak47Upgrader.weaponPrefab.GetComponent<Weapon_AK47>().hitRadius = 0.6f;

        // The Anaconda gets damage 80, 6 rounds per clip and 2 clips. Its area effect starts with
        // radius 1.5, damage 40 and duration 2.
        var anacondaUpgrader = GunUpgrader<AnacondaUpgrader, Weapon_AnacondaBlood>(WEAPON_TYPE.ANACONDA_BLOOD, DamageableWeapon.ANACONDA_BLOOD, 80, 6, 2, enemyMask);
        anacondaUpgrader.baseAffectRadius = 1.5f;
        anacondaUpgrader.baseAffectDamage = 40f;
        anacondaUpgrader.baseAffectDuration = 2f;
        var anaconda = anacondaUpgrader.weaponPrefab.GetComponent<Weapon_AnacondaBlood>();
        // The bullet, muzzle and electric-area prefabs are made here because GunUpgrader only adds
        // the weapon component.
        anaconda.bulletPrefab = EngineHost.NewPrefab("BulletAnacondaBlood");
        anaconda.bulletPrefab.AddComponent<BulletAnacondaBlood>();
        anaconda.firePositions = new[] { Obj("Muzzle", anaconda.transform, new Vector3(0, 0.5f, 0)).transform };
        anaconda.electricRangeAffectPrefab = EngineHost.NewPrefab("ElectricRange");
        anaconda.electricRangeAffectPrefab.AddComponent<RangeAffectElectric>().effectPrefab = Fx("ElectricSparks");
        // These are the rate and slow values for the electric area. It is limited to the Enemy
        // layer and its damage is recorded as Anaconda damage.
        anaconda.rangeAffectInfo = new RangeAffectElectricInfo
        {
            affectRate = 0.5f, speedDownPercent = 0.5f, layerMaskCollider = enemyMask, damageWeaponType = DamageableWeapon.ANACONDA_BLOOD
        };

        // The Barret gets damage 150, 5 rounds per clip and 2 clips, with a base explosion of
        // damage 60 and radius 1.5.
        var barretUpgrader = GunUpgrader<BarretM82A1Upgrader, Weapon_Barret_M82A1>(WEAPON_TYPE.BARRET_M82A1, DamageableWeapon.BARRET_M82A1, 150, 5, 2, enemyMask);
        barretUpgrader.baseExplosionDamage = 60f;
        barretUpgrader.baseExplosionRadius = 1.5f;
        var barret = barretUpgrader.weaponPrefab.GetComponent<Weapon_Barret_M82A1>();
        barret.hitExplosionChance = 1f;
        barret.bulletPrefab = EngineHost.NewPrefab("BulletBarretM82A1");
        // The explosion effect prefab is held by the bullet prefab, not by the gun.
        barret.bulletPrefab.AddComponent<BulletBarretM82A1>().explosionPrefab = Fx("BarretExplosion");
        barret.firePositions = new[] { Obj("Muzzle", barret.transform, new Vector3(0, 0.5f, 0)).transform };

        // The rocket has no upgrader. It is added as a live child at the player's position and
        // placed in activeGuns as it is. Gun never sets a weapon type, so the type is set by hand
        // on the next line. maxClip is passed as 0.
        var rocket = Gun(Add<Weapon_Rocket>("Rocket", player.transform, player.transform.position), DamageableWeapon.ROCKET, 300, 5, 0, enemyMask);
        rocket.type = WEAPON_TYPE.ROCKET;
        rocket.hitRadius = 1f;

        var equipment = Add<PlayerEquipmentContainer>("PlayerEquipmentContainer");
        // The upgraders are listed in the order AK47, Anaconda, Barret.
        equipment.gunUpgraders = new BaseWeaponUpgrader<BaseWeaponInfor>[] { ak47Upgrader, anacondaUpgrader, barretUpgrader };
        equipment.activeGuns = new[] { rocket.gameObject };
        equipment.barrierPrefab = EngineHost.NewPrefab("Barrier");
        equipment.barrierPrefab.AddComponent<SpriteRenderer>().sprite = Sprite("barrier");
        // The barrier prefab's animator lists three state clips, State_01 to State_03, each of
        // length 1.
        equipment.barrierPrefab.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController
        {
            animationClips = new[] { new AnimationClip { name = "State_01", length = 1f }, new AnimationClip { name = "State_02", length = 1f }, new AnimationClip { name = "State_03", length = 1f } }
        };
        // The flashlight item holds up to 20 energy. It recovers at half the rate it decays (0.25
        // against 0.5), and its beam is 2 wide and reaches 6.
        equipment.visionItemInfor = new ItemFlashLightInformation
        {
            type = BONUS_ATTRIBUTE_TYPE.FLASH_LIGHT, energyMax = 20f, energyDecay = 0.5f, energyRecover = 0.25f, flashLightWidth = 2f, flashLightFar = 6f
        };

        var vision = Add<ItemsVisionEnergyManager>("ItemsVisionEnergyManager");
        // In this setup the flashlight and night-vision prefabs differ only in their sprite.
        vision.flashLightPrefab = EngineHost.NewPrefab("FlashLight");
        vision.flashLightPrefab.AddComponent<SpriteRenderer>().sprite = Sprite("flashlight");
        vision.nightVisionPrefab = EngineHost.NewPrefab("NightVision");
        vision.nightVisionPrefab.AddComponent<SpriteRenderer>().sprite = Sprite("nightvision");

        gamePlayerManager = Add<GamePlayerManager>("GamePlayerManager");

        // Grenades and the landing marker (circle 0 for most, circle 1 for the ice grenade).
        var normal = Grenade<GrenadeNormal>("GrenadeNormal", 3f, ITEM_TYPE.NORMAL_GRENADE, DamageableWeapon.NORMAL_GRENADE, enemyMask);
        var freeze = Grenade<GrenadeFreeze>("GrenadeFreeze", 4f, ITEM_TYPE.ICE_GRENADE, DamageableWeapon.ICE_GRENADE, enemyMask);
        // This must come after Grenade, because the explosion prefab that receives
        // RangeAffectFreeze is created inside Grenade from the name "GrenadeFreezeExplosion".
        freeze.explosionPrefab.AddComponent<RangeAffectFreeze>();
        var molotov = Grenade<GrenadeMolotov>("GrenadeMolotov", 4f, ITEM_TYPE.FIRE_GRENADE, DamageableWeapon.FIRE_GRENADE, enemyMask);
        // Besides the shared explosion prefab, the molotov leaves a fire-area prefab with its own
        // flame effect.
        molotov.rangeAffectPrefab = EngineHost.NewPrefab("MolotovFire");
        molotov.rangeAffectPrefab.AddComponent<RangeAffectMolotov>().effectPrefab = Fx("Flames");
        // The missile has the longest fuse, 6 against 3 and 4. On top of the soundExp clip that
        // Grenade gives every grenade, it gets soundExplosion and a camera-shake decay.
        var missile = Grenade<GrenadeMissileSupport>("GrenadeMissileSupport", 6f, ITEM_TYPE.NORMAL_GRENADE, DamageableWeapon.MISSILE_SUPPORT, enemyMask);
        missile.soundExplosion = new AudioClipExtend { clip = Clip("missile_explosion") };
        missile.shakeCameraDecay = 0.05f;
        var indicator = Add<GrenadeIndicator>("GrenadeIndicator");
        // Circle leaves both markers inactive.
        indicator.targetCircles = new[] { Circle("TargetCircle", indicator.transform), Circle("TargetCircleIce", indicator.transform) };

        // HUD.
        gamePlayMenu = UI<GamePlayMenu>("GamePlayMenu", canvas.transform, new Vector2(960, 540), new Vector2(1920, 1080));
        // The menu covers the whole 1920 by 1080 screen, centered at 960, 540, and every HUD
        // element below is placed under its transform.
        Transform hud = gamePlayMenu.transform;
        gamePlayMenu.rubyTargetPosition = Picture("RubyCounter", hud, new Vector2(1650, 1020), new Vector2(60, 60));
        gamePlayMenu.buttonEnergy = UI<Button>("ButtonEnergy", hud, new Vector2(80, 880), new Vector2(100, 100));
        // The button gets its own Image so that it has a graphic. The three Pictures under it have
        // raycasts turned off, so they do not block taps on it.
        gamePlayMenu.buttonEnergy.gameObject.AddComponent<Image>();
        // The fill and both status images share the button's rect. HudWatch reads this fillAmount
        // and checks whether StatusOn is active.
        gamePlayMenu.energyProgress = Picture("EnergyFill", gamePlayMenu.buttonEnergy.transform, new Vector2(80, 880), new Vector2(100, 100));
        gamePlayMenu.energyStatusOn = Picture("StatusOn", gamePlayMenu.buttonEnergy.transform, new Vector2(80, 880), new Vector2(100, 100)).gameObject;
        gamePlayMenu.energyStatusOff = Picture("StatusOff", gamePlayMenu.buttonEnergy.transform, new Vector2(80, 880), new Vector2(100, 100)).gameObject;

        player.healthBar = UI<PlayerHealthBar>("PlayerHealthBar", hud, new Vector2(250, 1020), new Vector2(300, 40));
        player.healthBar.healthBar = Picture("Fill", player.healthBar.transform, new Vector2(250, 1020), new Vector2(300, 40));
        // The health trace prints this Count text after each health change, so the printed value
        // can be checked against the HUD.
        player.healthBar.healthBarCount = UI<TextMeshProUGUI>("Count", player.healthBar.transform, new Vector2(250, 1020), new Vector2(100, 40));
        player.hurtEffect = UI<UIHurtEffect>("HurtEffect", hud, new Vector2(960, 540), new Vector2(1920, 1080));
        // The hurt overlay covers the full screen, so its CanvasGroup starts at alpha 0.
        player.hurtEffect.gameObject.AddComponent<CanvasGroup>().alpha = 0f;

        // Ammo belt: a bar per gun type, and the two belt panels.
        var belt = UI<AmmunitionBeltBar>("AmmunitionBeltBar", hud, new Vector2(200, 80), new Vector2(360, 120));
        var akBar = UI<AmmoPercentProgress>("AK47Bar", belt.transform, new Vector2(200, 80), new Vector2(300, 40));
        akBar.ammoClipImage = Picture("Clip", akBar.transform, new Vector2(200, 80), new Vector2(300, 40));
        akBar.txtAmmo = UI<TextMeshProUGUI>("Clips", akBar.transform, new Vector2(370, 80), new Vector2(40, 40));
        var barretBar = UI<AmmoPercentProgress>("BarretBar", belt.transform, new Vector2(200, 80), new Vector2(300, 40));
        // The bar is set to five segments, the Barret's clip size. The AK47 bar keeps its default.
        barretBar.ammoSegment = 5;
        barretBar.ammoClipImage = Picture("Clip", barretBar.transform, new Vector2(200, 80), new Vector2(300, 40));
        barretBar.txtAmmo = UI<TextMeshProUGUI>("Clips", barretBar.transform, new Vector2(370, 80), new Vector2(40, 40));
        var liquidBar = UI<LiquidPercentProgress>("AnacondaBar", belt.transform, new Vector2(200, 80), new Vector2(80, 100));
        // The Mask clips the Liquid child to the bar.
        liquidBar.mask = liquidBar.gameObject.AddComponent<Mask>();
        liquidBar.liquidImage = Picture("Liquid", liquidBar.transform, new Vector2(200, 80), new Vector2(80, 100));
        liquidBar.txtAmmo = UI<TextMeshProUGUI>("Clips", liquidBar.transform, new Vector2(260, 80), new Vector2(40, 40));
        var rocketBar = UI<AmmoTextProgress>("RocketBar", belt.transform, new Vector2(200, 80), new Vector2(120, 40));
        rocketBar.ammoText = UI<TextMeshProUGUI>("Count", rocketBar.transform, new Vector2(200, 80), new Vector2(120, 40));
        // Each WEAPON_TYPE is mapped to its bar, and all four bars are hidden just below.
        belt.ammoClipBars = new[]
        {
            new AmmoClipBar { type = WEAPON_TYPE.AK47, clipBar = akBar }, new AmmoClipBar { type = WEAPON_TYPE.ANACONDA_BLOOD, clipBar = liquidBar },
            new AmmoClipBar { type = WEAPON_TYPE.BARRET_M82A1, clipBar = barretBar }, new AmmoClipBar { type = WEAPON_TYPE.ROCKET, clipBar = rocketBar }
        };
        foreach (AmmoClipBar bar in belt.ammoClipBars) bar.clipBar.gameObject.SetActive(false);
        var bullets = UI<BeltBulletPanel>("BeltBulletPanel", belt.transform, new Vector2(200, 20), new Vector2(300, 30));
        bullets.bullets = new Image[10];
        // The ten bullets are 30 wide and 30 apart, so they touch. Bullet 0 sits at x 65 and
        // bullet 9 at 335, so together they span 50 to 350, the same span as the 300-wide panel
        // centered at 200.
        for (int i = 0; i < 10; i++) bullets.bullets[i] = Picture("Bullet" + i, bullets.transform, new Vector2(65 + 30 * i, 20), new Vector2(30, 30));
        var gas = UI<BeltGasPanel>("BeltGasPanel", belt.transform, new Vector2(200, 20), new Vector2(300, 30));
        gas.gasImage = Picture("Gas", gas.transform, new Vector2(200, 20), new Vector2(300, 30));

        // Weapon buttons: the scene wires each one's click to SwitchWeapon with its index.
        for (int i = 0; i < 4; i++)
        {
            // i is copied because the lambda captures a variable, and a for loop's i is shared by
            // every iteration. Without the copy, every button would call SwitchWeapon(4). The
            // buttons sit at y 400, 520, 640 and 760.
            int index = i;
            Button button = UI<Button>("ButtonWeapon" + i, hud, new Vector2(80, 400 + 120 * i), new Vector2(100, 100));
            button.gameObject.AddComponent<Image>();
            button.onClick.AddListener(() => player.SwitchWeapon(index));
        }

        // Grenade slots.
        itemList = UI<InGameItemList>("InGameItemList", hud, new Vector2(1550, 80), new Vector2(600, 120));
        // Four grenades fill the four slots built below, listed in the order normal, freeze,
        // molotov, missile.
        itemList.items = new BaseGrenade[] { normal, freeze, molotov, missile };
        itemList.itemSlots = new InGameItemSlot[4];
        for (int i = 0; i < 4; i++)
        {
            // The slots are 120 wide and step 140 apart, at x 1340, 1480, 1620 and 1760, which
            // leaves a gap of 20 between them.
            Vector2 at = new Vector2(1340 + 140 * i, 80);
            InGameItemSlot slot = UI<InGameItemSlot>("ItemSlot" + i, itemList.transform, at, new Vector2(120, 120));
            slot.gameObject.AddComponent<Image>();
            slot.recuperateImage = Picture("Recuperate", slot.transform, at, new Vector2(120, 120));
            // The frame is 10 larger than the slot so it rings it, and it starts hidden.
            slot.activeFrame = Picture("ActiveFrame", slot.transform, at, new Vector2(130, 130)).gameObject;
            slot.activeFrame.SetActive(false);
            itemList.itemSlots[i] = slot;
        }

        // Tutorials: the touch hint over the field, the use-item hint by the slots (shown when charged).
        var touchTut = UI<PlayerTouchTut>("PlayerTouchTut", hud, new Vector2(1200, 540), new Vector2(200, 200));
        // No field keeps this tutorial, so HudWatch finds it with FindObjectOfType.
        touchTut.tutType = TUT_TYPE.PLAYER_TOUCH;
        Picture("Hand", touchTut.transform, new Vector2(1200, 540), new Vector2(200, 200));
        player.useItemTut = UI<UseItemTut>("UseItemTut", hud, new Vector2(1340, 240), new Vector2(200, 150));
        player.useItemTut.tutType = TUT_TYPE.USE_ITEM;
        Picture("Hand", player.useItemTut.transform, new Vector2(1340, 240), new Vector2(200, 150));
        player.useItemTut.gameObject.SetActive(false);
    }

    /// <summary>An upgrader with its gun prefab; the upgrader gives the gun its level's damage, fire rate and clips.</summary>
    static U GunUpgrader<U, W>(WEAPON_TYPE type, DamageableWeapon damageType, float damage, int ammoInClip, int maxClip, int enemyMask)
        where U : BaseWeaponUpgrader<BaseWeaponInfor> where W : BaseWeapon
    {
        // The upgrader object is named from the enum value, so AK47 gives "AK47Upgrader". The
        // prefab is named with the bare value.
        U upgrader = Add<U>(type + "Upgrader");
        upgrader.type = type;
        upgrader.baseDamage = damage;
        // The fire rate is fixed at 0.2, the same value Gun gives the prefab's weapon.
        upgrader.baseFireRate = 0.2f;
        upgrader.baseAmmoInClip = ammoInClip;
        upgrader.baseMaxClip = maxClip;
        upgrader.weaponPrefab = EngineHost.NewPrefab(type.ToString());
        // The prefab's weapon gets the same damage, clip size and clip count as the upgrader's
        // base stats, so the two start in step.
        Gun(upgrader.weaponPrefab.AddComponent<W>(), damageType, damage, ammoInClip, maxClip, enemyMask);
        return upgrader;
    }

    /// <summary>
    /// Sets the values every gun shares: fire rate 0.2, reload time 1 and the enemy mask, plus the
    /// damage and clip numbers passed in. It returns the same gun so calls can be chained. It does
    /// not set the weapon type.
    /// </summary>
    static T Gun<T>(T gun, DamageableWeapon damageType, float damage, int ammoInClip, int maxClip, int enemyMask) where T : BaseWeapon
    {
        gun.damageWeaponType = damageType;
        gun.damage = damage;
        gun.fireRate = 0.2f;
        gun.ammoInClip = ammoInClip;
        gun.maxClip = maxClip;
        gun.reloadTime = 1f;
        gun.layerMaskEnemy = enemyMask;
        return gun;
    }

    /// <summary>
    /// Makes a grenade prefab with a sprite and a GrenadeMover. All grenades share radius 1.5,
    /// damage 150, affect duration 2 and affect rate 0.5, and differ only in fuse delay, types and
    /// assets. Asset names come from the name: "GrenadeMolotov" uses sprite "GrenadeMolotov",
    /// explosion prefab "GrenadeMolotovExplosion" and clip "GrenadeMolotov_exp".
    /// </summary>
    static T Grenade<T>(string name, float delay, ITEM_TYPE type, DamageableWeapon damageType, int enemyMask) where T : BaseGrenade
    {
        GameObject go = EngineHost.NewPrefab(name);
        go.AddComponent<SpriteRenderer>().sprite = Sprite(name);
        go.AddComponent<GrenadeMover>();
        T grenade = go.AddComponent<T>();
        grenade.grenadeType = type;
        grenade.delay = delay;
        grenade.radius = 1.5f;
        grenade.damage = 150f;
        grenade.affectDuration = 2f;
        grenade.affectRate = 0.5f;
        grenade.layerMaskCollider = enemyMask;
        grenade.damageWeaponType = damageType;
        grenade.explosionPrefab = Fx(name + "Explosion");
        grenade.soundExp = new AudioClipExtend { clip = Clip(name + "_exp") };
        return grenade;
    }

    /// <summary>A one-shot pooled particle prefab.</summary>
    static GameObject Fx(string name)
    {
        // The particle system is set to play once for 0.5 and gets an AutoDestructParticle. Every
        // effect prefab in this file is made here.
        GameObject go = EngineHost.NewPrefab(name);
        ParticleSystem.MainModule main = go.AddComponent<ParticleSystem>().main;
        main.loop = false;
        main.duration = 0.5f;
        go.AddComponent<AutoDestructParticle>();
        return go;
    }

    /// <summary>
    /// Builds a landing marker from an inner and an outer sprite ring under one TargetCircle, and
    /// leaves it inactive.
    /// </summary>
    static TargetCircle Circle(string name, Transform parent)
    {
        TargetCircle circle = Add<TargetCircle>(name, parent);
        circle.innerCircle = Obj("Inner", circle.transform);
        circle.innerCircle.AddComponent<SpriteRenderer>().sprite = Sprite("circle_inner");
        circle.outerCircle = Obj("Outer", circle.transform);
        circle.outerCircle.AddComponent<SpriteRenderer>().sprite = Sprite("circle_outer");
        circle.gameObject.SetActive(false);
        return circle;
    }

    /// <summary>A HUD image that lets taps through.</summary>
    static Image Picture(string name, Transform parent, Vector2 at, Vector2 size)
    {
        // Every HUD image in this file is made here, so only the Images added straight onto
        // buttons and slots are left as raycast targets.
        Image image = UI<Image>(name, parent, at, size);
        image.raycastTarget = false;
        return image;
    }
}

public static partial class Scenes
{
    /// <summary>
    /// Each Watch turns one event type into a printed line. The weapon lines read the current clip
    /// and reserve from the event's weapon, and the health line also adds the health bar's text.
    /// </summary>
    static partial void TracePlayer()
    {
        Watch<Event_WeaponSwitching>(e => At() + e.weapon.type + " held, damage " + e.weapon.damage + ", clip " + e.weapon.currentAmmoInClip + ", reserve " + e.weapon.RestClip);
        Watch<Event_WeaponChangedAmmo>(e => At() + e.weapon.type + " clip " + e.weapon.currentAmmoInClip + "/" + e.weapon.ammoInClip);
        Watch<Event_WeaponReloaded>(e => At() + e.weapon.type + " reloaded, reserve " + e.weapon.RestClip);
        Watch<OnGrenadeFullCharged>(e => At() + e.itemSlot.Item.grenadeType + " charged in " + e.itemSlot.name);
        Watch<OnPlayerShieldChange>(e => At() + "shield " + e.currentShield + "/" + e.maxShield + " (" + e.changeValue + ")");
        Watch<OnPlayerHealthChange>(e => At() + "health " + e.currentHealth + "/" + e.maxHealth + " (" + e.changeValue + "), bar "
            + GamePlayScene.player.healthBar.healthBarCount.text);
        Watch<OnPlayerDead>(e => At() + "player dead");
        // This runs on every scene load, so each load of GamePlay creates a new HudWatch object.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "GamePlay") new GameObject("HudWatch").AddComponent<HudWatch>();
        };
    }

    /// <summary>Prints the tutorials' and the vision item's HUD state whenever it changes.</summary>
    class HudWatch : MonoBehaviour
    {
        /// <summary>
        /// last starts as null, so the first frame always prints.
        /// </summary>
        string last;

        /// <summary>
        /// Builds one state string each frame and prints it only when it differs from the last one.
        /// The energy fill enters the state only as "full" or "empty", so a fill that moves from
        /// 0.5 to 0.4 gives the same state and prints nothing. Its exact value appears only when
        /// another part changes.
        /// </summary>
        void LateUpdate()
        {
            GamePlayMenu menu = GamePlayScene.gamePlayMenu;
            // The touch tutorial is looked up every frame because no field holds it.
            string state = "touch tut " + Shown(FindObjectOfType<PlayerTouchTut>()) + ", use-item tut " + Shown(GamePlayScene.player.useItemTut)
                + ", vision " + (menu.energyStatusOn.activeSelf ? "on" : "off")
                + (menu.energyProgress.fillAmount >= 1f ? " full" : menu.energyProgress.fillAmount <= 0f ? " empty" : "")
                + ", barrier " + Last(GamePlayScene.player.playerBarrier.GetComponentInChildren<Animator>());
            if (state == last) return;
            last = state;
            Console.WriteLine("[hud] " + At() + state + " (energy " + menu.energyProgress.fillAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + ")");
        }

        static string Last(Animator barrier)
        {
            // Returns "-" when no Animator is found under the barrier or nothing has been played
            // yet. Otherwise it returns the last name in Played.
            return barrier == null || barrier.Played.Count == 0 ? "-" : barrier.Played[barrier.Played.Count - 1];
        }

        static string Shown(Component tut)
        {
            // Uses activeInHierarchy, so a tutorial under an inactive parent counts as hidden. A
            // missing tutorial also counts as hidden.
            return tut != null && tut.gameObject.activeInHierarchy ? "shown" : "hidden";
        }
    }
}
