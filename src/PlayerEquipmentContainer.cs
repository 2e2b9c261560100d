using UnityEngine;

/// <summary>
/// What the player takes into the level: the guns (weapon objects under the player, the first
/// one held at start), the barrier prefab and the vision item, if any.
/// </summary>
public class PlayerEquipmentContainer : SingletonBehaviour<PlayerEquipmentContainer>
{
    public GameObject[] activeGuns;
    public GameObject barrierPrefab;
    public BaseItemVisionInformation visionItemInfor;
}
