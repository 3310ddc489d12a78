/*
 * Deactivates any object tagged "Rope Container" that enters its trigger; RopeSpawner repositions
 * only ropes that are inactive.
 */
using UnityEngine;

namespace Stage5
{
    public class RopeCollector : MonoBehaviour
    {
        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Rope Container") target.gameObject.SetActive(false);
        }
    }
}
