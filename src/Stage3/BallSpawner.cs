/*
 * Feeds balls toward the player. Awake instantiates one first ball at the player's x, 2 units
 * below the spawner. Start launches a coroutine that instantiates a random ball prefab 4 units
 * right of the spawner, waits TimeSpawn seconds, and starts itself again. This repeats until a
 * "Destiny Box" entering the trigger sets ended. A pool-refill path also reuses inactive balls
 * when the last placed ball reaches the trigger.
 */
using System.Collections;
using UnityEngine;

namespace Stage3
{
    public class BallSpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject player;

        [SerializeField]
        [Space(10)]
        private GameObject fistballs;

        [SerializeField]
        [Space(20)]
        private GameObject[] balls;
        private float ball_posY;

        private float distanceBetweenBalls = 4;

        private float lastBalPositionX;
        public float TimeSpawn;

        private bool ended;
        private void Awake()
        {
            CreateFirstBall();
        }
        private void Start()
        {
            StartCoroutine(SpawnAfterSecond(TimeSpawn));
        }

        private void CreateFirstBall()
        {
            GameObject clone = Instantiate(fistballs, new Vector3(player.transform.position.x, transform.position.y - 2, 0), Quaternion.identity);
        }

        /// <summary>
        /// Forward Fisher–Yates shuffle: each index swaps with one in [i, Length-1], possibly
        /// itself.
        /// </summary>
        private void Shuffle(GameObject[] arrayToShuffle)
        {
            for (int i = 0; i < arrayToShuffle.Length; i++)
            {
                GameObject temp = arrayToShuffle[i];
                int randomIndex = Random.Range(i, arrayToShuffle.Length);
                arrayToShuffle[i] = arrayToShuffle[randomIndex];
                arrayToShuffle[randomIndex] = temp;
            }
        }

        private void CreateBalls()
        {
            Shuffle(balls);
            // Balls start at x -7 and sit 4 apart: -7, -3, 1 and so on. lastBalPositionX ends at
            // the final one.
            float posX = -7;
            for (int i = 0; i < balls.Length; i++)
            {
                Vector3 temp = balls[i].transform.position;
                temp.x = posX;
                // Only "Ball"-tagged entries get y set to ball_posY; others keep their y.
                if (balls[i].tag == "Ball")
                {
                    temp.y = ball_posY;
                }

                //luu lai vi tri circle do

                lastBalPositionX = posX;
                balls[i].transform.position = temp;

                posX += distanceBetweenBalls;
            }
        }

        /// <summary>
        /// Picks the leftmost "Ball" object, sets its layer to Default, and moves the player to
        /// that ball's x. The player's y becomes the ball's y plus the ball's collider width. Needs
        /// at least one tagged ball, since index 0 is read afterward.
        /// </summary>
        private void PositionTheFirstBall()
        {
            GameObject[] smallCircles = GameObject.FindGameObjectsWithTag("Ball");

            float smallPosX = 1000;
            float smallPosY = 0;
            float sizeLocalScale = 0;
            int index = 0;
            for (int i = 0; i < smallCircles.Length; i++)
            {
                if (smallPosX > smallCircles[i].transform.position.x)
                {
                    smallPosX = smallCircles[i].transform.position.x;
                    smallPosY = smallCircles[i].transform.position.y;
                    BoxCollider2D boxColider = smallCircles[i].GetComponent<BoxCollider2D>();
                    sizeLocalScale = boxColider.size.x;
                    index = i;
                }
            }
            smallCircles[index].layer = LayerMask.NameToLayer("Default");
            //Vi tri moi cua player
            Vector3 cyborgPos = player.transform.position;
            cyborgPos.x = smallPosX;
            cyborgPos.y = smallPosY + sizeLocalScale;
            player.transform.position = cyborgPos;
        }

        private IEnumerator SpawnAfterSecond(float time)
        {
            if(!ended)
            {
                // The integer Random.Range excludes its max, so indices run 1 to Length-1. Entry 0
                // is never chosen, and the array needs at least two entries.
                int random = Random.Range(1, balls.Length);
                Instantiate(balls[random], new Vector3(transform.position.x + distanceBetweenBalls, 0, 0), Quaternion.identity);
                
                Debug.Log("Random: " + random);

                // The wait uses scaled time, so setting timeScale to 0 also halts spawning.
                yield return new WaitForSeconds(time);
                // Each restart checks ended first, so once it is set the chain stops after the
                // current wait.
                StartCoroutine(SpawnAfterSecond(time));
            }
        }

        private void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Ball")
            {
                int delta = 1;
                // Refills only when the ball entering is within 1 unit of the last placed ball's x.
                if (Mathf.Abs(target.transform.position.x - lastBalPositionX) < delta)
                {
                    Shuffle(balls);
                    Vector3 temp = target.transform.position;
                    for (int i = 0; i < balls.Length; i++)
                    {
                        if (!balls[i].activeInHierarchy)
                        {
                            // With the trigger ball at x 10 and two inactive balls, they go to 14
                            // and 18, and lastBalPositionX becomes 18.
                            temp.x += distanceBetweenBalls;
                            lastBalPositionX = temp.x;
                            balls[i].transform.position = temp;
                            balls[i].SetActive(true);
                        }
                    }
                }

            }
            else if(target.tag == "Destiny Box")
            {
                ended = true;
            }
        }
    }
}
