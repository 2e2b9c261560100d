/*
 * Serializable data naming a wave, a sub-wave and a zombie spawn count.
 */
using System;
using UnityEngine;

[Serializable]
public class ExactWaveInformation {
    public int wave;
    public int subWave;
    public int afterHowManyZombieSpawned;
}
