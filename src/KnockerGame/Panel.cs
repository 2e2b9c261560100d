/*
 * Base for UI panels that raises OnBecameVisible when enabled and OnBecameInvisible when disabled.
 * Subclasses that override these methods must call base to keep the events.
 */
using System;
using UnityEngine;

namespace KnockerGame
{
    public class Panel : MonoBehaviour
    {
        public System.Action OnBecameVisible;
        public System.Action OnBecameInvisible;

        protected virtual void OnEnable()
        {
            if (OnBecameVisible != null)
            {
                OnBecameVisible();
            }
        }

        protected virtual void OnDisable()
        {
            if (OnBecameInvisible != null)
            {
                OnBecameInvisible();
            }
        }
    }
}
