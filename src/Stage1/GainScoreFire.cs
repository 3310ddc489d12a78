/*
 * Raises the static OnPlayerJumpOverFireEventHandler, with no arguments, whenever Charlie Ride
 * Lion passes through this trigger.
 */
using UnityEngine;

namespace Stage1
{
    public class GainScoreFire : MonoBehaviour
    {
        public delegate void OnPlayerJumpOverFire();
        public static event OnPlayerJumpOverFire OnPlayerJumpOverFireEventHandler;

        private void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Charlie Ride Lion")
            {
                if (OnPlayerJumpOverFireEventHandler != null)
                {
                    OnPlayerJumpOverFireEventHandler();
                }
            }
        }
    }
}
