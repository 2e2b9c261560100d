/*
 * Serializable data for one level: index, enemy wave, background and obstacle objects.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelDesign
{
    public int index;
    public GameObject enemyWave;
    public GameObject background;
    public GameObject obstacle;
}
