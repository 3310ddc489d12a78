/*
 * Recycles background tiles to the right as the view advances. Start collects every "Background"
 * object and stores the largest x as lastX. When the tile at that exact x enters the trigger, each
 * inactive tile is moved one collider width further right and reactivated. Each moved tile also
 * gets a distance marker computed from the stored collected count. In Classic mode, the tile whose
 * distance reaches 0 also has the destiny column placed on its marker. Start and the trigger both
 * read SingletonGameStorage.instance without a null check.
 */
using UnityEngine;

namespace Stage3
{
    public class BGSpawner : MonoBehaviour
    {
        private int totalDistance = 10;
        private int numberByPassDistance = 2;
        [SerializeField]
        private GameObject destinyStandColumn;

        private GameObject[] backgrounds;
        private float lastX;

        private Mode gameMode;
        // Start is called before the first frame update
        void Start()
        {
            GetBackgroundsAndSetLastX();
            gameMode = SingletonGameStorage.instance.currentMode;
        }

        private void GetBackgroundsAndSetLastX()
        {
            //tim ra duoc mang gameobject
            backgrounds = GameObject.FindGameObjectsWithTag("Background");
            // Needs at least one tagged background, since index 0 is read before the loop.
            lastX = backgrounds[0].transform.position.x;
            for (int i = 0; i < backgrounds.Length; i++)
            {
                if (lastX < backgrounds[i].transform.position.x)
                {
                    lastX = backgrounds[i].transform.position.x;
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Background")
            {
                // Only the tile whose x equals the stored rightmost value starts a refill; other
                // tiles pass through without effect.
                if (target.transform.position.x == lastX)
                {
                    Vector3 temp = target.transform.position;
                    // The cast requires the tile's collider to be a BoxCollider2D. Its size is in
                    // local units, not scaled.
                    float spriteWidth = ((BoxCollider2D)target).size.x;
                    // Tiles reused in one pass count down in a row, one step per tile still to be placed.
                    int remaining = System.Array.FindAll(backgrounds, background => !background.activeInHierarchy).Length;
                    for (int i = 0; i < backgrounds.Length; i++)
                    {
                        if (!backgrounds[i].activeInHierarchy)
                        {
                            temp.x += spriteWidth;
                            lastX = temp.x;
                            backgrounds[i].transform.position = temp;
                            backgrounds[i].SetActive(true);
                            GameObject distance = backgrounds[i].GetComponent<BGScaler>().distance;
                            SpriteRenderer sprRenderer = distance.GetComponent<SpriteRenderer>();
                            int collected = SingletonGameStorage.instance.numberBGCollected;
                            remaining--;
                            // With total 10, bypass 2, 3 collected and two inactive tiles,
                            // remaining goes 2→1→0. That gives distances 10-2-3+1 = 6, then 5.
                            float currentDistance = totalDistance - numberByPassDistance - collected + remaining;
                            if(gameMode == Mode.Classic)
                            {
                                // A distance of 6 loads the sprite "distance60" from
                                // Resources/Distance.
                                string spriteName = "distance" + currentDistance.ToString() + "0";
                                sprRenderer.sprite = Resources.Load<Sprite>("Distance/" + spriteName);
                            }
                            else
                            {
                                // In other modes the marker is hidden and no goal is placed.
                                distance.SetActive(false);
                            }
                            Debug.Log(gameMode.ToString() + " " + currentDistance);
                            if (currentDistance == 0 && gameMode == Mode.Classic)
                            {
                                Debug.Log("Create Box");
                                Vector3 posDestiny = distance.transform.position;
                                // The column is offset from the marker by half its collider width
                                // and half its collider height.
                                posDestiny.x += destinyStandColumn.GetComponent<BoxCollider2D>().size.x / 2;
                                posDestiny.y += destinyStandColumn.GetComponent<BoxCollider2D>().size.y / 2;
                                destinyStandColumn.transform.position = posDestiny;
                            }
                        }
                    }
                }
            }
        }
    }
}
