/*
 * A Reward whose Save, after the base Save, stores Golds as the reward value.
 */
using UnityEngine;

namespace KnockerGame
{
    public class MoneyReward : Reward
    {
        public int Golds;
        public int Rubys;

        public override void Save()
        {
            base.Save();
            RewardManager.SetRewardValue(Golds);
        }
    }
}
