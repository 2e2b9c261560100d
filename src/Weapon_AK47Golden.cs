/*
 * A golden AK47 variant of Weapon_Common that adds no members of its own.
 */
using UnityEngine;

public class Weapon_AK47Golden : Weapon_Common
{

}
