/*
 * Serializable data for one stage: index, default background and its levels.
 */
using System;
using UnityEngine;

[Serializable]
public class StageDesign
{
    public int index;
    public GameObject defaultBackground;
    public LevelDesign[] levelDesigns;
}
