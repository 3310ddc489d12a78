/*
 * Lays out a pool of monkey objects along x and recycles them. Awake shuffles the pool and places
 * each monkey one random-width gap further right, starting at x 7, and remembers the last x used.
 * When a brown monkey entering this trigger is near that last x, every inactive pool member is
 * moved beyond it and reactivated. The blue monkey is then placed 2 units further on if it is
 * inactive. Refills depend on other objects having deactivated monkeys first.
 */
using UnityEngine;

namespace Stage2
{
    public class MonkeySpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] monkeys;
        private float brownMonkey_posY = 0.41f;

        [SerializeField]
        private GameObject blueMonkey;
        private float smallCircle_posY;

        public float distanceBetweenMonkeys = 6f;
        public float RandomdistanceBetweenMonkeys = 3f;

        private float lastCirclePositionX;
        public float delta = 2f;

        private GameObject player;

        private void Awake()
        {
            CreateMonkeys();
        }
        private void Start()
        {
            PositionTheFirstMonkey();
        }
        /// <summary>
        /// This is a forward Fisher–Yates shuffle. The integer Random.Range excludes its max, so
        /// the swap index lies in [i, Length-1], and an element may swap with itself. An empty
        /// array is left as is.
        /// </summary>
        private void Shuffle(GameObject [] arrayToShuffle)
        {
            for (int i = 0; i < arrayToShuffle.Length; i++)
            {
                GameObject temp = arrayToShuffle[i];
                int randomIndex = Random.Range(i, arrayToShuffle.Length);
                arrayToShuffle[i] = arrayToShuffle[randomIndex];
                arrayToShuffle[randomIndex] = temp;
            }
        }
        private void CreateMonkeys()
        {
            // Shuffling first gives a random order along x at startup.
            Shuffle(monkeys);
            float posX = 7f;
            for (int i = 0; i < monkeys.Length; i++)
            {
                Vector3 temp = monkeys[i].transform.position;
                temp.x = posX;
                // Only brown monkeys have their y reset to 0.41; others keep their scene y.
                if (monkeys[i].tag == "Brown Monkey")
                {
                    temp.y = brownMonkey_posY;
                }

                //luu lai vi tri circle do

                lastCirclePositionX = posX;
                monkeys[i].transform.position = temp;

                // Gaps are 6 plus a float in [0, 3], so after the first at x 7 the second lands
                // between 13 and 16. lastCirclePositionX ends holding the last monkey's x.
                posX += distanceBetweenMonkeys + Random.Range(0, RandomdistanceBetweenMonkeys);
            }
        }

        /// <summary>
        /// Finds the smallest x among brown monkeys, starting from 1000 so any lower position
        /// replaces it; with no brown monkeys it stays 1000.
        /// </summary>
        private void PositionTheFirstMonkey()
        {
             GameObject[] bigCircles = GameObject.FindGameObjectsWithTag("Brown Monkey");

            float smallPosX = 1000;

            for (int i = 0; i < bigCircles.Length; i++)
            {
                if (smallPosX > bigCircles[i].transform.position.x)
                {
                    smallPosX = bigCircles[i].transform.position.x;
                }
            }
        }


        /// <summary>
        /// Respawning happens only when a brown monkey within delta of the last placed monkey
        /// touches this trigger. This keeps refills from running on every contact.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Brown Monkey")
            {
                Debug.Log("Delta: " + Mathf.Abs(target.transform.position.x - lastCirclePositionX));
                //vi tri cua object va vi tri cua circle
                if (Mathf.Abs(target.transform.position.x - lastCirclePositionX) < delta)
                {
                    // Reshuffles so reused monkeys return in a new order.
                    Shuffle(monkeys);
                    // Every reused monkey takes the triggering monkey's y and z; only x advances.
                    Vector3 temp = target.transform.position;
                    for(int i = 0; i < monkeys.Length; i++)
                    {
                        if(!monkeys[i].activeInHierarchy)
                        {
                            Debug.Log("Monkey: " + i);
                            // With the trigger at x 20 and two inactive monkeys, they land near
                            // 26–29 and then 6–9 beyond that. lastCirclePositionX tracks the
                            // farthest, so the next refill waits for it.
                            temp.x += distanceBetweenMonkeys + Random.Range(0, RandomdistanceBetweenMonkeys);
                            lastCirclePositionX = temp.x;
                            monkeys[i].transform.position = temp;
                            monkeys[i].SetActive(true);
                        }
                    }
                    //Vi tri y cua small circle gan bang bien
                    if (!blueMonkey.activeInHierarchy)
                    {
                        //tinh toan vi tri cho object
                        Debug.Log("Blue");
                        // The blue monkey goes 2 units past the last reused monkey, or past the
                        // trigger monkey if none were inactive, at y smallCircle_posY.
                        temp.x += 2f;
                        temp.y = smallCircle_posY;
                        blueMonkey.transform.position = temp;
                        blueMonkey.SetActive(true);
                    }
                }
            }
        }
    }
}
