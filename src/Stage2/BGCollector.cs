/*
 * Counts the background tiles this trigger passes. Each object tagged Background is deactivated
 * and counted both locally and in SingletonGameStorage.numberBGCollected, which the distance
 * markers and BGSpawner read.
 */
using UnityEngine;

namespace Stage2
{
    public class BGCollector : MonoBehaviour
    {
        public int _numberBGCollected = 0;

        [SerializeField]
        GameObject[] fires;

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
