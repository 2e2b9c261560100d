/*
 * Serializable record of bonus attribute effects, together with the sprites and animation clip
 * that show the item in the shop, on the equip screens and in game.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseBonusAttributeInfor : BaseInfor
{
    public float decreasingReloadingPercent;
    public float bonusHealth;
    public float bonusShield;
    public BONUS_ATTRIBUTE_TYPE type;
    public POWER_UP_UNIQUE uniqueType;

    public DisplaySprites displaySprites;
}

[Serializable]
public class DisplaySprites {
    [SerializeField] 
    public Sprite shopSprite;
    [SerializeField]
    public Sprite equipSprite;
    [SerializeField]
    public Sprite equipSpriteLocked;
    [SerializeField]
    public Sprite inGameSprite;
    [SerializeField]
    public Sprite inGameSpriteInactive;
    [SerializeField]
    public AnimationClip clip;        
    public int level;
}
