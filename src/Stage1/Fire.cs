/*
 * Raises the static OnPlayerDieEventHandler when Charlie Ride Lion collides with the fire, and
 * hides the fire once it enters a Destroyer trigger.
 */
using UnityEngine;

namespace Stage1
{
    public class Fire : MonoBehaviour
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
