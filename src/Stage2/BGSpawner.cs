/*
 * Recycles background tiles into an endless strip. It remembers the x of the rightmost tile; when
 * its trigger reaches that tile, every tile that BGCollector deactivated is moved into a row to
 * the right, one collider width apart, and switched back on. Each reused tile's marker shows the
 * distance left, worked out from SingletonGameStorage.numberBGCollected. In Classic mode the
 * finish column is moved to the tile whose distance is 0.
 */
using UnityEngine;

namespace Stage2
{
    /**
        * Kế thừa khoảng cách được tạo ở Stage1
        */
    public class BGSpawner : MonoBehaviour
    {
        [SerializeField]
        GameObject destinyStandColumn;
        GameObject[] backgrounds;
        /// <summary>
        /// The x of the rightmost tile placed so far; only a trigger at exactly this x starts a
        /// recycle. The exact match works because lastX is copied from the tile positions
        /// themselves.
        /// </summary>
        float lastX;
        Mode gameMode;
        
        int totalDistance = 10;
        /// <summary>
        /// Subtracted on top of numberBGCollected in the distance formula below.
        /// </summary>
        int numberByPassDistance = 2;

        void Start()
        {
            GetBackgroundsAndSetLastX();
            gameMode = SingletonGameStorage.instance.currentMode;
        }

        void GetBackgroundsAndSetLastX()
        {
            backgrounds = GameObject.FindGameObjectsWithTag("Background");
            //chuyển vị trí x lớn nhất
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
                    // The trigger collider must be a BoxCollider2D; its width is the step between
                    // placed tiles.
                    float widthObject = ((BoxCollider2D)target).size.x;
                    // Tiles reused in one pass count down in a row, one step per tile still to be placed.
                    int remaining = System.Array.FindAll(backgrounds, background => !background.activeInHierarchy).Length;

                    //tìm ra game object bg inactive trong hệ thống
                    for (int i = 0; i < backgrounds.Length; i++)
                    {
                        if (!backgrounds[i].activeInHierarchy)
                        {
                            pos.x += widthObject;
                            lastX = pos.x;
                            backgrounds[i].transform.position = pos;
                            backgrounds[i].SetActive(true);

                            GameObject distance = backgrounds[i].GetComponent<BGScaler>().distance;
                            SpriteRenderer spriteRenderer = distance.GetComponent<SpriteRenderer>();
                            int numberBGCollected = SingletonGameStorage.instance.numberBGCollected;
                            remaining--;
                            // E.g. two inactive tiles and numberBGCollected 3: the first tile
                            // placed gets 10 - 2 - 3 + 1 = 6, and the next, one width further
                            // right, gets 5.
                            float distanceToRender = totalDistance - numberByPassDistance - numberBGCollected + remaining;
                            if (gameMode == Mode.Classic)
                            {
                                string path = "distance" + (distanceToRender) + "0";
                                spriteRenderer.sprite = Resources.Load<Sprite>("Distance/" + path);
                            }
                            else
                            {
                                distance.SetActive(false);
                            }
                            // Needs an exact 0; the column goes half its collider width to the
                            // right of the marker, at the fixed height -1.4.
                            if ((distanceToRender) == 0 && gameMode == Mode.Classic)
                            {
                                // render stand column
                                Vector3 posDestinyStand = distance.transform.position;
                                posDestinyStand.x = posDestinyStand.x + (destinyStandColumn.GetComponent<BoxCollider2D>().size.x / 2);
                                posDestinyStand.y = -1.4f;
                                destinyStandColumn.transform.position = posDestinyStand;
                            }

                        }
                    }
                }
            }
        }
    }
}
