/*
 * Serializable pairing of a zombie prefab with a count.
 */
using UnityEngine;

[System.Serializable]
public class ZombieCreatingNumber
{
    public GameObject zombiePrefab;
    public int zombieNumber;
}
