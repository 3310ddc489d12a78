/*
 * Counts and deactivates each Background-tagged tile entering this trigger. It also adds to the
 * shared game storage's collected total when that storage exists.
 */
using UnityEngine;

namespace Stage5
{
    public class BGCollector : MonoBehaviour
    {

        public int _numberBGCollected;



        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Background")
            {
                target.gameObject.SetActive(false);
                _numberBGCollected++;

                if (SingletonGameStorage.instance != null)
                {
                    SingletonGameStorage.instance.numberBGCollected++;

                }
            }
        }

    }

}
