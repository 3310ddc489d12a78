/*
 * Hides itself when it enters a "Destroyer" trigger. It raises a static player-death event when a
 * body tagged "Charlie Jump Monkey" collides with it. Because the event is static and carries no
 * arguments, subscribers cannot tell which Monkey fired it.
 */
using UnityEngine;

namespace Stage2
{
    public class Monkey : MonoBehaviour
    {   
        // Define a delegate
        public delegate void OnPlayerDie();

        // Delegate Event
        public static event OnPlayerDie OnPlayerDieEventHandler;

        private void OnTriggerEnter2D(Collider2D target)
        {
            if(target.tag == "Destroyer")
            {
                this.gameObject.SetActive(false);
            }
        }

        private void OnCollisionEnter2D(Collision2D target)
        {
            if (target.transform.tag == "Charlie Jump Monkey")
            {
                // Fire the event
                if (OnPlayerDieEventHandler != null)
                {
                    OnPlayerDieEventHandler();
                }
            }
        }
    }
}
