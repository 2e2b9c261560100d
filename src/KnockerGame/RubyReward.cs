using UnityEngine;

namespace KnockerGame
{
    public class RubyReward : Reward
    {
        public int Rubys;

        void Start()
        {
            // The id is set in Start, so a Save called before Start stores whatever rewardId held
            // at that point.
            rewardId = REWARD_ID.RUBY;
        }

        /// <summary>
        /// The base call saves the id first. The ruby amount is then stored as the reward value.
        /// </summary>
        public override void Save()
        {
            base.Save();
            RewardManager.SetRewardValue(Rubys);
        }
    }
}
