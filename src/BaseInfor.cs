/*
 * Defines the gold and ruby price pair and the base record that upgrade records extend. That
 * record holds a title, the upgrade cost, the unlock cost, the level, the lock state and the level
 * cap.
 */
using System;
using UnityEngine;

[Serializable]
public class OpCoin
{
    [SerializeField]
    public int gold;
    [SerializeField]
    public int ruby;

    public OpCoin()
    {
        
    }

    public OpCoin(int gold, int ruby)
    {
        this.gold = gold;
        this.ruby = ruby;
    }
}


[Serializable]
public class BaseInfor : IEquipmentInfor
{
    public string title;
    private OpCoin cost = new OpCoin();

    public OpCoin Cost
    {
        get { return cost; }
        set { cost = value; }
    }

    public OpCoin costToUnlock = new OpCoin();
    public int level;
    public bool isUnlock;
    public int maxLevel;
}
