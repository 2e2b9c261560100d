/*
 * Rolls for an item drop at a given position. With probability droppingPosibility it spawns a
 * randomly chosen prefab through the spawner, passes it itemValue and moves it to that position.
 * Prefabs and chance come from the manager's shared settings when those are enabled and not
 * overridden here. After every roll, hit or miss, it raises a global event chosen by the type of
 * the first prefab, so prefab arrays are expected to hold a single kind of item.
 */
using UnityEngine;

/// <summary>
/// Dropping item generator.
/// </summary>
public class DroppingItemGenerator : MonoBehaviour, IOverrideable {
    public GameObject[] itemPrefabs;
    public bool overridenCommonSettings;
    public float droppingPosibility = 0.5f;
    public float itemValue = 1.0f;
    
    public bool OverrideCommonSettings {
        get { return overridenCommonSettings; }
        set { overridenCommonSettings = value; }
    }
    
    void OnEnable() {
        if (DroppingItemManager.Instance != null && DroppingItemManager.Instance.useCommonSettings && !overridenCommonSettings) {
            itemPrefabs = DroppingItemManager.Instance.itemPrefabs;
            droppingPosibility = DroppingItemManager.Instance.droppingPosibility;
        }
    }

    public void Generate(Vector3 pos) {
        float random = Random.Range(0.0f, 1.0f);
        // Reads itemPrefabs[0], so the array must not be empty.
        DebugColor.Log (string.Format("Item: {0}-Random: {1}-Chance:{2}", itemPrefabs[0].GetComponent<DroppingItem>().droppingItem.ToString(), random, droppingPosibility), Color.green);
        // Random.Range(float) includes both ends: 0.3 against chance 0.5 spawns, 0.7 does not, and
        // chance 1 always spawns.
        if (random <= droppingPosibility ) {
            // The int overload excludes the maximum, giving an index from 0 to Length - 1.
            int indexItem = Random.Range(0, itemPrefabs.Length);
            GameObject go = SpawnerManager.Instance.Instantiate(itemPrefabs[indexItem]);
            go.GetComponent<DroppingItem>().SetItemValue(itemValue);
            go.transform.position = pos;
        }

        HandleEventGenerateItems ();
    }

    void HandleEventGenerateItems()
    {
        // Only the first prefab decides the event, whichever index was spawned.
        DroppingItem itemPrefab = itemPrefabs [0].GetComponent<DroppingItem> ();
        if (itemPrefab is HealthDroppingItem)
        {
            GlobalEventsTrigger.TriggerEventOnPlayerReceiveHPDrop ();
        }else if (itemPrefab is AmmoDroppingItem)
        {
            GlobalEventsTrigger.TriggerEventOnPlayerReceiveAmmoDrop ();
        }else if (itemPrefab is GoldDroppingItem)
        {
            GlobalEventsTrigger.TriggerEventOnReceiveGoldDrop ();
        }else if (itemPrefab is RubyDroppingItem)
        {
            GlobalEventsTrigger.TriggerEventOnReceiveRubyDrop ();
        }
    }
}
