/*
 * Keeps one ammo widget visible for the current weapon and feeds it values from weapon events.
 * Awake builds a map from weapon type to widget and subscribes to switch, reload and ammo-change
 * events, and OnDestroy unsubscribes them. A switch swaps the active widget and redraws it. Later
 * events and ShowReloadingProgress go to that widget. Rocket and blade send raw ammo counts, M4A1
 * sends only a fraction, and other types send a fraction plus the remaining clip count.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmmunitionBeltBar : MonoBehaviour {
    public AmmoClipBar[] ammoClipBars;

    public Dictionary<WEAPON_TYPE, AmmoUIProgress> clipBarDict = new Dictionary<WEAPON_TYPE, AmmoUIProgress> ();

    /// <summary>
    /// This stays null until the first switch to a mapped weapon. The ammo and reload handlers
    /// dereference it, so a switch event must come before them.
    /// </summary>
    private AmmoUIProgress activeClipBar;

    void Awake () {
        EventManager.Instance.AddListener<Event_WeaponSwitching> (this.OnWeaponSwitching);
        EventManager.Instance.AddListener<Event_WeaponReloaded> (this.OnWeaponReloaded);
        EventManager.Instance.AddListener<Event_WeaponChangedAmmo> (this.OnWeaponChangedAmmo);

        foreach (var ammoClipBar in ammoClipBars) {
            // Dictionary.Add throws on a repeated key, so each weapon type may appear only once in
            // ammoClipBars.
            clipBarDict.Add (ammoClipBar.type, ammoClipBar.clipBar);
        }
    }

    void OnDestroy () {
        EventManager.Instance.RemoveListener<Event_WeaponSwitching> (this.OnWeaponSwitching);
        EventManager.Instance.RemoveListener<Event_WeaponReloaded> (this.OnWeaponReloaded);
        EventManager.Instance.RemoveListener<Event_WeaponChangedAmmo> (this.OnWeaponChangedAmmo);
    }

    private void OnWeaponChangedAmmo (Event_WeaponChangedAmmo eventParam) {
        var weapon = eventParam.weapon;
        this.UpdateProgress (weapon);
    }

    private void OnWeaponReloaded (Event_WeaponReloaded eventParam) {
        var weapon = eventParam.weapon;
        // On reload, rocket and blade show the full clip size as a raw count. This matches
        // UpdateProgress, which also passes raw counts for these types.
        if ( weapon.type == WEAPON_TYPE.ROCKET || weapon.type == WEAPON_TYPE.BLADE ) {
            this.ShowProgress (weapon.ammoInClip);
            return;
        }

        if ( weapon.type == WEAPON_TYPE.M4A1 ) {
            this.ShowProgress (1f);
            return;
        }

        this.ShowProgress (1f, weapon.RestClip);
    }

    private void UpdateProgress (BaseWeapon weapon) {
        float progress = 0;
        if ( weapon.type == WEAPON_TYPE.ROCKET || weapon.type == WEAPON_TYPE.BLADE ) {
            progress = weapon.currentAmmoInClip;
            this.ShowProgress (progress);

            return;
        }

        // The float cast avoids integer division. For example, 7 of 30 gives about 0.233 instead
        // of 0.
        progress = (float)weapon.currentAmmoInClip / weapon.ammoInClip;

        if ( weapon.type == WEAPON_TYPE.M4A1 ) {
            this.ShowProgress (progress);
            return;
        }

        this.ShowProgress (progress, weapon.RestClip);
    }

    /* Handle on weapon switching */
    private void OnWeaponSwitching (Event_WeaponSwitching eventParam) {
        var weapon = eventParam.weapon;
        // A weapon with no mapped widget leaves the current widget shown and unchanged.
        if ( !this.clipBarDict.ContainsKey (weapon.type) ) {
            return;
        }

        if ( this.activeClipBar == null ) {
            this.activeClipBar = this.clipBarDict[weapon.type];
            this.activeClipBar.gameObject.SetActive (true);

            this.UpdateProgress (weapon);

            return;
        }

        this.activeClipBar.gameObject.SetActive (false);
        this.activeClipBar = this.clipBarDict[weapon.type];
        // The new widget is shown only if it is not already active, so switching to the same type
        // just reactivates it.
        if ( !this.activeClipBar.gameObject.activeInHierarchy ) {
            this.activeClipBar.gameObject.SetActive (true);
        }

        this.UpdateProgress (weapon);
    }

    /* Update progress ui */
    private void ShowProgress (float progress, int clip) {
        // A text widget only shows a number, so the clip count is dropped here.
        if ( this.activeClipBar is AmmoTextProgress ) {
            this.ShowProgress (progress);
            return;
        }

        this.activeClipBar.ShowProgress (progress, clip);
    }

    /* Show progress */
    private void ShowProgress (float progress) {
        this.activeClipBar.ShowProgress (progress);
    }

    /* Update progress reload  */
    public void ShowReloadingProgress (BaseWeapon weapon, float progress, int clip) {
        // Rocket and blade show no reload progress at all.
        if ( weapon.type == WEAPON_TYPE.ROCKET || weapon.type == WEAPON_TYPE.BLADE ) {
            return;
        }

        if ( weapon.type == WEAPON_TYPE.M4A1 ) {
            this.ShowProgress (progress);
            return;
        }

        this.ShowProgress (progress, clip);
    }
}
