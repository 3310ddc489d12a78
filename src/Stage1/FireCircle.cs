/*
 * Moves a fire circle left at speed units per second, raises its own static
 * OnPlayerDieEventHandler on collision with Charlie Ride Lion, and hides itself on reaching a
 * Destroyer trigger.
 */
using UnityEngine;

namespace Stage1
{
    public class FireCircle : MonoBehaviour
    {
        public float speed;

        public delegate void OnPlayerDie();
        /// <summary>
        /// This static event is separate from the ones on Fire and SmallFireCircle, so a listener
        /// must subscribe to each class.
        /// </summary>
        public static event OnPlayerDie OnPlayerDieEventHandler;

        void Update()
        {
            transform.position = MoveWithTime();
        }

        Vector3 MoveWithTime()
        {
            Vector3 tempPos = transform.position;
            // At speed 2 and 60 frames per second the circle moves about 0.033 units per frame.
            tempPos.x = tempPos.x - (speed) * Time.deltaTime;
            return tempPos;
        }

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
