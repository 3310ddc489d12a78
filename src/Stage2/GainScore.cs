/*
 * Raises a static, parameterless event each time a collider tagged "Charlie Jump Monkey" enters
 * this trigger. The event is shared by every GainScore instance, and nothing happens when no one
 * has subscribed.
 */
using System;
using UnityEngine;

namespace Stage2
{
    public class GainScore : MonoBehaviour
    {
        // Define a delegate
        public delegate void OnPlayerJumpOverMonkey();

        // Delegate Event
        public static event OnPlayerJumpOverMonkey OnPlayerJumpOverMonkeyEventHandler;

        private void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Charlie Jump Monkey")
            {
                // Fire the event
                if (OnPlayerJumpOverMonkeyEventHandler != null)
                    OnPlayerJumpOverMonkeyEventHandler();
            }
        }
    }
}
