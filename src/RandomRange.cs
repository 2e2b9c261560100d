/*
 * A serializable pair of float bounds; nothing here orders or checks them.
 */
using System;

[Serializable]
public class RandomRange
{
    public float from;
    public float to;
}
