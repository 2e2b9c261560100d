/*
 * An AK47 variant of Weapon_Common that adds a zombieThoughCount setting.
 */
using UnityEngine;

public class Weapon_AK47 : Weapon_Common
{
    public int zombieThoughCount;
}
