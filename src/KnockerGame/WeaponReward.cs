/*
 * Picks a random weapon reward each time the object is enabled. Awake maps reward ids to the
 * sprites assigned in the inspector. OnEnable then draws one entry, stores its id in rewardId and
 * shows its sprite on the child Image.
 */
namespace KnockerGame
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class WeaponReward : Reward
    {
        public Sprite ak47;
        public Sprite minigun;
        public Sprite shotgun;
        public Sprite bladegun;
        public Sprite flamegun;
        public Sprite chainsaw;
        public Sprite rocket;
        private Dictionary<int, Sprite> rewardObjectDict = new Dictionary<int, Sprite>();


        /// <summary>
        /// Unity runs Awake before the first OnEnable, so the dictionary is filled before any draw.
        /// Unassigned sprites are left out, so they can never be chosen.
        /// </summary>
        private void Awake()
        {
            if (ak47 != null)
            {
                rewardObjectDict.Add(REWARD_ID.AK47, ak47);
            }
            if (minigun != null)
            {
                rewardObjectDict.Add(REWARD_ID.MINIGUN, minigun);
            }
            if (shotgun != null)
            {
                rewardObjectDict.Add(REWARD_ID.SHOTGUN, shotgun);
            }
            if (bladegun != null)
            {
                rewardObjectDict.Add(REWARD_ID.BLADEGUN, bladegun);
            }
            if (flamegun != null)
            {
                rewardObjectDict.Add(REWARD_ID.FLAMEGUN, flamegun);
            }
            if (chainsaw != null)
            {
                rewardObjectDict.Add(REWARD_ID.CHAINSAW, chainsaw);
            }
            if (rocket != null)
            {
                rewardObjectDict.Add(REWARD_ID.ROCKET, rocket);
            }
        }

        private void OnEnable()
        {
            // The integer Random.Range excludes its upper bound. With only ak47 and rocket
            // assigned, Count is 2 and rand is 0 or 1. At least one sprite must be assigned.
            int rand = Random.Range(0, rewardObjectDict.Count);

            int key = rewardObjectDict.Keys.ElementAt(rand);

            rewardId = key;

            if (rewardObjectDict[key] != null)
            {
                GetComponentInChildren<Image>().sprite = rewardObjectDict[key];
            }
        }
    }
}
