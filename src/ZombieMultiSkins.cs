/*
 * Returns one of zombiePrefabs at random; the int Range call excludes its upper bound.
 */
using System;
using UnityEngine;

public class ZombieMultiSkins : MonoBehaviour
{
    public GameObject[] zombiePrefabs;

    public GameObject GetRandomZombiePrefab()
    {
        var randomIndex = UnityEngine.Random.Range(0, zombiePrefabs.Length);
        return zombiePrefabs[randomIndex];
    }
}
