/*
 * Deactivates brown or blue monkeys entering its trigger, leaving them inactive so MonkeySpawner
 * can reposition and reactivate them.
 */
using UnityEngine;

namespace Stage2
{
    public class MonkeyCollector : MonoBehaviour
    {
        
        private void OnTriggerEnter2D(Collider2D target)
        {
            if(target.tag == "Brown Monkey" || target.tag == "Blue Monkey")
            {
                target.gameObject.SetActive(false);
            }
        }
    }
}
