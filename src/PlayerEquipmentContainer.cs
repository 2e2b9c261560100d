using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the player takes into the level: the guns (those with an upgrader built at their saved
/// level, then the level's other weapon objects under the player; the first one held at start),
/// the barrier prefab and the vision item, if any.
/// </summary>
public class PlayerEquipmentContainer : SingletonBehaviour<PlayerEquipmentContainer>
{
    public BaseWeaponUpgrader<BaseWeaponInfor>[] gunUpgraders;
    public GameObject[] activeGuns;
    public GameObject barrierPrefab;
    public BaseItemVisionInformation visionItemInfor;

    /// <summary>
    /// Builds each upgrader's gun under the player and puts them before the other active guns.
    /// </summary>
    public void BuildGuns(Transform player)
    {
        List<GameObject> guns = new List<GameObject>();
        foreach (BaseWeaponUpgrader<BaseWeaponInfor> upgrader in gunUpgraders)
        {
            GameObject gun = upgrader.BuildWeaponObject();
            gun.transform.SetParent(player, false);
            guns.Add(gun);
        }

        guns.AddRange(activeGuns);
        activeGuns = guns.ToArray();
    }
}
