/*
 * Lays out the pooled Stage 5 ropes, hangs the player on the leftmost one and keeps moving
 * inactive ropes ahead. Awake shuffles the pool, spaces it from x = -7 in steps of 6 at y = 3.05,
 * then finds the leftmost active Rope Container and attaches the player to its child.
 * lastRopePositionX holds the farthest placed rope. When a container within 1 unit of it enters
 * the trigger, every inactive rope moves further ahead. When the Destiny Box arrives, ropes from
 * half a unit left of it onward are switched off.
 */
using UnityEngine;

namespace Stage5
{
    public class RopeSpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject player;
        [SerializeField]
        private GameObject[] ropes;

        private float lastRopePositionX;
        private float rope_posY = 3.05f;
        private float distanceBetweenRopes = 6;

        void Awake()
        {
            // CreateRopes runs first so the search in PositionTheFirstRope sees the laid-out
            // positions.
            CreateRopes();
            PositionTheFirstRope();
        }

        void Start()
        {

        }

        /// <summary>
        /// Fisher–Yates shuffle: the int Random.Range excludes its upper bound, so randomIndex runs
        /// from i to Length - 1; an empty array is left as is.
        /// </summary>
        private void Shuffle(GameObject[] arrayToShuffle)
        {
            for (var i = 0; i < arrayToShuffle.Length; i++)
            {
                GameObject temp = arrayToShuffle[i];
                int randomIndex = Random.Range(i, arrayToShuffle.Length);
                arrayToShuffle[i] = arrayToShuffle[randomIndex];
                arrayToShuffle[randomIndex] = temp;
            }
        }

        void CreateRopes()
        {
            Shuffle(ropes);

            // Example with 5 ropes: x = -7, -1, 5, 11, 17, leaving lastRopePositionX at 17.
            float rope_posX = -7;
            for (int i = 0; i < ropes.Length; i++)
            {
                Vector3 tempTransform = ropes[i].transform.position;
                tempTransform.x = rope_posX;
                tempTransform.y = rope_posY;
                lastRopePositionX = rope_posX;

                ropes[i].transform.position = tempTransform;

                rope_posX += distanceBetweenRopes;
            }
        }

        void PositionTheFirstRope()
        {
            GameObject[] allRopes1 = GameObject.FindGameObjectsWithTag("Rope Container");
            // Starting at 1000 means a container at x ≥ 1000 is never picked.
            float tempMinX = 1000;
            int indexMinX = 0;
            for (int i = 0; i < allRopes1.Length; i++) {
                if (tempMinX > allRopes1[i].transform.position.x) {
                    tempMinX = allRopes1[i].transform.position.x;
                    indexMinX = i;
                }
            }

            GameObject firstColumn = allRopes1[indexMinX];
            Vector3 posFistColumn = firstColumn.transform.position;
            // The player is placed 3 units below the leftmost container.
            posFistColumn.y -= 3;
            player.transform.position = posFistColumn;

            // The player must already have a DistanceJoint2D; with several children, the last
            // child wins.
            foreach (Transform child in allRopes1[indexMinX].transform)
            {
                GameObject childObject = child.gameObject;
                DistanceJoint2D distanceJoint = player.GetComponent<DistanceJoint2D>();
                distanceJoint.connectedBody = childObject.GetComponent<Rigidbody2D>();

                CharlieHoldRope playerScript = player.GetComponent<CharlieHoldRope>();
                playerScript.lastHoldRope = childObject;
                // holdRope keeps Rope from re-attaching at once, and lastHoldRope lets the next
                // rope grab score.
                playerScript.holdRope = true; 
            }  
        }


        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Rope Container")
            {
                float range = 1;
                // Only spawns once the container entering is within 1 unit of the last placed rope.
                if (Mathf.Abs(target.transform.position.x - lastRopePositionX) < range)
                {
                    // Reshuffling varies which pooled ropes come next.
                    Shuffle(ropes);

                    Vector3 pos = target.transform.position;
                    // Example: a container at 17 with two inactive ropes places them at 23 and 29,
                    // and lastRopePositionX becomes 29; with none inactive, nothing moves.
                    for (int i = 0; i < ropes.Length; i++)
                    {
                        if (!ropes[i].activeInHierarchy)
                        {
                            pos.x += distanceBetweenRopes;
                            lastRopePositionX = pos.x;
                            ropes[i].transform.position = pos;
                            ropes[i].SetActive(true);
                        }
                    }
                }
            }
            else if(target.tag == "Destiny Box")
            {
                Vector3 posDestiny = target.transform.position;
                for (int i = 0; i < ropes.Length; i++)
                {
                    // Ropes with x above the box's x minus 0.5 are deactivated, so none remain
                    // past the goal.
                    if (ropes[i].transform.position.x > posDestiny.x - 0.5f)
                    {
                        ropes[i].SetActive(false);
                    }
                }

            }
        }

    }
}
