using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the common drop settings and the waiting bucket: each queued item waits for its kill
/// number (the Nth zombie killed this level) and is dropped where that zombie died, through the
/// DroppingItemGenerator on this object. The DropItemLogic components fill the bucket.
/// </summary>
public class DroppingItemManager : InstanceManager<DroppingItemManager>
{
    [Header("Common Settings")]
    public float lifeTime = 3f;
    public float intervalItemDelayUsing = 0.5f;
    public GameObject[] itemPrefabs;
    public float droppingPosibility = 0.5f;

    private DroppingItemGenerator generator;
    private Dictionary<int, ItemDropInformation> waitingBucket = new Dictionary<int, ItemDropInformation>();
    private int totalZombiesKilled;

    protected override void Awake()
    {
        base.Awake();
        generator = GetComponent<DroppingItemGenerator>();
        EventManager.Instance.AddListener<OnEnemyDead>(OnEnemyDead);
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveListener<OnEnemyDead>(OnEnemyDead);
    }

    /// <summary>
    /// Queues an item for the given kill number. Fails only when that kill already has an item
    /// or has already happened, so callers move on to the next number.
    /// </summary>
    public ReturnResult AddDropItemToWaitingBucket(int zombieOrder, ItemDropInformation information)
    {
        if (zombieOrder <= totalZombiesKilled || waitingBucket.ContainsKey(zombieOrder))
        {
            return ReturnResult.Fail;
        }

        waitingBucket.Add(zombieOrder, information);
        return ReturnResult.Success;
    }

    /// <summary>
    /// Full when every zombie of the level already carries an item.
    /// </summary>
    public bool IsBucketOfDropItemsFull()
    {
        return waitingBucket.Count >= GameLevelController.Instance.GetCurrentLevelWave().TotalZombies;
    }

    private void OnEnemyDead(OnEnemyDead eventParam)
    {
        totalZombiesKilled++;

        ItemDropInformation information;
        if (!waitingBucket.TryGetValue(totalZombiesKilled, out information))
        {
            return;
        }

        waitingBucket.Remove(totalZombiesKilled);
        DropItem(information, eventParam.deadEnemy.transform.position);
    }

    /// <summary>
    /// The generator gets the prefab of the item's kind, its chance and its amount as value.
    /// </summary>
    private void DropItem(ItemDropInformation information, Vector3 position)
    {
        generator.itemPrefabs = new GameObject[] { GetItemPrefab(information._type) };
        generator.droppingPosibility = information._chance;
        generator.itemValue = information._amounts;
        generator.Generate(position);
    }

    private GameObject GetItemPrefab(DROPPING_ITEM type)
    {
        for (int i = 0; i < itemPrefabs.Length; i++)
        {
            if (IsItemOfType(itemPrefabs[i].GetComponent<DroppingItem>(), type))
            {
                return itemPrefabs[i];
            }
        }

        Debug.LogError("No dropping item prefab for " + type);
        return null;
    }

    /// <summary>
    /// Kinds are told by component class, since a prefab's Awake never sets its droppingItem.
    /// </summary>
    private static bool IsItemOfType(DroppingItem item, DROPPING_ITEM type)
    {
        switch (type)
        {
            case DROPPING_ITEM.AMMO:
                return item is AmmoDroppingItem;
            case DROPPING_ITEM.HEALTH:
                return item is HealthDroppingItem;
            case DROPPING_ITEM.GOLD:
                return item is GoldDroppingItem;
            case DROPPING_ITEM.RUBY:
                return item is RubyDroppingItem;
            default:
                return false;
        }
    }
}
