/*
 * Recycles background tiles as the scene scrolls. When the tile at the stored rightmost x reaches
 * this trigger, each inactive tile is moved edge to edge past it and reactivated. Start caches
 * every Background-tagged object and the largest x among them. It also reads the mode from the
 * shared game storage, which must exist by then. Each reused tile's distance sign comes from the
 * collector's count, and in Classic mode the destination column moves to the tile reading zero.
 */
using UnityEngine;


namespace Stage4
{
    public class BGSpawner : MonoBehaviour
    {

        [SerializeField]
        private GameObject destinyStandColumn;

        private GameObject[] backgrounds;
        private float lastX;
        private Mode gameMode;

        /// <summary>
        /// Together with numberByPassDistance and the collected count, this sets the number shown
        /// on each reused tile's sign.
        /// </summary>
        private int totalDistance = 10;
        private int numberByPassDistance = 2;
        

        // Use this for initialization
        void Start()
        {

            GetBackgroundsAndSetLastX();

            gameMode = SingletonGameStorage.instance.currentMode;
        }

        void GetBackgroundsAndSetLastX()
        {
            backgrounds = GameObject.FindGameObjectsWithTag("Background");
            // Needs at least one Background-tagged object. lastX starts at the first one found,
            // and the loop then keeps the largest x.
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
                //KiĿm tra c̣nh ph̉i l̀ c̣nh cuối ṣp xếp b̗ng positionX theo chi̖u gi̫m d̀n.
                if (target.transform.position.x == lastX) {

                    Vector3 pos = target.transform.position;
                    // The entering collider is cast to a box, so tiles must use BoxCollider2D. Its
                    // width spaces the reused tiles edge to edge.
                    float width = ((BoxCollider2D)target).size.x;
                    // Tiles reused in one pass count down in a row, one step per tile still to be placed.
                    int remaining = System.Array.FindAll(backgrounds, background => !background.activeInHierarchy).Length;

                    for (int i = 0; i < backgrounds.Length; i++)
                    {
                        if (!backgrounds[i].activeInHierarchy)
                        {
                            // Each inactive tile goes one width past the previous one. lastX
                            // follows it, so the newest tile triggers the next pass.
                            pos.x += width;
                            lastX = pos.x;

                            backgrounds[i].transform.position = pos;
                            backgrounds[i].SetActive(true);

                            //get and set distance
                            GameObject distance = backgrounds[i].GetComponent<BGScaler>().distance;
                            SpriteRenderer sr = distance.GetComponent<SpriteRenderer>();
                            int numberBGCollected = SingletonGameStorage.instance.numberBGCollected;
                            remaining--;
                            // Example: with 3 tiles collected and 3 inactive, remaining goes 2, 1,
                            // 0, giving 10 - 2 - 3 + 2 = 7, then 6, then 5.
                            float realDistance = totalDistance - numberByPassDistance - numberBGCollected + remaining;


                            // Only Classic mode shows the countdown; other modes hide the sign.
                            if (gameMode == Mode.Classic)
                            {
                                // A realDistance of 7 makes the resource path Distance/distance70.
                                string distanceSprite = "distance" + realDistance + "0";
                                sr.sprite = Resources.Load<Sprite>("Distance/" + distanceSprite);
                            }
                            else
                            {
                                distance.SetActive(false);
                            }


                            if (realDistance == 0 && gameMode == Mode.Classic) {
                                Vector3 destinyStandColumnPosition = distance.transform.position;
                                // The column sits half its collider width right of the sign, at a
                                // fixed height of -3.2.
                                destinyStandColumnPosition.x += destinyStandColumn.GetComponent<BoxCollider2D>().size.x / 2;
                                destinyStandColumnPosition.y = -3.2f;

                                destinyStandColumn.transform.position = destinyStandColumnPosition;
                            }
                        }
                    }
                }
            }
        }
    }
}
