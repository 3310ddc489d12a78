/*
 * Deactivates each Drum-tagged object entering its trigger so the drum spawner can reuse it.
 */
using UnityEngine;

namespace Stage5
{
    public class DrumCollector : MonoBehaviour
    {

        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Drum")
            {
                target.gameObject.SetActive(false);
            }
        }

    }
}
