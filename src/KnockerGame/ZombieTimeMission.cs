/*
 * A time-limited mission that fails once playing time passes requiredTime. Before then it reports
 * TRYING, and it reports UNKNOWN when either manager is missing.
 */
using UnityEngine;

namespace KnockerGame
{
    public class ZombieTimeMission : Mission
    {
        public ZombieTimeMission()
        {
        }

        public override MISSION_STATE GetState()
        {
            if (GameManager.Instance == null || ScoreManager.Instance == null)
            {
                return MISSION_STATE.UNKNOWN;
            }

            // The comparison is strict: with requiredTime 60, a PlayingTime of exactly 60 is still
            // TRYING.
            if (GameManager.Instance.PlayingTime > requiredTime)
            {
                return MISSION_STATE.FAILED;
            }

            return MISSION_STATE.TRYING;
        }
    }

}
