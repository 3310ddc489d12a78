/*
 * Drives one Stage 5 attempt. At load it orders the background segments, labels their distance
 * markers and places the goal box; afterwards it tracks score, lives and the end of the attempt.
 * Start subscribes to static events for winning, dying, changing rope and gaining a life, and
 * OnDestroy removes them. Each rope change adds a point. A death saves a Challenge high score,
 * takes away a life and a collected background, freezes time, and after five real seconds reloads
 * this scene or opens GameOver. A win moves the player to the goal and after four seconds sends
 * the run back to Stage1 through the LoadingGame scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

namespace Stage5
{
    public class GameStage5Controller : MonoBehaviour
    {
        #region Variables
        [SerializeField] GameObject CharliePlayer;
        [SerializeField] Camera mainCamera;

        CharlieHoldRope playerScript;
        AudioSource audioBackground;

        [SerializeField] Text ScoreTxt;
        [SerializeField] GameObject[] lifes;
        [SerializeField] GameObject destinyBox;

        /// <summary>
        /// After RenderDistances: the Background-tagged objects sorted left to right, without the
        /// leftmost one.
        /// </summary>
        GameObject[] backgrounds;
        /// <summary>
        /// Copied from the singleton inside RenderDistances; keeps its default value if there is no
        /// singleton.
        /// </summary>
        Mode gameMode;
        #endregion

        void Awake()
        {
            // Runs in Awake so the markers and goal box are in place before any Start runs.
            RenderDistances();
        }

        void Start()
        {
            // These events are static, so without the removal in OnDestroy the handlers of a
            // destroyed controller would still be called after the scene reloads.
            DestinyStandColumn.OnPlayerWinEventHandler += new DestinyStandColumn.OnPlayerWin(OnPlayerWin);
            CharlieHoldRope.OnPlayerDieEventHandler += new CharlieHoldRope.OnPlayerDie(OnPlayerDie);
            Rope.OnPlayerChangeRopeEventHandler += new Rope.OnPlayerChangeRope(OnPlayerChangeRope);
            SingletonGameStorage.OnLifeUpEventHandler += new SingletonGameStorage.LifeUp(OnLifeUp);

            playerScript = CharliePlayer.GetComponent<CharlieHoldRope>();
            audioBackground = GetComponent<AudioSource>();
            audioBackground.mute = SingletonGameStorage.instance.Mute;

            InitScore();
            InitLife();
        }

        #region init 
        void InitScore()
        {
            if (SingletonGameStorage.instance != null)
            {
                ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;
            }
        }

        void InitLife()
        {
            for (int i = 0; i < SingletonGameStorage.MAX_LIFE; i++)
            {
                lifes[i].SetActive(false);
            }
            if (SingletonGameStorage.instance != null)
            {
                // Shows numLife - 1 icons: numLife 4 shows three and numLife 1 shows none.
                for (int i = 0; i < SingletonGameStorage.instance.numLife-1; i++)
                {
                    lifes[i].SetActive(true);
                }
            }
        }
        #endregion

        void RenderDistances()
        {
            // FindGameObjectsWithTag returns active objects in no guaranteed order, hence the
            // sort; at least one Background is required for backgrounds[0].
            backgrounds = GameObject.FindGameObjectsWithTag("Background");
            int len = backgrounds.Length;
            GameObject temp = backgrounds[0];

            // Exchange sort by ascending x position.
            for (int i = 0; i < len; i++)
            {
                for (int j = i + 1; j < len; j++)
                {
                    if (backgrounds[i].transform.position.x > backgrounds[j].transform.position.x)
                    {
                        temp = backgrounds[i];
                        backgrounds[i] = backgrounds[j];
                        backgrounds[j] = temp;
                    }
                }
            }

            // Drops the leftmost background and keeps the rest in order.
            GameObject[] newBackgrounds = new GameObject[backgrounds.Length - 1];
            for (int i = 1; i < backgrounds.Length; i++)
            {
                newBackgrounds[i - 1] = backgrounds[i];
            }

            backgrounds = newBackgrounds;

            for (int i = 0; i < backgrounds.Length; i++)
            {
                GameObject shortdistance = backgrounds[i].GetComponent<BGScaler>().distance;
                SpriteRenderer spriteRenderer = shortdistance.GetComponent<SpriteRenderer>();

                int countDistane = 0;
                if (SingletonGameStorage.instance != null)
                {
                    countDistane = SingletonGameStorage.instance.numberBGCollected;
                    gameMode = SingletonGameStorage.instance.currentMode;
                }

                int numDistance = 10;
                // Example: with numberBGCollected 2, i = 0 gives 8 and loads
                // "Distance/distance80", and i = 1 gives "distance70".
                float indexName = (float)(numDistance - i - countDistane);
                if (gameMode == Mode.Classic)
                {
                    string name = "distance" + indexName + "0";
                    spriteRenderer.sprite = Resources.Load<Sprite>("Distance/" + name);
                }
                else
                {
                    // Challenge mode hides the distance markers.
                    shortdistance.SetActive(false);
                }

                // The goal box goes to the marker whose value is 0, e.g. i = 3 when 7 backgrounds
                // are collected. It is shifted right by half its collider width and set to y = -2.
                // If no marker reaches 0, the box stays where the scene placed it.
                if (indexName == 0 && gameMode == Mode.Classic)
                {
                    GameObject DestinyBox = GameObject.FindGameObjectWithTag("Destiny Box");
                    Vector3 posBox = shortdistance.transform.position;
                    posBox.x += DestinyBox.GetComponent<BoxCollider2D>().size.x / 2;
                    posBox.y = -2;
                    DestinyBox.transform.position = posBox;
                }
            }
        }

        #region Life Callback 

        void OnLifeUp()
        {
            if (SingletonGameStorage.instance != null)
            {
                // numLife - 2 is the last of the numLife - 1 icons that InitLife shows, so numLife
                // must already have been raised and must stay within lifes.Length + 1.
                lifes[SingletonGameStorage.instance.numLife-2].SetActive(true);
            }
        }

        void OnPlayerDie()
        {
            playerScript.PlayerDie();

            if (SingletonGameStorage.instance.currentMode == Mode.Challenge)
            {
                int currentScore = SingletonGameStorage.instance.score;
                // Per-stage key such as "HGStage5", written only in Challenge mode and only when
                // the score is strictly higher.
                int highScore = PlayerPrefs.GetInt("HG" + SingletonGameStorage.instance.currentScene.ToString());

                if (highScore < currentScore)
                {
                    PlayerPrefs.SetInt("HG" + SingletonGameStorage.instance.currentScene.ToString(), currentScore);
                }
            }

            audioBackground.Stop();

            if (SingletonGameStorage.instance != null)
            {
                // Lowering numberBGCollected shifts the labels back one step on reload: 3 becomes
                // 2, so the first marker reads distance80 instead of distance70.
                SingletonGameStorage.instance.numberBGCollected--;
                SingletonGameStorage.instance.numLife--;
            }

            //Start reload scene stage5 or scene game over
            Time.timeScale = 0;
            // Example: Challenge starts with 1 life, drops to 0 and goes to GameOver; Classic
            // drops from 4 to 3 and reloads.
            if(SingletonGameStorage.instance.numLife > 0)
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

        void OnPlayerChangeRope()
        {
            if (SingletonGameStorage.instance != null)
            {
                // One point per rope change; Rope raises this event only when a previous rope
                // existed.
                SingletonGameStorage.instance.score++;

                ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;
            }
        }
        
        void OnPlayerWin()
        {
            playerScript.PlayerWin();
            audioBackground.Stop();

            float speedDestiny = 1f;
            Vector3 destinyPosition = destinyBox.transform.position;
            // Keeps the player's own y, so the move to the box's x is horizontal.
            destinyPosition.y = CharliePlayer.transform.position.y;
            StartCoroutine(CharliePlayer.transform.Move(destinyPosition, speedDestiny));

            StartCoroutine(LoadNextGameStage());
        }

        IEnumerator LoadNextGameStage()
        {
            yield return new WaitForSeconds(4);
            if (SingletonGameStorage.instance != null)
            {
                // Score and lives carry over into Stage1; only the collected-background count
                // starts again from 0.
                SingletonGameStorage.instance.currentScene = SceneName.Stage1;
                SingletonGameStorage.instance.numberBGCollected = 0;
            }
            SceneManager.LoadScene(SceneName.LoadingGame.ToString());
        }

        #endregion 

        #region remove event
        void OnDestroy()
        {
            DestinyStandColumn.OnPlayerWinEventHandler -= new DestinyStandColumn.OnPlayerWin(OnPlayerWin);
            CharlieHoldRope.OnPlayerDieEventHandler -= new CharlieHoldRope.OnPlayerDie(OnPlayerDie);
            Rope.OnPlayerChangeRopeEventHandler -= new Rope.OnPlayerChangeRope(OnPlayerChangeRope);
            SingletonGameStorage.OnLifeUpEventHandler -= new SingletonGameStorage.LifeUp(OnLifeUp);
        }
        #endregion
    }
}
