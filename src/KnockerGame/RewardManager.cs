/*
 * Singleton that holds the gift prefabs and the picked reward, and persists that reward through
 * PlayerPrefsManager under two fixed keys, one for the id and one for the value. The static
 * accessors work without an instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace KnockerGame
{
    public class RewardManager : InstanceManager<RewardManager>
    {
        public GameObject[] giftPrefabs;
        [HideInInspector]
        public List<Reward> rewardList = new List<Reward>();
        private Reward currentReward;

        public const string rewardIdKey = "REWARD_KEY";
        public const string rewardValuekey = "REWARD_VALUE";

        public Reward CurrentReward
        {
            get
            {
                return currentReward;
            }
            // Assigning a reward saves it at once by calling its Save, which for the shown
            // subclasses also stores their amount through SetRewardValue. A null value throws
            // there.
            set
            {
                currentReward = value;
                SaveReward(value);
            }
        }

        void SaveReward(Reward reward)
        {
            reward.Save();
        }

        internal void Reward(List<Reward> rewards)
        {
            rewardList.AddRange(rewards);
        }

        public static void SetRewardKey(int key)
        {
            PlayerPrefsManager.SetInt(rewardIdKey, key);
        }

        public static void SetRewardValue(int value)
        {
            PlayerPrefsManager.SetInt(rewardValuekey, value);
        }

        public static int GetCurretRewardId()
        {
            return PlayerPrefsManager.GetInt(rewardIdKey, REWARD_ID.NONE);
        }

        public static int GetCurrentRewardValue()
        {
            return PlayerPrefsManager.GetInt(rewardValuekey, 0);
        }
    }
}
