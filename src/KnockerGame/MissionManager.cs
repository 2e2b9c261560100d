/*
 * Singleton holding the missions; if none are assigned, Awake gathers the Mission components on
 * this object and its active children.
 */
using UnityEngine;

namespace KnockerGame
{
    public class MissionManager : InstanceManager<MissionManager>
    {
        public Mission[] missions;


        protected override void Awake()
        {
            base.Awake();
            if (missions == null || missions.Length == 0)
            {
                missions = GetComponentsInChildren<Mission>();
            }
        }

    }
}
