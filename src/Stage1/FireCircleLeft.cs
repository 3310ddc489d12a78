/*
 * Raises the static OnPlayerJumpOverFireCircleLeftEventHandler each time Charlie Ride Lion enters
 * this trigger, so every entry raises it again.
 */
using UnityEngine;

namespace Stage1
{
    public class FireCircleLeft : MonoBehaviour
    {
        public delegate void OnPlayerJumpOverFireCircleLeft();
        public static event OnPlayerJumpOverFireCircleLeft OnPlayerJumpOverFireCircleLeftEventHandler;

        private void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Charlie Ride Lion")
            {
                if (OnPlayerJumpOverFireCircleLeftEventHandler != null)
                {
                    OnPlayerJumpOverFireCircleLeftEventHandler();
                }
            }
        }
    }
}
