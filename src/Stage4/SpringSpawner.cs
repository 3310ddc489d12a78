/*
 * Lays out the serialized springs in random order, 13 units apart, and recycles them as they are
 * collected. A spring reaching this trigger near the last placed x reshuffles the pool and sends
 * every inactive spring 13 units further on. The Destiny Box reaching this trigger deactivates the
 * springs near and past the box.
 */
using System;
using UnityEngine;

namespace Stage4
{
    public class SpringSpawner : MonoBehaviour
    {


        [SerializeField]
        private GameObject[] springs;


        private float lastSpringPositionX;


        private GameObject player;
        private float spring_posY = -1.74f;
        private float distanceBetweenSprings = 13f;

        // Use this for initialization
        void Awake()
        {
            CreateSprings();
        }

        // Use this for initialization
        void Start()
        {

        }

        void Shuffle(GameObject[] arrayToShuffle)
        {

            for (int i = 0; i < arrayToShuffle.Length; i++)
            {
                GameObject temp = arrayToShuffle[i];
                // Random.Range with ints excludes the upper bound, so each slot swaps with one
                // from itself to the end: a Fisher-Yates shuffle, where every order is equally
                // likely.
                int random = UnityEngine.Random.Range(i, arrayToShuffle.Length);
                arrayToShuffle[i] = arrayToShuffle[random];
                arrayToShuffle[random] = temp;
            }

        }

        void CreateSprings()
        {

            Shuffle(springs);


            // Example: four springs land at x 0, 13, 26 and 39, and lastSpringPositionX ends at
            // 39.
            float pos = 0f;

            for (int i = 0; i < springs.Length; i++)
            {

                Vector3 temp = springs[i].transform.position;
                temp.x = pos;
                // Only objects tagged Spring take this height; other entries in the array keep
                // their own y.
                if (springs[i].tag == "Spring")
                {
                    temp.y = spring_posY;

                }

                lastSpringPositionX = pos;

                springs[i].transform.position = temp;

                pos += distanceBetweenSprings;

            }


        }

        void OnTriggerEnter2D(Collider2D target)
        {

            if (target.tag == "Spring")
            {

                int random = 1;

                // Recycles only when the spring entering is within 1 unit of the last placed
                // spring, so one batch is added per pass.
                if ((Mathf.Abs((target.transform.position.x) - lastSpringPositionX)) < random)
                {

                    Shuffle(springs);

                    // The chain starts from the entering spring's position, so recycled springs
                    // also take its height.
                    Vector3 temp = target.transform.position;

                    for (int i = 0; i < springs.Length; i++)
                    {
                        if (!springs[i].activeInHierarchy)
                        {

                            temp.x += distanceBetweenSprings;

                            lastSpringPositionX = temp.x;

                            springs[i].transform.position = temp;

                            springs[i].SetActive(true);
                        }
                    }



                }

            }
            else if (target.tag == "Destiny Box")
            {

                Vector3 temp = target.transform.position;

                for (int i = 0; i < springs.Length; i++)
                {
                    // Deactivates every spring lying right of a point 8.5 units left of the box,
                    // clearing the area around the goal.
                    if (springs[i].transform.position.x > temp.x - 8.5f)
                    {
                        springs[i].SetActive(false);
                    }
                }
            }

        }//OnTriggerEnter2D


    }
}
