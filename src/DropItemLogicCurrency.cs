/*
 * Places each currency item into the drop bucket at a random zombie count within the current wave
 * when the logic starts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

[System.Serializable]
[DataContract]
public class DropItemLogicCurrency : DropItemLogicBase {
    [DataMember]
    public List<ItemDropInformation> _informations;

    public override void Init()
    {
        base.Init();
        AddToWaitingDropBucket();
    }

    void AddToWaitingDropBucket() {
        int randomSpawnAfter = 0;
        // One budget of 200 placement attempts is shared by all items; when it runs out, the
        // remaining items are not placed.
        int exceptionLimitation = 200;

        for (int i = 0; i < _informations.Count; i++) {
            if (DroppingItemManager.Instance.IsBucketOfDropItemsFull()) {
                return;
            }

            // Requires at least two zombies per item; for example, three items need a wave of six
            // or more.
            if (_totalZombies < _informations.Count * 2)
            {
                TalvoNia.LogError("Total zombie is less than currency drop items!");
                return;
            }

            ReturnResult dropResult = ReturnResult.Fail;
            while (dropResult == ReturnResult.Fail) {
                if (exceptionLimitation <= 0) {
                    Debug.LogError("Drop Item Currency Infinity Loop found!");
                    return;
                }
                exceptionLimitation--;

                // Random.Range with ints excludes the upper bound, so positions run from 1 to
                // _totalZombies - 1.
                randomSpawnAfter = Random.Range(1, _totalZombies);
                dropResult = DroppingItemManager.Instance.AddDropItemToWaitingBucket(randomSpawnAfter, _informations[i]);
            }
        }
    }

    protected override void DebugAllItems()
    {
        for (int i = 0; i < _informations.Count; i++)
        {
            TalvoNia.LogFormat("=========DropItemLogicCurrency========Item: {0} - Chance: {1} - Amount: {2}",
                _informations[i]._type.ToString(),
                _informations[i]._chance,
                _informations[i]._amounts
                );
        }
    }
}
