/*
 * Recycles background tiles as the scene scrolls. When the tile at the stored rightmost x reaches
 * this trigger, each inactive tile is placed edge to edge beyond it and reactivated. Start needs
 * at least one Background-tagged object and the shared game storage. Reused tiles get distance
 * signs from the collected count, and in Classic mode the destination column moves to the tile
 * reading zero.
 */
using UnityEngine;

namespace Stage5
{
    public class BGSpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject destinyStandColumn;

        private GameObject[] backgrounds;
        private float lastX;

        private Mode gameMode;

        /// <summary>
        /// A reused tile's sign reads totalDistance minus numberByPassDistance minus the collected
        /// count, plus the tiles still to place in the same pass.
        /// </summary>
        private int totalDistance = 10;
        private int numberByPassDistance = 2;


        void Start()
        {

            GetBackgroundsAndSetLastX();

            gameMode = SingletonGameStorage.instance.currentMode;
        }

        void GetBackgroundsAndSetLastX()
        {
            backgrounds = GameObject.FindGameObjectsWithTag("Background");
            // lastX becomes the largest x among the cached tiles, which is the tile whose arrival
            // starts a recycling pass.
            lastX = backgrounds[0].transform.position.x;

            for (int i = 0; i < backgrounds.Length; i++)
            {
                if (lastX < backgrounds[i].transform.position.x)
                {
                    lastX = backgrounds[i].transform.position.x;
                }
            }
        }

        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Background")
            {


                if (target.transform.position.x == lastX)
                {


                    Vector3 pos = target.transform.position;
                    // The cast requires a BoxCollider2D on each tile, and its width is the
                    // spacing.
                    float width = ((BoxCollider2D)target).size.x;
                    // Tiles reused in one pass count down in a row, one step per tile still to be placed.
                    int remaining = System.Array.FindAll(backgrounds, background => !background.activeInHierarchy).Length;


                    for (int i = 0; i < backgrounds.Length; i++)
                    {
                        if (!backgrounds[i].activeInHierarchy)
                        {
                            pos.x += width;
                            // Updating lastX on every placement leaves it at the newest tile,
                            // which triggers the next pass.
                            lastX = pos.x;

                            backgrounds[i].transform.position = pos;
                            backgrounds[i].SetActive(true);


                            //get and set distance
                            GameObject distance = backgrounds[i].GetComponent<BGScaler>().distance;
                            SpriteRenderer sr = distance.GetComponent<SpriteRenderer>();
                            int numberBGCollected = SingletonGameStorage.instance.numberBGCollected;
                            remaining--;

        
                            // Example: 5 tiles collected and 2 inactive give 10 - 2 - 5 + 1 = 4,
                            // then 3.
                            float realDistance = totalDistance - numberByPassDistance - numberBGCollected + remaining;



                            // Only Classic mode shows the countdown sign.
                            if (gameMode == Mode.Classic)
                            {
                                // A realDistance of 4 gives the path Distance/distance40.
                                string distanceSprite = "distance" + realDistance + "0";
                                sr.sprite = Resources.Load<Sprite>("Distance/" + distanceSprite);
                            }
                            else
                            {
                                distance.SetActive(false);
                            }



                            if (realDistance == 0 && gameMode == Mode.Classic)
                            {

                                Vector3 destinyStandColumnPosition = distance.transform.position;
                                // The column takes the sign's x and z, with a fixed height of -2.
                                destinyStandColumnPosition.y = -2f;

                                destinyStandColumn.transform.position = destinyStandColumnPosition;
                            }
                        }
                    }
                }
            }
        }
    }
}
