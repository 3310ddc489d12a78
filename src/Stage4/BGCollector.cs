/*
 * Retires background tiles that reach this trigger. Each Background-tagged object is deactivated
 * and counted here, and also in the shared game storage's collected total when that storage
 * exists.
 */
using UnityEngine;

namespace Stage4
{
    public class BGCollector : MonoBehaviour
    {
        public int _numberBGCollected;

        // Use this for initialization
        void Awake()
        {

        }

        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Background") {
                target.gameObject.SetActive(false);
                _numberBGCollected++;

                if (SingletonGameStorage.instance != null) {
                    SingletonGameStorage.instance.numberBGCollected++;

                }
            }
        }

    }

}
