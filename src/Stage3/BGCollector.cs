/*
 * Deactivates each background tile entering its trigger and counts it twice: in its own public
 * counter and, when the shared SingletonGameStorage exists, in numberBGCollected. BGSpawner and
 * GameStage3Controller read that value to number distance markers.
 */
using UnityEngine;

namespace Stage3
{
    public class BGCollector : MonoBehaviour
    {
        public int _numberBGCollected;

        void Awake()
        {
            
        }

        private void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Background")
            {
                target.gameObject.SetActive(false);
                _numberBGCollected++;
                if(SingletonGameStorage.instance != null)
                {
                    SingletonGameStorage.instance.numberBGCollected++;
                }
            }
        }
    }
}
