/*
 * Base for a mission component whose subclasses report their current MISSION_STATE.
 */
using UnityEngine;

namespace KnockerGame
{
    public abstract class Mission : MonoBehaviour
    {

        public string id;
        public string description;
        public int requiredTime; //Main Mission


        public abstract MISSION_STATE GetState();

    }
}
