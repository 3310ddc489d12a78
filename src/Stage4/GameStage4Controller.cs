/*
 * Runs the stage's score, lives, distance signs, death and victory. Awake sorts the background
 * tiles by x and labels their distance signs. Start subscribes to the static die, score, win and
 * life-up events, which OnDestroy removes again, and draws the score and lives from the shared
 * game storage. Death freezes time, updates storage and, after five real seconds, reloads the
 * scene or loads game over. Victory slides the rider and horse onward and then loads the loading
 * scene with the next stage set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Stage4
{
    public class GameStage4Controller : MonoBehaviour
    {

        [SerializeField]
        private GameObject CharlieRideHorseContainerGameObject,
                           Charlie, Horse;


        [SerializeField]
        private Camera mainCamera;

        private CharlieRideHorseContainer CharlieRideHorsePlayerScript;
        private AudioSource audioBackground;

        [SerializeField]
        private Text ScoreTxt;

        /// <summary>
        /// InitLife touches the first seven entries, so this array needs at least seven icons.
        /// </summary>
        [SerializeField]
        private GameObject[] lifes;

        [SerializeField]
        private GameObject destinyBox;

        private GameObject[] backgrounds;

        private Mode gameMode;


        // Use this for initialization
        void Awake()
        {
            // Runs in Awake so the signs are labelled before any Start runs, including the
            // spawner's, which caches the same tiles.
            RenderDistances();
        }

        void Start()
        {
            // These events are static and outlive the scene, so each subscription here is undone
            // in OnDestroy before a reload adds it again.
            DestinyBox.OnPlayerWinEventHandler += OnPlayerWin;
            CharlieRideHorse.OnPlayerDieEventHandler += OnPlayerDie;
            CharlieRideHorse.OnPlayerGainScoreEventHandler += OnPlayerGainScore;
            SingletonGameStorage.OnLifeUpEventHandler += OnLifeUp;

            CharlieRideHorsePlayerScript = CharlieRideHorseContainerGameObject.GetComponent<CharlieRideHorseContainer>();

            audioBackground = GetComponent<AudioSource>();
            audioBackground.mute = SingletonGameStorage.instance.Mute;

            InitScore();
            InitLife();

        }

        void InitScore()
        {
            if (SingletonGameStorage.instance != null)
            {
                ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;
            }
        }


        void InitLife()
        {
            for (int i = 0; i < 7; i++)
            {
                lifes[i].SetActive(false);
            }

            if (SingletonGameStorage.instance != null)
            {
                // With numLife 3, icons 0 and 1 are shown, one fewer than the life count.
                for (int i = 0; i < SingletonGameStorage.instance.numLife - 1; i++)
                {
                    lifes[i].SetActive(true);
                }
            }

        }//InitLife

        void RenderDistances()
        {
            //Get Backgrounds
            backgrounds = GameObject.FindGameObjectsWithTag("Background");
            int backgroundsLength = backgrounds.Length;
            //Sort backgrounds by position x
            GameObject temp = backgrounds[0];
            // Exchange sort into ascending x, so index 0 becomes the leftmost tile.
            for (int i = 0; i < backgroundsLength; i++)
            {
                for (int j = i + 1; j < backgroundsLength; j++)
                {
                    if (backgrounds[i].transform.position.x > backgrounds[j].transform.position.x)
                    {
                        temp = backgrounds[i];
                        backgrounds[i] = backgrounds[j];
                        backgrounds[j] = temp;
                    }
                }
            }

            //Remove first background
            GameObject[] tempBGS = new GameObject[backgrounds.Length - 1];

            // Copies all but the leftmost tile, so that tile gets no sign. This needs at least one
            // Background-tagged object.
            for (int i = 1; i < backgrounds.Length; i++)
            {
                tempBGS[i - 1] = backgrounds[i];
            }

            backgrounds = tempBGS;

            //Calculate real distance and show
            for (int i = 0; i < backgrounds.Length; i++)
            {

                GameObject distance = backgrounds[i].GetComponent<BGScaler>().distance;
                SpriteRenderer sr = distance.GetComponent<SpriteRenderer>();
                int numberBGCollected = 0;
                if (SingletonGameStorage.instance != null)
                {
                    numberBGCollected = SingletonGameStorage.instance.numberBGCollected;
                    gameMode = SingletonGameStorage.instance.currentMode;
                }
                int totalDistance = 10;
                // Example: with nothing collected, the tiles after the leftmost read 10, 9, 8 and
                // so on. After 4 tiles are collected they read 6, 5, 4.
                float realDistance = totalDistance - i - numberBGCollected;


                if (gameMode == Mode.Classic)
                {
                    // A realDistance of 9 loads the sprite Distance/distance90.
                    string distanceSprite = "distance" + realDistance + "0";
                    sr.sprite = Resources.Load<Sprite>("Distance/" + distanceSprite);
                }
                else
                {
                    distance.SetActive(false);
                }

                // In Classic mode, the object tagged Destiny Box is placed over the sign that
                // reads zero. It sits half its collider width to the right and half its height
                // plus 0.2 above.
                if (realDistance == 0 && gameMode == Mode.Classic)
                {

                    GameObject destinyStandColumn = GameObject.FindGameObjectWithTag("Destiny Box");

                    Vector3 destinyStandColumnPosition = distance.transform.position;
                    destinyStandColumnPosition.x += (destinyStandColumn.GetComponent<BoxCollider2D>().size.x / 2);
                    destinyStandColumnPosition.y += (destinyStandColumn.GetComponent<BoxCollider2D>().size.y / 2) + 0.2f;

                    destinyStandColumn.transform.position = destinyStandColumnPosition;
                }

            }
        }


        void OnLifeUp()
        {
            if (SingletonGameStorage.instance != null)
            {
                // Turns on the icon at index numLife - 2, the last of the numLife - 1 that InitLife
                // shows, which must be within the lifes array.
                lifes[SingletonGameStorage.instance.numLife - 2].SetActive(true);
            }
        }


        void OnPlayerDie()
        {
            CharlieRideHorsePlayerScript.PlayerDie();


            //luu diem cao
            if (SingletonGameStorage.instance.currentMode == Mode.Challenge)
            {
                int score = SingletonGameStorage.instance.score;
                // The best score is stored per scene under HG plus the scene name. A missing key
                // reads as 0, so the first positive score is saved.
                int highestScore = PlayerPrefs.GetInt("HG" + SingletonGameStorage.instance.currentScene.ToString());

                if (highestScore < score)
                {
                    PlayerPrefs.SetInt("HG" + SingletonGameStorage.instance.currentScene.ToString(), score);
                }
            }


            audioBackground.Stop();


            if (SingletonGameStorage.instance != null)
            {
                // Lowering the collected count by one makes every sign in the reloaded scene read
                // one more.
                SingletonGameStorage.instance.numberBGCollected--;
                SingletonGameStorage.instance.numLife--;
            }

            // Time is frozen here, so the coroutines below wait in real time and restore timeScale
            // to 1 before loading a scene.
            Time.timeScale = 0;

            // If lives remain, the current scene reloads by build index; if none remain, the
            // game-over scene loads.
            if (SingletonGameStorage.instance.numLife > 0)
            {
                StartCoroutine(ReloadGameWhenDie());
            }
            else
            {
                StartCoroutine(LoadGameOver());
            }


        }

        IEnumerator ReloadGameWhenDie()
        {
            yield return new WaitForSecondsRealtime(5f);
            Time.timeScale = 1;

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }


        IEnumerator LoadGameOver()
        {
            yield return new WaitForSecondsRealtime(5f);
            Time.timeScale = 1;

            SceneManager.LoadScene(SceneName.GameOver.ToString());
        }

        void OnPlayerGainScore()
        {
            if (SingletonGameStorage.instance != null)
            {
                SingletonGameStorage.instance.score++;
                ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;
            }
        }

        void OnPlayerWin()
        {

            CharlieRideHorsePlayerScript.PlayerWin();

           
            audioBackground.Stop();
            // Clears the camera script's moveCamera flag before the end moves start.
            mainCamera.GetComponent<CameraScript>().moveCamera = false;

            float duration = 1f;
            Vector3 CharlieEndTransform = destinyBox.transform.position;
            // Charlie slides over one second to the box's x at his own height, while the horse
            // runs 15 units further right over two seconds.
            CharlieEndTransform.y = Charlie.transform.position.y;

            StartCoroutine(Charlie.transform.Move(CharlieEndTransform, duration));

            duration = 2;
            Vector3 HorseEndTransform = new Vector3(Horse.transform.position.x + 15,
                                                     Horse.transform.position.y,
                                                     Horse.transform.position.z);
            StartCoroutine(Horse.transform.Move(HorseEndTransform, duration));

            StartCoroutine(LoadNextGameStage());


        }

        IEnumerator LoadNextGameStage()
        {
            // Scaled wait: the win path never changes timeScale, so this lasts four game seconds,
            // longer than either move's duration.
            yield return new WaitForSeconds(4f);

            //next scene
            if (SingletonGameStorage.instance != null)
            {
                // Sets the next stage for the loading scene and resets the collected count, so the
                // next stage's signs start from the full distance.
                SingletonGameStorage.instance.currentScene = SceneName.Stage5;
                SingletonGameStorage.instance.numberBGCollected = 0;
            }

            SceneManager.LoadScene(SceneName.LoadingGame.ToString());

        }

        void OnDestroy()
        {
            DestinyBox.OnPlayerWinEventHandler -= OnPlayerWin;
            CharlieRideHorse.OnPlayerDieEventHandler -= OnPlayerDie;
            CharlieRideHorse.OnPlayerGainScoreEventHandler -= OnPlayerGainScore;
            SingletonGameStorage.OnLifeUpEventHandler -= OnLifeUp;
        }
    }
}
