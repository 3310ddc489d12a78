/*
 * Destroys, rather than deactivates, each "Ball" object entering its trigger, so no pool can
 * reactivate it.
 */
using UnityEngine;

namespace Stage3
{
    public class BallCollector : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Ball")
            {
                Destroy(target.gameObject);
            }
        }
    }
}
