/*
 * Runs the Stage 3 flow. Awake numbers the distance markers on background tiles. Start subscribes
 * to the win, scoring, death and life-up static events (OnDestroy removes them) and shows score
 * and lives from SingletonGameStorage. On death it may record a Challenge high score, lowers the
 * collected and life counts, and freezes time after 0.2 seconds. Five real seconds later it
 * reloads the scene or loads GameOver. On a win it stops the camera, moves the player to the box,
 * and after 4 seconds queues Stage4 and loads the loading scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Stage3
{
    public class GameStage3Controller : MonoBehaviour
    {
        [SerializeField]
        private GameObject CharlieOnBallPlayer;
        [SerializeField]
        private Camera mainCamera;
        private CharlieOnBall CharlieOnBallScript;
        private AudioSource audioBackground;

        [SerializeField]
        private AudioClip bonusClip;

        [SerializeField]
        private Text ScoreTxt;
        private int bonus;
        [SerializeField]
        private GameObject[] lifes;

        [SerializeField]
        private GameObject destinyBox;

        private GameObject[] backgrounds;
        private Mode gameMode;
        // Start is called before the first frame update
        void Awake()
        {
            RenderDistances();
        }
        void Start()
        {
            //Singleton Event
            DestinyBox.OnPlayerWinEventHandler += OnPlayerWin;
            GainScoreBall.OnPlayerFirstStandOnBallEventHandler += OnPlayerFirstStandOnBall;
            //CharlieOnBall class event
            CharlieOnBall.OnPlayerDieEventHandler += OnPlayerDie;
            SingletonGameStorage.OnLifeUpEventHandler += OnLifeUp;

            // The player object must carry CharlieOnBall, and this object needs an AudioSource.
            CharlieOnBallScript = CharlieOnBallPlayer.GetComponent<CharlieOnBall>();
            audioBackground = GetComponent<AudioSource>();
            // Unlike InitScore and InitLife, this line reads SingletonGameStorage.instance without
            // a null check.
            audioBackground.mute = SingletonGameStorage.instance.Mute;
            InitScore();
            InitLife();
        }

        private void InitScore()
        {
            if (SingletonGameStorage.instance != null)
            {
                ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;
            }
        }

        private void InitLife()
        {
            // All 7 life icons are hidden first, so lifes needs at least 7 entries.
            for (int i = 0; i < 7; i++)
            {
                lifes[i].SetActive(false);
            }
            if (SingletonGameStorage.instance != null)
            {
                // Shows numLife-1 icons; for example, numLife 3 lights icons 0 and 1.
                for (int i = 0; i < SingletonGameStorage.instance.numLife-1; i++)
                {
                    lifes[i].SetActive(true);
                }
            }
        }

        private void RenderDistances()
        {
            backgrounds = GameObject.FindGameObjectsWithTag("Background");
            int length = backgrounds.Length;
            // An exchange sort puts the tiles in ascending x order.
            GameObject temp = backgrounds[0];
            for (int i = 0; i < length; i++)
            {
                for (int j = i + 1; j < length; j++)
                {
                    if (backgrounds[i].transform.position.x > backgrounds[j].transform.position.x)
                    {
                        temp = backgrounds[i];
                        backgrounds[i] = backgrounds[j];
                        backgrounds[j] = temp;
                    }
                }
            }
            // Drops the leftmost tile, so it gets no marker. This needs at least one tile; a count
            // of zero gives a negative array size.
            GameObject[] backgrounds2 = new GameObject[backgrounds.Length - 1];
            for (int i = 1; i < backgrounds.Length; i++)
            {
                backgrounds2[i - 1] = backgrounds[i];
            }
            backgrounds = backgrounds2;

            for (int i = 0; i < backgrounds.Length; i++)
            {
                GameObject distance = backgrounds[i].GetComponent<BGScaler>().distance;
                SpriteRenderer sprRenderer = distance.GetComponent<SpriteRenderer>();
                int collected = 0;
                if (SingletonGameStorage.instance != null)
                {
                    collected = SingletonGameStorage.instance.numberBGCollected;
                    gameMode = SingletonGameStorage.instance.currentMode;
                }
                int totalDistance = 10;
                // With 2 collected, the first remaining tile shows 8 and the fourth shows 5. Tiles
                // farther right show smaller distances.
                float currentDistance = totalDistance - i - collected;
                if(gameMode == Mode.Classic)
                {
                    // A distance of 8 loads the sprite "Distance/distance80".
                    string spriteName = "distance" + currentDistance.ToString() + "0";
                    sprRenderer.sprite = Resources.Load<Sprite>("Distance/" + spriteName);
                }
                else
                {
                    distance.SetActive(false);
                }
                if (currentDistance == 0 && gameMode == Mode.Classic)
                {
                    // Uses the first active object tagged "Destiny Box" that the search returns.
                    GameObject destinyStandColumn = GameObject.FindGameObjectWithTag("Destiny Box");
                    Vector3 posDestiny = distance.transform.position;
                    posDestiny.x += destinyStandColumn.GetComponent<BoxCollider2D>().size.x / 2;
                    posDestiny.y += destinyStandColumn.GetComponent<BoxCollider2D>().size.y / 2;
                    destinyStandColumn.transform.position = posDestiny;
                }
            }
        }

        private void OnLifeUp()
        {
            if(SingletonGameStorage.instance != null)
            {
                // The index numLife-2 assumes numLife was already raised and stays at 8 or less.
                lifes[SingletonGameStorage.instance.numLife-2].SetActive(true);
            }
        }

        private void OnPlayerDie()
        {
            CharlieOnBallScript.PlayerDie();

            if (SingletonGameStorage.instance.currentMode == Mode.Challenge)
            {
                int currentScore = SingletonGameStorage.instance.score;
                // GetInt returns 0 for a missing key, so the first positive score is always saved.
                int highScore = PlayerPrefs.GetInt("HG" + SingletonGameStorage.instance.currentScene.ToString());
                if (highScore < currentScore)
                {
                    PlayerPrefs.SetInt("HG" + SingletonGameStorage.instance.currentScene.ToString(), currentScore);
                }
            }
            audioBackground.Stop();
            if(SingletonGameStorage.instance != null)
            {
                // The reloaded scene's RenderDistances reads this lowered count.
                SingletonGameStorage.instance.numberBGCollected--;
                SingletonGameStorage.instance.numLife --;
            }
            // The pause uses scaled time. The reload and game-over waits use real time, so they
            // still finish once timeScale is 0.
            StartCoroutine(WaitForPause(0.2f));
            // This check reads the decremented value, so a player with numLife 1 goes to GameOver.
            if(SingletonGameStorage.instance.numLife > 0)
            {
                StartCoroutine(ReloadGameWhenDie());
            }
            else
            {
                StartCoroutine(LoadGameOver());
            }
        }

        private IEnumerator WaitForPause(float time)
        {
            yield return new WaitForSeconds(time);

            //Change the timescale to zero
            Time.timeScale = 0;
        }

        IEnumerator ReloadGameWhenDie()
        {
            yield return new WaitForSecondsRealtime(5f);
            // timeScale carries across scene loads, so it is restored before loading.
            Time.timeScale = 1;
            //Call to load the scene based on active index
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        IEnumerator LoadGameOver()
        {
            yield return new WaitForSecondsRealtime(5f);
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneName.GameOver.ToString());
        }

        private void OnPlayerFirstStandOnBall()
        {
            if (SingletonGameStorage.instance != null)
            {
                // A positive bonus means another stand-on-ball happened within the last 3 seconds.
                // Two such events 2 seconds apart score +1 and then +3.
                if (bonus > 0)
                {
                    SingletonGameStorage.instance.score += 2;
                    audioBackground.PlayOneShot(bonusClip);
                }
                StartCoroutine(DeplayForBonus(3f));
                SingletonGameStorage.instance.score += 1;//each jumped we increase 1
                ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;
            }
        }

        private IEnumerator DeplayForBonus(float time)
        {
            // Each call opens its own 3-second window. Overlapping windows stack, so bonus counts
            // how many are still open.
            bonus++;
            yield return new WaitForSeconds(time);
            bonus--;
        }

        private void OnPlayerWin()
        {
            //player animation
            CharlieOnBallScript.PlayerWin();
            audioBackground.Stop();
            //stop camera
            mainCamera.GetComponent<CameraScript>().moveCamera = false;

            float time = 1;
            //lerp to stand box
            Vector3 newPos = destinyBox.transform.position;
            // The target takes the box's x and z but keeps the player's y; the player is moved
            // there over 1 second.
            newPos.y = CharlieOnBallPlayer.transform.position.y;
            StartCoroutine(CharlieOnBallPlayer.transform.Move(newPos, time));

            StartCoroutine(LoadNextGameStage());
        }

        private IEnumerator LoadNextGameStage()
        {
            // Scaled time is used; nothing here pauses it on a win.
            yield return new WaitForSeconds(4);
            if(SingletonGameStorage.instance != null)
            {
                SingletonGameStorage.instance.currentScene = SceneName.Stage4;
                // Resets the tile count so markers in later scenes start from 0.
                SingletonGameStorage.instance.numberBGCollected = 0;
            }
            SceneManager.LoadScene(SceneName.LoadingGame.ToString());
        }

        private void OnDestroy()
        {
            // The events are static, so without removal they would keep calling this destroyed
            // controller after a reload.
            DestinyBox.OnPlayerWinEventHandler -= OnPlayerWin;
            GainScoreBall.OnPlayerFirstStandOnBallEventHandler -= OnPlayerFirstStandOnBall;
            CharlieOnBall.OnPlayerDieEventHandler -= OnPlayerDie;
            SingletonGameStorage.OnLifeUpEventHandler -= OnLifeUp;
        }
    }

}
