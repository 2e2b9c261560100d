/*
 * Replaces the base timed use with a coin burst. One end-of-frame after enable, it spawns
 * coinItemNumbers flying coins at its own position. Each coin's completion callback adds an equal
 * share of bonusGold to the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gold dropping item.
/// </summary>
public class GoldDroppingItem : DroppingItem {
    [Header("GoldDroppingItem")]
    public GameObject coinItemPrefab;
    public int bonusGold;
    int goldPerCoin;
    public int coinItemNumbers = 3;
    void Awake()
    {
        droppingItem = DROPPING_ITEM.GOLD;
    }

    public override void Use() { }
    public override void SetItemValue(float value) {
        base.SetItemValue(value);
        // The float value is truncated, so 12.9 gives 12 gold.
        bonusGold = (int)value;
    }

    protected override IEnumerator Execute ()
    {
        yield return new WaitForEndOfFrame ();
        CreateCoinItems (coinItemNumbers);
    }

    void CreateCoinItems (int amount)
    {
        // Integer division drops the remainder: 10 gold over 3 coins gives 3 per coin, 9 in total.
        // coinItemNumbers must be above 0, or the division throws.
        goldPerCoin = bonusGold / amount;
        for (int i = 0; i < amount; i++) {
            CreateCoinItem ();
        }
    }

    void CreateCoinItem ()
    {
        GameObject coinItem = SpawnerManager.Instance.Instantiate (coinItemPrefab);
        coinItem.transform.position = gameObject.transform.position;
        var coinItemFly = coinItem.GetComponent<CoinItemFly> ();
        coinItemFly.Active (OnCoinItemFinishMoveToUI);
    }

    void OnCoinItemFinishMoveToUI ()
    {
        // Add gold
        Finder.Instance.gamePlayerManager.AddGoldAndRuby (goldPerCoin, 0);
    }
}
