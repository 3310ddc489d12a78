/*
 * Lays out the serialized drums in random order, 6 units apart at a fixed height, and recycles
 * them as they are collected. A drum reaching this trigger within 1 unit of the last placed x
 * reshuffles the pool and chains every inactive drum 6 units on from it. The Destiny Box reaching
 * this trigger deactivates drums near and beyond the box.
 */
using System;
using UnityEngine;

namespace Stage5
{
    public class DrumSpawner : MonoBehaviour
    {

        [SerializeField]
        private GameObject[] drums;


        private float lastDrumPositionX;
        private float drum_posY = -3.65f,
                      distanceBetweenDrums = 6f;

        // Use this for initialization
        void Awake()
        {
            CreateDrums();
        }

        // Use this for initialization
        void Start()
        {

            PositionTheFirstDrum();
        }

        void Shuffle(GameObject[] arrayToShuffle)
        {

            for (int i = 0; i < arrayToShuffle.Length; i++)
            {
                GameObject temp = arrayToShuffle[i];
                // Random.Range with ints excludes the upper bound, so each slot swaps with one
                // from itself to the end: a Fisher-Yates shuffle.
                int random = UnityEngine.Random.Range(i, arrayToShuffle.Length);
                arrayToShuffle[i] = arrayToShuffle[random];
                arrayToShuffle[random] = temp;
            }

        }

        void CreateDrums()
        {

            Shuffle(drums);


            // Example: four drums go to x -4.2, 1.8, 7.8 and 13.8, leaving lastDrumPositionX at
            // 13.8.
            float pos = -4.2f;

            for (int i = 0; i < drums.Length; i++)
            {

                Vector3 temp = drums[i].transform.position;
                temp.x = pos;
                temp.y = drum_posY;

                lastDrumPositionX = pos;

                drums[i].transform.position = temp;

                pos += distanceBetweenDrums;

            }


        }//CreateDrums

        void PositionTheFirstDrum()
        {

        }

        void OnTriggerEnter2D(Collider2D target)
        {

            if (target.tag == "Drum")
            {

                int random = 1;


                // Recycles only when the drum entering is within 1 unit of the last drum.
                if ((Mathf.Abs((target.transform.position.x) - lastDrumPositionX)) < random)
                {

                    Shuffle(drums);

                    // Recycled drums take the entering drum's y and z, then step right by 6 each.
                    Vector3 temp = target.transform.position;

                    for (int i = 0; i < drums.Length; i++)
                    {
                        if (!drums[i].activeInHierarchy)
                        {

                            temp.x += distanceBetweenDrums;

                            lastDrumPositionX = temp.x;

                            drums[i].transform.position = temp;

                            drums[i].SetActive(true);
                        }
                    }
                }

            }
            else if (target.tag == "Destiny Box")
            {

                Vector3 temp = target.transform.position;

                for (int i = 0; i < drums.Length; i++)
                {
                    // Drums lying right of a point 3.5 units left of the box are deactivated.
                    if (drums[i].transform.position.x > temp.x - 3.5f)
                    {
                        drums[i].SetActive(false);
                    }
                }
            }

        }//OnTriggerEnter2D


    }
}
