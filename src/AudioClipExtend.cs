using System;
using UnityEngine;

/// <summary>
/// A clip with its own volume scale, set in the Inspector.
/// </summary>
[Serializable]
public class AudioClipExtend
{
    public AudioClip clip;
    [Range(0f, 1f)]
    public float volumeScale = 1f;
}
