/*
 * Feeds fire circles to the stage in two ways. A coroutine started in Start instantiates a random
 * entry of fireCircles Distance units right of the spawner every TimeSpawn seconds, until a
 * Destiny Box reaches the trigger. The trigger also recycles: when a circle arrives near the last
 * placed x, the inactive entries of fireCircles are shuffled and laid out to its right,
 * distanceBetweenCircles apart. CreateFireCircles and PositionTheFirstCircle lay out and reorder
 * circles using the per-tag heights.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stage1
{
    public class FireCircleSpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] fireCircles;

        private float lastCirclePositionX;

        public float TimeSpawn;
        public float Distance;

        private bool ended;
        private GameObject player;

        /// <summary>
        /// Heights for large and small circles; entries with another tag keep their own y.
        /// </summary>
        private float fireCircle_posY = -0.6f;
		private float smallCircle_posY = -0.2f;
        /// <summary>
        /// Horizontal gap between neighbouring circles in every layout below.
        /// </summary>
        private float distanceBetweenCircles = 10f;

        

        // Use this for initialization
        void Awake()
        {

        }

        void Start()
        {
            StartCoroutine(SpawnAfterSecond(TimeSpawn));
        }

        void Shuffle(GameObject[] arrayToShuffle)
        {
            for (int i = 0; i < arrayToShuffle.Length; i++)
            {
                GameObject temp = arrayToShuffle[i];
                // Integer Random.Range excludes the upper bound, so index lies in i..Length-1.
                // Each element swaps with itself or a later one, which shuffles the serialized
                // array in place.
                int index = Random.Range(i, arrayToShuffle.Length);

                arrayToShuffle[i] = arrayToShuffle[index];
                arrayToShuffle[index] = temp;

            }
        }

        void CreateFireCircles()
        {
            Shuffle(fireCircles);
            // Layout starts at x = 7, so three entries land at 7, 17 and 27, and
            // lastCirclePositionX ends at 27.
            float xPosition = 7;

            for (int i = 0; i < fireCircles.Length; i++)
            {
                Vector3 temp = fireCircles[i].transform.position;
                temp.x = xPosition;

                if (fireCircles[i].tag == "Fire Circle")
                {
                    temp.y = fireCircle_posY;
                }
                else if (fireCircles[i].tag == "Small Fire Circle")
                {
                    temp.y = smallCircle_posY;
                }

                lastCirclePositionX = xPosition;
                fireCircles[i].transform.position = temp;
                xPosition += distanceBetweenCircles;
            }
        }

        void PositionTheFirstCircle()
        {
            GameObject[] smallCircles = GameObject.FindGameObjectsWithTag("Small Fire Circle");
            GameObject[] circles = GameObject.FindGameObjectsWithTag("Fire Circle");
            // 1000 acts as "none found"; a Fire Circle at x 1000 or beyond never lowers it.
            float lowestPosX = 1000;

            for (int i = 0; i < circles.Length; i++)
            {
                if (lowestPosX > circles[i].transform.position.x)
                {
                    lowestPosX = circles[i].transform.position.x;
                }
            }

            for (int i = 0; i < smallCircles.Length; i++)
            {
                // A small circle left of the lowest swaps x with circles[0]. It takes circles[0]'s
                // x at small height, circles[0] takes its old x at large height, and that x
                // becomes the new lowest. At least one active Fire Circle must exist for a swap.
                if (smallCircles[i].transform.position.x < lowestPosX)
                {
                    Vector3 tempCircle = smallCircles[i].transform.position;

                    smallCircles[i].transform.position = new Vector3(circles[0].transform.position.x, smallCircle_posY, circles[0].transform.position.z);

                    tempCircle.y = fireCircle_posY;
                    circles[0].transform.position = tempCircle;
                    lowestPosX = tempCircle.x;
                }
            }
        }

        IEnumerator SpawnAfterSecond(float time)
        {
            if (!ended)
            {
                // The exclusive upper bound lets every entry be picked, and each spawn appears at
                // y 0 whatever its tag.
                int random = Random.Range(0, fireCircles.Length);

                Instantiate(fireCircles[random], new Vector3(transform.position.x + Distance, 0f, 0f), Quaternion.identity);
                Debug.Log("Random: " + random);
                yield return new WaitForSeconds(time);

                // Each round starts a new coroutine after the wait; once ended is true, the next
                // round does nothing and the chain stops.
                StartCoroutine(SpawnAfterSecond(time));
            }
        }

        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Fire Circle" || target.tag == "Small Fire Circle")
            {
                // Recycles only when the circle entering is within 1 unit of the last placed circle's x.
                int minSpawnDistance = 1;
                // Example: with the last circle placed at 27, a circle entering at 26.5 is 0.5
                // away and starts recycling; one entering at 17 does not.
                if (Mathf.Abs(target.transform.position.x - lastCirclePositionX) < minSpawnDistance)
                {
                    Shuffle(fireCircles);
                    Vector3 tempPosition = target.transform.position;

                    for (int i = 0; i < fireCircles.Length; i++)
                    {
                        if (fireCircles[i].activeInHierarchy == false)
                        {
                            // Each hidden circle goes one gap further right and keeps the entering
                            // circle's y and z, whatever its own tag; from an entry at 26.5, two
                            // hidden ones land at 36.5 and 46.5.
                            tempPosition.x += distanceBetweenCircles;
                            lastCirclePositionX = tempPosition.x;
                            fireCircles[i].transform.position = tempPosition;
                            fireCircles[i].SetActive(true);
                        }
                    }
                }
            }
            else if (target.tag == "Destiny Box")
            {
                // Timed spawning stops for good here, while recycling by trigger goes on.
                ended = true;
            }
        }
    }
}
