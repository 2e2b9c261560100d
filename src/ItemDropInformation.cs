/*
 * A serializable drop entry holding an item type, a chance value and an amount.
 */
using UnityEngine;

[System.Serializable]
public class ItemDropInformation
{
    public DROPPING_ITEM _type;
    public float _chance;
    public int _amounts;
}
