/*
 * Deactivates each object tagged Spring entering its trigger, leaving it inactive for the spring
 * spawner to reuse.
 */
using UnityEngine;

namespace Stage4
{
    public class SpringCollector : MonoBehaviour
    {

        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Spring")
            {
                target.gameObject.SetActive(false);
            }
        }


    }
}
