/*
 * Destroys any object tagged Fire Circle, Small Fire Circle or Fire2 that enters its trigger,
 * instead of only hiding it.
 */
using UnityEngine;

namespace Stage1
{
    public class FireCircleCollector : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Fire Circle" || target.tag == "Small Fire Circle" || target.tag == "Fire2")
            {
                Destroy(target.gameObject);
            }
        }
    }
}
