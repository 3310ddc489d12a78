/*
 * Counts background tiles that enter this trigger and hides each one, so BGSpawner can reuse it.
 */
using UnityEngine;

namespace Stage1
{
    public class BGCollector : MonoBehaviour
    {
        public int _numberBGCollected;
		[SerializeField]
		private GameObject[] fires;

        // Use this for initialization
        private void Awake()
        {

        }
            
        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Background")
            {
                target.gameObject.SetActive(false);
                _numberBGCollected++;
                        
                if (SingletonGameStorage.instance != null)
				{
                    // The shared count is what BGSpawner reads to work out distance numbers; it is
                    // skipped when no storage singleton exists.
                    SingletonGameStorage.instance.numberBGCollected++;
                }
            }
        }

    }
}
