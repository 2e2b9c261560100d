/*
 * A MonoBehaviour that keeps the level and unlock state of one upgradeable item and turns a level
 * into a stat record. On Start, InitKeys supplies the storage keys before Load reads the saved
 * level and unlock flag, so subclasses must set both keys there. Upgrade advances the level only
 * while the item is unlocked and within maxLevel, saves the level and raises the success event
 * with a fresh record.
 */
using UnityEngine;

public abstract class BaseUpgrader<T> : MonoBehaviour, IUnlockable where T : BaseInfor
{
    public string title;
    public bool isUnlock;
    protected string levelKey;
    protected string unlocKey;

    [HideInInspector] public int currentLevel;

    protected abstract void InitKeys();
    public abstract T GetInfor(int level);

    [Header("Cost")] public OpCoin baseCost = new OpCoin();
    public float multiplierCostForGold = 1f;
    public float multiplierCostForRuby = 1f;

    [Header("Unlock")]
    public OpCoin costToUnlock = new OpCoin();

    [Header("Level")] 
    public int maxLevel = 6;

    protected virtual T GetUpgradeInfor(T t, int level)
    {
        if (level < 0) return null;
        
        t.isUnlock = isUnlock;
        t.maxLevel = maxLevel;
        // The record gets the same OpCoin object as the upgrader, not a copy, so a change to one
        // is seen by the other.
        t.costToUnlock = costToUnlock;
        t.level = level;
        t.title = title;
        t.maxLevel = maxLevel;

        return t;
    }

    public virtual T GetCurrentInfor()
    {
        return GetInfor(currentLevel);
    }

    protected virtual void Start()
    {
        InitKeys();
        Load();
    }
    
    public virtual void Save()
    {
        PlayerPrefsManager.SetInt(levelKey, currentLevel);
    }

    public virtual void Load()
    {
        // With no saved values, the item starts at level 0 and locked.
        currentLevel = PlayerPrefsManager.GetInt(levelKey, 0);
        isUnlock = PlayerPrefsManager.GetInt(unlocKey, 0) == 1;
    }

    public virtual void SaveUnlockState()
    {
        PlayerPrefsManager.SetInt(unlocKey, isUnlock ? 1 : 0);
    }

    public virtual void Upgrade()
    {
        if (!isUnlock)
        {
            Debug.LogWarning("this weapon is locking");
            return;
        }
        
        // A level past maxLevel is clamped back and not saved, and no success event is raised.
        currentLevel++;
        if (currentLevel <= maxLevel)
        {
            Save();
        }
        else
        {
            currentLevel = maxLevel;
            Debug.LogWarning("can't upgrade more");
            return;
        }    
        
        GlobalEventsTrigger.TriggerEventOnUpgradeSuccess(currentLevel, GetCurrentInfor());
    }

    public virtual bool CanUpgrade()
    {
        return currentLevel < maxLevel;
    }

    public virtual void Unlock()
    {
        isUnlock = true;
        SaveUnlockState();
    }

    public float GetUpgradeValueByRate(float baseValue, float rate, int level)
    {
        // The value compounds once per level, so base 100 at rate 0.1 and level 3 goes through 110
        // and 121 to 133.1, and a level of 0 or less returns the base.
        float value = baseValue;
        for (int i = 1; i <= level; i++)
        {
            value = (1 + rate) * value;
        }

        return value;
    }
}
