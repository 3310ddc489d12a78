/*
 * Raises its own static OnPlayerDieEventHandler on collision with Charlie Ride Lion and hides
 * itself when it enters a Destroyer trigger. Unlike FireCircle it has no movement of its own;
 * FireCircleSpawner sets its position.
 */
using UnityEngine;

namespace Stage1
{
    public class SmallFireCircle : MonoBehaviour
    {
        public delegate void OnPlayerDie();
        public static event OnPlayerDie OnPlayerDieEventHandler;

        private void OnCollisionEnter2D(Collision2D target)
        {
            if (target.transform.tag == "Charlie Ride Lion")
            {
                if (OnPlayerDieEventHandler != null)
                {
                    OnPlayerDieEventHandler();
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Destroyer")
            {
                gameObject.SetActive(false);
            }
        }

    }
}
