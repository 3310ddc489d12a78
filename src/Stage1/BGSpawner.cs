/*
 * Keeps the background as an endless row of reused tiles. Start gathers the active Background
 * tiles and records the rightmost x. When that rightmost tile enters this trigger, every tile
 * hidden by BGCollector is moved to the right end, one collider width apart, and shown again. In
 * Classic mode each placed tile gets a distance sprite counted down from numberBGCollected, and
 * the destiny box goes to the tile whose count reaches 0. In other modes the marker is hidden.
 */
using UnityEngine;

namespace Stage1
{
    public class BGSpawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject destinyBox;

		private GameObject[] backgrounds;

		private float lastX;
		/// <summary>
		/// These two values set the count shown on the first distance markers.
		/// </summary>
		private int totalDistance = 10;
		private int numberByPassDistance = 2;

		private Mode gameMode;

        // Use this for initialization
        void Start()
        {
			GetBackgroundsAndSetLastX ();

			gameMode = SingletonGameStorage.instance.currentMode;

        }

		private void GetBackgroundsAndSetLastX() {
			
			// Only active objects are found, so at least one tile must be active at Start; the
			// largest x becomes lastX.
			backgrounds = GameObject.FindGameObjectsWithTag ("Background");

			lastX = backgrounds [0].transform.position.x;
			for (int i = 0; i < backgrounds.Length; i++) {
				if (lastX < backgrounds [i].transform.position.x) {
					lastX = backgrounds [i].transform.position.x;
				}
			} 
		}

        void OnTriggerEnter2D(Collider2D target)
        {
            if (target.tag == "Background")
            {
				// Only the rightmost tile triggers a refill. The exact float comparison matches
				// because lastX is copied from a tile position.
				if (target.transform.position.x == lastX) {
					
					Vector3 tempVect = target.transform.position;
					// The collider must be a BoxCollider2D, and its width is the gap between
					// tiles.
					float objLenght  = ((BoxCollider2D)target).size.x;
					// Tiles reused in one pass count down in a row, one step per tile still to be placed.
					int remaining = System.Array.FindAll(backgrounds, background => !background.activeInHierarchy).Length;

					for (int i = 0; i < backgrounds.Length; i++) {

						if (!backgrounds [i].activeInHierarchy) {

							Debug.Log ("BG: " + i);

							tempVect.x += objLenght;
							lastX = tempVect.x; 
							backgrounds[i].transform.position = tempVect;
							backgrounds[i].SetActive(true);

							GameObject distance = backgrounds[i].GetComponent<BGScaler>().distance;
							SpriteRenderer distanceSprite = distance.GetComponent<SpriteRenderer>();

							int numberCollected = SingletonGameStorage.instance.numberBGCollected;
							remaining--;

							// Example: with 3 tiles collected and 2 hidden, remaining becomes 1
							// and then 0. So calculos is 10 - 2 - 3 + 1 = 6 and then 5, and the
							// sprites load from Distance/distance60 and then Distance/distance50.
							float calculos = totalDistance - numberByPassDistance - numberCollected + remaining;


							if (gameMode == Mode.Classic) {
								string tempStr = "distance" + calculos + "0";

								distanceSprite.sprite = Resources.Load<Sprite> ("Distance/" + tempStr);
							} else {
								distance.SetActive (false);		
							}



							// At count 0 the destiny box moves onto that marker, offset by half
							// its collider size in x and y.
							if (calculos == 0 && gameMode == Mode.Classic) {

								Debug.Log ("Create Box");

								Vector3 tempPos = distance.transform.position;

								tempPos.x = tempPos.x + (destinyBox.GetComponent<BoxCollider2D>().size.x / 2);
								tempPos.y = tempPos.y + (destinyBox.GetComponent<BoxCollider2D>().size.y / 2);

								destinyBox.transform.position = tempPos;
							}




						}

					}


				}


            }
        }
    }
}
