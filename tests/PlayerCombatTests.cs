/*
 * Plays the GamePlay scene through the test host and checks combat: firing and switching weapons
 * and their belt bars, reloads, shots that pass through enemies, grenade slots and their effects,
 * shield and health damage, the vision energy item and tutorials. Tests wait for spawned zombies
 * or place their own Target colliders on the Enemy layer. They tap screen points projected from
 * world positions, then check events recorded from EventManager, HUD objects found by name and
 * saved PlayerPrefs. RunUntil turns a time budget into frames and fails the test if its condition
 * is never met.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Player combat in the GamePlay scene: weapons, grenades, health, vision items, tutorials.</summary>
public class PlayerCombatTests
{
    /// <summary>
    /// Appends each event of type T raised after this call, in order.
    /// </summary>
    static List<T> Record<T>() where T : IEventParameterBase
    {
        var list = new List<T>();
        EventManager.Instance.AddListener<T>(e => list.Add(e));
        return list;
    }

    static void RunUntil(Func<bool> done, float maxSeconds)
    {
        // Budgets 60 steps per second, so 2 s allows up to 120 steps. The condition is checked
        // before each step and once more for the assertion.
        for (int i = 0; i < maxSeconds * 60 && !done(); i++) EngineHost.Step();
        Assert.True(done(), "not reached in " + maxSeconds + " s");
    }

    /// <summary>
    /// Projects a world point to screen pixels through the main camera.
    /// </summary>
    static Vector2 ScreenOf(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    /// <summary>An empty spot of the field, away from the HUD and the zombies' paths.</summary>
    static Vector2 Field => ScreenOf(new Vector3(2f, 3.8f, 0));

    /// <summary>
    /// Float check with a tolerance of ±0.03.
    /// </summary>
    static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.03f, expected + 0.03f);

    /// <summary>
    /// Searches inactive children too, and takes the first with that name. First throws if none
    /// matches.
    /// </summary>
    static T Hud<T>(string name) where T : Component => GamePlayScene.gamePlayMenu.GetComponentsInChildren<T>(true).First(c => c.name == name);

    /// <summary>A zombie on screen (walking), or one that stands at the barrier.</summary>
    static BaseEnemy WaitForZombie(bool atBarrier)
    {
        BaseEnemy found = null;
        // Walking means damageable with x below 6. At the barrier means damageable, not active and
        // x below −3. The match is stored from inside the lambda.
        RunUntil(() => (found = GameObject.FindObjectsOfType<BaseEnemy>()
            .FirstOrDefault(z => z.IsCanTakeDamage && (atBarrier ? !z.IsActive && z.transform.position.x < -3f : z.transform.position.x < 6f))) != null, 20f);
        return found;
    }

    static void Shoot(Component target)
    {
        EngineHost.Tap(ScreenOf(target.transform.position));
        // Twelve frames after the tap let the shot resolve before the next check.
        EngineHost.Step(12);
    }

    /// <summary>Something IDamagable on the Enemy layer that records its hits.</summary>
    class Target : MonoBehaviour, IDamagable
    {
        public List<DamageableWeapon> hits = new List<DamageableWeapon>();
        /// <summary>
        /// Records only the weapon credited with each hit; the amount is ignored.
        /// </summary>
        public void TakeDamage(float amount, DamageExtraInfomation info) { hits.Add(info.damageByWeapon); }
    }

    static Target AddTarget(Vector3 at)
    {
        GameObject go = new GameObject("Target");
        go.layer = LayerMask.NameToLayer("Enemy");
        go.transform.position = at;
        // A 0.2-unit box on the Enemy layer, so shots and blasts can find it.
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        return go.AddComponent<Target>();
    }

    [Fact]
    public void Weapons_TapFiresHeldGunAndBeltShowsIt()
    {
        TestKit.Load("GamePlay");
        var ammo = Record<Event_WeaponChangedAmmo>();
        var dead = Record<OnEnemyDead>();
        var switched = Record<Event_WeaponSwitching>();

        BaseEnemy zombie = WaitForZombie(false);
        // Re-aims at the zombie's current position on each try, because it keeps walking.
        RunUntil(() => { Shoot(zombie); return !zombie.IsCanTakeDamage; }, 5f);
        Assert.Equal(DamageableWeapon.AK47, dead.Last().deadInfomation.lastDamagedWeapon);
        BaseWeapon ak47 = GamePlayScene.player.CurrentWeapon;
        // One ammo event per AK47 shot: 30 rounds minus those left in the clip.
        Assert.Equal(30 - ak47.currentAmmoInClip, ammo.Count(e => e.weapon == ak47));
        var akBar = Hud<AmmoPercentProgress>("AK47Bar");
        Assert.True(akBar.gameObject.activeSelf);
        // Fill shows the clip in tenths. For example, 17 rounds gives 17 / 3 ≈ 5.67, rounded to 6,
        // then 0.6.
        Assert.Equal(Mathf.Round(ak47.currentAmmoInClip / 3f) / 10f, akBar.ammoClipImage.fillAmount, 3);
        Assert.Equal("5", akBar.txtAmmo.text);

        EngineHost.Click(Hud<Button>("ButtonWeapon1").gameObject);
        // Weapon button 1 switches to the Anaconda and hides the AK47 bar.
        Assert.Equal(WEAPON_TYPE.ANACONDA_BLOOD, switched.Last().weapon.type);
        Assert.False(akBar.gameObject.activeSelf);
        Assert.Equal("2", Hud<LiquidPercentProgress>("AnacondaBar").txtAmmo.text);
        zombie = WaitForZombie(false);
        Shoot(zombie);
        // The Anaconda's shot spawns an electric area before the zombie dies.
        RunUntil(() => GameObject.FindObjectOfType<RangeAffectElectric>() != null, 2f);
        RunUntil(() => !zombie.IsCanTakeDamage, 4f);
        Assert.Equal(DamageableWeapon.ANACONDA_BLOOD, dead.Last().deadInfomation.lastDamagedWeapon);

        EngineHost.Click(Hud<Button>("ButtonWeapon2").gameObject);
        Assert.True(Hud<AmmoPercentProgress>("BarretBar").gameObject.activeSelf);
        zombie = WaitForZombie(false);
        Shoot(zombie);
        // The Barret's shot spawns its explosion.
        RunUntil(() => GameObject.Find("BarretExplosion(Clone)") != null, 2f);
        RunUntil(() => !zombie.IsCanTakeDamage, 2f);
        Assert.Equal(DamageableWeapon.BARRET_M82A1, dead.Last().deadInfomation.lastDamagedWeapon);

        EngineHost.Click(Hud<Button>("ButtonWeapon3").gameObject);
        Assert.Equal("5", Hud<AmmoTextProgress>("RocketBar").ammoText.text);
    }

    [Fact]
    public void Weapons_GunsAreBuiltByTheirUpgradersAtTheSavedLevel()
    {
        TestKit.Load("GamePlay");
        PlayerPrefs.SetInt("AK47_LEVEL", 3);
        // Saves level 3 first, then reloads, so the gun is built at that level.
        SceneManager.LoadScene("GamePlay");
        EngineHost.Step();
        Assert.Equal(133.1f, GamePlayScene.player.CurrentWeapon.damage, 2);
    }

    [Fact]
    public void Weapons_EmptyClipReloadsFromReserveUntilItRunsOut()
    {
        TestKit.Load("GamePlay");
        var reloaded = Record<Event_WeaponReloaded>();
        var ammo = Record<Event_WeaponChangedAmmo>();
        EngineHost.Step();
        EngineHost.Click(Hud<Button>("ButtonWeapon2").gameObject);
        BaseWeapon barret = GamePlayScene.player.CurrentWeapon;
        var bar = Hud<AmmoPercentProgress>("BarretBar");

        // First pass runs with 1 reserve clip left after its reload, the second with 0. Each pass
        // waits for reload number 2 − reserve.
        for (int reserve = 1; reserve >= 0; reserve--)
        {
            // Five shots spaced 12 frames apart, then one more tap, after which the clip reads 0.
            for (int i = 0; i < 5; i++) { EngineHost.Tap(Field); EngineHost.Step(12); }
            EngineHost.Tap(Field);
            Assert.Equal(0, barret.currentAmmoInClip);
            RunUntil(() => reloaded.Count == 2 - reserve, 1.2f);
            Assert.Equal(reserve, barret.RestClip);
            Assert.Equal(5, barret.currentAmmoInClip);
            // The belt text shows the reserve clips, and the bar is full after a reload.
            Assert.Equal(reserve.ToString(), bar.txtAmmo.text);
            Assert.Equal(1f, bar.ammoClipImage.fillAmount, 3);
        }

        // With no reserve left the gun stays empty.
        for (int i = 0; i < 5; i++) { EngineHost.Tap(Field); EngineHost.Step(12); }
        int shots = ammo.Count;
        EngineHost.Tap(Field);
        EngineHost.RunSeconds(2f);
        // With no reserve left, a tap fires nothing and no reload follows within 2 s.
        Assert.Equal(shots, ammo.Count);
        Assert.Equal(0, barret.currentAmmoInClip);
        Assert.Equal(2, reloaded.Count);
    }

    [Fact]
    public void Weapons_ShotHitsNearestEnemyAndAK47PassesThroughItsCount()
    {
        TestKit.Load("GamePlay");
        EngineHost.Step();
        // The AK47 may pass through 2 enemies.
        Assert.Equal(2, ((Weapon_AK47)GamePlayScene.player.CurrentWeapon).zombieThoughCount);
        Target[] targets = { AddTarget(new Vector3(0.3f, 3f, 0)), AddTarget(new Vector3(0f, 3f, 0)), AddTarget(new Vector3(-0.3f, 3f, 0)) };
        // Aiming at x −0.05 hits the nearest target (x 0, 0.05 away), then the next nearest (x
        // −0.3, 0.25 away). The one at x 0.3, 0.35 away, is not hit.
        EngineHost.Tap(ScreenOf(new Vector3(-0.05f, 3f, 0)));
        Assert.Equal(new[] { 0, 1, 1 }, targets.Select(t => t.hits.Count));

        EngineHost.Click(Hud<Button>("ButtonWeapon3").gameObject);
        // The rocket hits all three targets, and each hit is credited to ROCKET.
        EngineHost.Tap(ScreenOf(new Vector3(0.25f, 3f, 0)));
        Assert.Equal(new[] { 1, 1, 1 }, targets.Select(t => t.hits.Count));
        Assert.Equal(DamageableWeapon.ROCKET, targets[0].hits[0]);
    }

    [Fact]
    public void Grenades_SlotSelectsThrowsAndCoolsDown()
    {
        TestKit.Load("GamePlay");
        var dead = Record<OnEnemyDead>();
        var charged = Record<OnGrenadeFullCharged>();
        // Waits for a zombie standing still at the barrier, so its position can be aimed at
        // directly.
        BaseEnemy zombie = WaitForZombie(true);
        InGameItemSlot slot = GamePlayScene.itemList.itemSlots[0];
        Assert.True(slot.IsEnable);

        EngineHost.Click(slot.gameObject);
        Assert.True(slot.activeFrame.activeSelf);
        Vector3 target = zombie.transform.position;
        // The tap throws the grenade. The indicator marks the target, and the slot is deselected
        // and starts cooling down from nearly full.
        EngineHost.Tap(ScreenOf(target));
        GrenadeIndicator indicator = GrenadeIndicator.Instance;
        Assert.True(indicator.gameObject.activeSelf);
        Assert.Equal(target.x, indicator.transform.position.x, 2);
        Assert.True(indicator.targetCircles[0].gameObject.activeSelf);
        Assert.False(slot.activeFrame.activeSelf);
        Assert.False(slot.IsEnable);
        Assert.True(slot.recuperateImage.fillAmount > 0.9f);

        // The indicator hides once the grenade has landed, and the kill is credited to the normal
        // grenade.
        RunUntil(() => !indicator.gameObject.activeSelf, 3f);
        Assert.Contains(dead, d => d.deadInfomation.lastDamagedWeapon == DamageableWeapon.NORMAL_GRENADE);
        // Clicking a slot that is cooling down does not select it.
        EngineHost.Click(slot.gameObject);
        Assert.False(slot.activeFrame.activeSelf);
        int chargedBefore = charged.Count;
        RunUntil(() => slot.IsEnable, 3.2f);
        // Exactly one charged event follows, and it names this slot.
        Assert.Same(slot, charged.Skip(chargedBefore).Single().itemSlot);
    }

    static void Throw(int slot, Vector3 at)
    {
        // Selects the slot, then taps the target to throw.
        EngineHost.Click(GamePlayScene.itemList.itemSlots[slot].gameObject);
        EngineHost.Tap(ScreenOf(at));
    }

    [Fact]
    public void Grenades_FreezeMolotovAndMissileDoTheirSpecial()
    {
        TestKit.Load("GamePlay");
        var dead = Record<OnEnemyDead>();
        BaseEnemy zombie = WaitForZombie(true);

        Throw(1, zombie.transform.position);
        // Slot 1's indicator shows its own circle, index 1.
        Assert.True(GrenadeIndicator.Instance.targetCircles[1].gameObject.activeSelf);
        RunUntil(() => GameObject.FindObjectOfType<FreezeIce>() != null, 3f);
        // The ice grenade freezes without being credited with a kill.
        Assert.DoesNotContain(dead, d => d.deadInfomation.lastDamagedWeapon == DamageableWeapon.ICE_GRENADE);

        Throw(2, zombie.transform.position);
        RunUntil(() => GameObject.FindObjectOfType<RangeAffectMolotov>() != null, 3f);
        RunUntil(() => !zombie.IsCanTakeDamage, 3f);
        Assert.Equal(DamageableWeapon.FIRE_GRENADE, dead.Last().deadInfomation.lastDamagedWeapon);

        Target target = AddTarget(new Vector3(2f, 3.8f, 0));
        Transform camera = Camera.main.transform;
        Throw(3, target.transform.position);
        bool shook = false;
        // shook latches the first frame the camera is rotated, and the wait needs both that and a
        // hit on the target.
        RunUntil(() => (shook |= camera.localEulerAngles != Vector3.zero) && target.hits.Count > 0, 3f);
        Assert.Equal(DamageableWeapon.MISSILE_SUPPORT, target.hits.Single());
        EngineHost.RunSeconds(1f);
        // Within a second the shake ends and the rotation is back to zero.
        Assert.Equal(Vector3.zero, camera.localEulerAngles);
    }

    [Fact]
    public void PlayerHealth_HurtTakesShieldThenHealthAndShowsIt()
    {
        TestKit.Load("GamePlay");
        var health = Record<OnPlayerHealthChange>();
        var shield = Record<OnPlayerShieldChange>();
        EngineHost.Step();
        PlayerController player = GamePlayScene.player;
        CanvasGroup hurt = player.hurtEffect.GetComponent<CanvasGroup>();

        // Hurt with 50 and 0.2 lowers both the shield and health.
        player.Hurt(50f, 0.2f);
        Assert.Equal(60f, shield.Last().currentShield);
        Assert.Equal(390f, health.Last().currentHealth);
        // 390 shows as 0.975 of the bar, which is 390 / 400.
        Assert.Equal(0.975f, player.healthBar.healthBar.fillAmount, 3);
        Assert.Equal("390", player.healthBar.healthBarCount.text);
        Assert.Equal(1f, hurt.alpha);
        SpriteRenderer barrier = player.playerBarrier.GetComponentInChildren<SpriteRenderer>();
        EngineHost.Step(6);
        // Six frames in, the barrier is tinted; after another second it is white again and the
        // overlay has faded.
        Assert.NotEqual(Color.white, barrier.color);
        EngineHost.RunSeconds(1f);
        Near(0f, hurt.alpha);
        Assert.Equal(Color.white, barrier.color);
    }

    [Fact]
    public void PlayerHealth_ShieldAbsorbsWhatItCanBarrierBreaksAndDeathIsRaisedOnce()
    {
        TestKit.Load("GamePlay");
        var health = Record<OnPlayerHealthChange>();
        var deaths = Record<OnPlayerDead>();
        EngineHost.Step();
        PlayerController player = GamePlayScene.player;
        Animator barrier = player.playerBarrier.GetComponentInChildren<Animator>();

        // 120 empties the shield, and what it could not take reaches health, which drops to 380.
        player.Hurt(120f, 0f);
        Assert.Equal(0f, player.Shield);
        Assert.Equal(380f, player.Health);
        Assert.Empty(barrier.Played);
        // 380 − 180 = 200 health, which switches the barrier to State_02.
        player.Hurt(180f, 0f);
        Assert.Equal("State_02", barrier.Played.Last());
        // 200 − 120 = 80 health gives State_03.
        player.Hurt(120f, 1f);
        Assert.Equal("State_03", barrier.Played.Last());
        // 80 − 100 ends at 0 rather than −20, and one death event is raised.
        player.Hurt(100f, 0f);
        Assert.Equal(0f, player.Health);
        Assert.Single(deaths);
        int changes = health.Count;
        // Once dead, further damage raises no health change and no second death.
        player.Hurt(10f, 0f);
        Assert.Equal(changes, health.Count);
        Assert.Single(deaths);
    }

    [Fact]
    public void Vision_ItemDrainsSwitchesOffAndRecovers()
    {
        TestKit.Load("GamePlay");
        EngineHost.Step();
        GamePlayMenu menu = GamePlayScene.gamePlayMenu;
        GameObject light = GamePlayScene.player.positionSpawnFlashLight.GetChild(0).gameObject;
        Assert.Equal(new Vector3(2f, 6f, 0f), light.transform.localScale);
        Assert.True(light.activeSelf && menu.energyStatusOn.activeSelf && !menu.energyStatusOff.activeSelf);

        EngineHost.RunSeconds(2f);
        // After 2 s the energy is down to half.
        Near(0.5f, menu.energyProgress.fillAmount);
        EngineHost.Click(menu.buttonEnergy.gameObject);
        Assert.False(light.activeSelf);
        Assert.True(menu.energyStatusOff.activeSelf);
        float off = menu.energyProgress.fillAmount;
        EngineHost.RunSeconds(1f);
        // Switched off, energy recovers 0.125 per second.
        Near(off + 0.125f, menu.energyProgress.fillAmount);

        EngineHost.Click(menu.buttonEnergy.gameObject);
        Assert.True(light.activeSelf);
        // Switched on again, the light turns itself off when energy reaches 0.
        RunUntil(() => menu.energyProgress.fillAmount == 0f, 3f);
        Assert.False(light.activeSelf);
        Assert.True(menu.energyStatusOff.activeSelf);
        // Recovering from 0 to full takes 8 s at 0.125 per second. The light stays off afterwards.
        RunUntil(() => menu.energyProgress.fillAmount == 1f, 8.5f);
        Assert.False(light.activeSelf);

        // A night vision item spawns its prefab and turns the status on. Energy then reaches 0
        // within 1.2 s.
        ItemsVisionEnergyManager.Instance.InitVisionItem(new NightVisionInfor { type = BONUS_ATTRIBUTE_TYPE.NIGHT_VISION, energyMax = 10f, energyDecay = 1f });
        Assert.True(GameObject.Find("NightVision(Clone)").activeSelf && menu.energyStatusOn.activeSelf);
        RunUntil(() => menu.energyProgress.fillAmount == 0f, 1.2f);
        Assert.False(ItemsVisionEnergyManager.Instance.IsVisionActive());
    }

    [Fact]
    public void Tutorials_TouchAndUseItemCompleteOnceAndAreNotShownAgain()
    {
        TestKit.Load("GamePlay");
        PlayerTouchTut touchTut = GameObject.FindObjectOfType<PlayerTouchTut>();
        UseItemTut useItemTut = GamePlayScene.player.useItemTut;
        // Every grenade has charged by 6.1 s: the use-item tutorial waits for the touch one, and
        // shows as soon as the first tap completes it.
        EngineHost.RunSeconds(6.2f);
        Assert.False(useItemTut.gameObject.activeSelf);
        EngineHost.Tap(Field);
        // The first tap saves the touch tutorial as done and shows the use-item one at once.
        Assert.Equal(1, PlayerPrefs.GetInt("TUT_PLAYER_TOUCH", 0));
        Assert.True(useItemTut.gameObject.activeSelf);
        EngineHost.RunSeconds(2.1f);
        Assert.False(touchTut.gameObject.activeSelf);

        // Throwing a grenade completes the use-item tutorial and saves it.
        Throw(0, new Vector3(2f, 3.8f, 0));
        Assert.False(useItemTut.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TUT_USE_ITEM", 0));

        SceneManager.LoadScene("GamePlay");
        EngineHost.Step();
        // After both are saved, a reload shows neither tutorial.
        Assert.Null(GameObject.FindObjectOfType<PlayerTouchTut>());
        EngineHost.RunSeconds(3.2f);
        Assert.False(GamePlayScene.player.useItemTut.gameObject.activeSelf);
    }

    [Fact]
    public void Tutorials_SelfLearnerCompletesOnlyOnItsOwnTypeOrAutoHide()
    {
        TestKit.Load("GamePlay");
        var tut = new GameObject("Tut").AddComponent<AbstractTutSelfLearner>();
        tut.tutType = TUT_TYPE.FINGER;
        bool completed = false;
        tut.ShowTut(tut, () => completed = true);
        // Completion of another type is ignored, so the tutorial stays shown.
        tut.FireOnLearningCompleted(TUT_TYPE.MENU_BUTTON);
        Assert.True(tut.gameObject.activeSelf);
        // Its own type hides it, runs the callback and sets its status to 1.
        tut.FireOnLearningCompleted(TUT_TYPE.FINGER);
        Assert.False(tut.gameObject.activeSelf);
        Assert.True(completed);
        Assert.Equal(1, tut.CompletedStatus);

        var auto = new GameObject("AutoTut").AddComponent<AbstractTutSelfLearner>();
        auto.tutType = TUT_TYPE.MENU_BUTTON;
        auto.autoHide = true;
        // With autoHide set, it hides between 0.9 and 1.1 s after showing and saves completion
        // under its type's key.
        auto.intervalAutoHide = 1f;
        auto.ShowTut(auto);
        EngineHost.RunSeconds(0.9f);
        Assert.True(auto.gameObject.activeSelf);
        EngineHost.RunSeconds(0.2f);
        Assert.False(auto.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TUT_MENU_BUTTON", 0));
    }

    [Fact]
    public void AmmoBelt_PanelsShowProgress()
    {
        TestKit.Load("GamePlay");
        EngineHost.Step();
        var bullets = GamePlayScene.gamePlayMenu.GetComponentInChildren<BeltBulletPanel>(true);
        var gas = GamePlayScene.gamePlayMenu.GetComponentInChildren<BeltGasPanel>(true);
        // Both belt panels start hidden.
        Assert.False(bullets.gameObject.activeSelf || gas.gameObject.activeSelf);
        bullets.Active();
        bullets.ShowProgress(0.35f);
        // At 0.35, nine bullets are shown, and bullet 3 is one of the hidden ones.
        Assert.Equal(9, bullets.bullets.Count(b => b.gameObject.activeSelf));
        Assert.False(bullets.bullets[3].gameObject.activeSelf);
        bullets.ShowProgress(1f);
        Assert.Equal(10, bullets.bullets.Count(b => b.gameObject.activeSelf));
        gas.Active();
        gas.ShowProgress(0.4f);
        // The gas image's fill equals the progress given.
        Assert.Equal(0.4f, gas.gasImage.fillAmount);
    }
}
