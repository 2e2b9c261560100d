/*
 * Shuffles a list in place, Fisher–Yates style: n walks down from the end, swapping each slot with
 * a random index from 0 to n.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class HA_Extensions
{
    public static void Shuffle<T>(this IList<T> list)
    {
        System.Random rng = new System.Random();
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }
}
