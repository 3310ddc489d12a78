/*
 * Runs a Stage2 scene along the same lines as the Stage1 controller. Awake labels the background
 * tiles with distance sprites and places the finish box, and Start subscribes to the monkey death,
 * finish column, score and life-up events. Handlers update SingletonGameStorage and the score and
 * life displays, and pass death or victory on to CharlieJumpMonkey. Monkeys cleared in quick
 * succession score a bonus, death freezes time after a short delay, and winning queues Stage3 and
 * loads the loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Stage2
{
    public class GameStage2Controller : MonoBehaviour
    {
        [SerializeField]
        GameObject player;
        [SerializeField]
        Camera mainCamera;
        CharlieJumpMonkey CharlieJumpMonkeyScript;
        AudioSource audioBackground;

        [SerializeField]
        AudioClip bonusClip;

        [SerializeField]
        Text ScoreTxt;

        [SerializeField]
        GameObject[] lifes;
        [SerializeField]
        GameObject destinyBox;

        GameObject[] backgrounds;

        Mode gameMode;

        /// <summary>
        /// The number of 0.5 s bonus windows still open; above zero means a monkey was cleared
        /// within the last half second.
        /// </summary>
        int bonus;
        /// <summary>
        /// Runs before any Start in the scene, so the markers and finish box are in place first.
        /// </summary>
        void Awake()
        {
            RenderDistances();
        }

        // Start is called before the first frame update
        void Start()
        {
            // These are static events; they stay subscribed across scene reloads until OnDestroy
            // removes them.
            Monkey.OnPlayerDieEventHandler += OnPlayerDie;
            DestinyStandColumn.OnPlayerWinEventHandler += OnPlayerWin;
            GainScore.OnPlayerJumpOverMonkeyEventHandler += OnPlayerJumpOverMonkey;
            SingletonGameStorage.OnLifeUpEventHandler += OnLifeUp;
            CharlieJumpMonkeyScript = player.GetComponent<CharlieJumpMonkey>();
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

        /// <summary>
        /// Hides seven icons, then shows numLife - 1 of them; numLife 4 shows lifes[0] to lifes[2].
        /// </summary>
        void InitLife()
        {
            for (int i = 0; i < 7; i++)
            {
                lifes[i].SetActive(false);
            }

            if (SingletonGameStorage.instance != null)
            {
                for (int i = 0; i < SingletonGameStorage.instance.numLife - 1; i++)
                {
                    lifes[i].SetActive(true);
                }
            }
        }

        /*
         Tìm và set distance cho từng background.
         distance: tên 1 ObjectGame con của background.
         backgrounds: mảng các objectgame có tag là "Background"
         distanceToRender: các chặng đường cần render
        */
        void RenderDistances()
        {
            // chú ý phần này các background là child của camera -> lỗi transform là position so với chính nó --> nên position của các background này là tương đối.
            backgrounds = GameObject.FindGameObjectsWithTag("Background");
            // Needs at least one tagged background, because backgrounds[0] is read and the trimmed
            // array is one shorter.
            int numberOfBgs = backgrounds.Length;

            // sort từ nhỏ đến lớn, dùng selectionSort ở đây tốt ok vì mảng ít phần tử
            GameObject tempBG = backgrounds[0];
            for (int i = 0; i < numberOfBgs; i++)
            {
                for (int j = i + 1; j < numberOfBgs; j++)
                {
                    if (backgrounds[i].transform.position.x > backgrounds[j].transform.position.x)
                    {
                        tempBG = backgrounds[i];
                        backgrounds[i] = backgrounds[j];
                        backgrounds[j] = tempBG;
                    }
                }
            }

            //loại bỏ background đầu tiên(ở sát player chở ko render).
            GameObject[] samllerBackgrounds = new GameObject[backgrounds.Length - 1];
            for (int i = 1; i < backgrounds.Length; i++)
            {
                samllerBackgrounds[i - 1] = backgrounds[i];
            }
            backgrounds = samllerBackgrounds;


            // Tile i after the dropped leftmost tile shows 10 - i - numberBGCollected; with 2
            // collected the tiles read 8, 7, 6 and so on, and in Classic mode load
            // Distance/distance80 onward.
            for (int i = 0; i < backgrounds.Length; i++)
            {
                GameObject distance = backgrounds[i].GetComponent<BGScaler>().distance;
                SpriteRenderer distanceSprite = distance.GetComponent<SpriteRenderer>();
                int numberBGAlreadyTouch = 0;
                if (SingletonGameStorage.instance != null)
                {
                    numberBGAlreadyTouch = SingletonGameStorage.instance.numberBGCollected;
                    gameMode = SingletonGameStorage.instance.currentMode;
                }
                int totalDistance = 10;
                float distanceToRender = totalDistance - i - numberBGAlreadyTouch;
                if (gameMode == Mode.Classic)
                {
                    string path = "distance" + distanceToRender + "0";
                    distanceSprite.sprite = Resources.Load<Sprite>("Distance/" + path);
                }
                else
                {
                    distance.SetActive(false);
                }

                // Only a distance of exactly 0 places the box, half its collider width to the
                // right of the marker, at y -1.
                if (distanceToRender == 0 && gameMode == Mode.Classic)
                {
                    // render cột đích tại background có distance bằng 0(hiển thị số 0 trên đỉnh cột).
                    GameObject destinyCol = GameObject.FindGameObjectWithTag("Destiny Box");
                    Vector3 pos = distance.transform.position;
                    pos.x = pos.x + (destinyCol.GetComponent<BoxCollider2D>().size.x / 2);
                    pos.y = -1;
                    destinyCol.transform.position = pos;
                }


            }
        }

        void OnLifeUp()
        {
            if (SingletonGameStorage.instance != null)
            {
                // The new life count minus two is the index of the last icon that InitLife would
                // show for that count.
                lifes[SingletonGameStorage.instance.numLife - 2].SetActive(true);
            }
        }

        void OnPlayerDie()
        {
            CharlieJumpMonkeyScript.PlayerDie();
            if (SingletonGameStorage.instance.currentMode == Mode.Challenge)
            {
                int score = SingletonGameStorage.instance.score;
                int bestScore = PlayerPrefs.GetInt("HG" + SingletonGameStorage.instance.currentScene.ToString());
                if (bestScore < score)
                {
                    PlayerPrefs.SetInt("HG" + SingletonGameStorage.instance.currentScene.ToString(), score);
                }
            }
            audioBackground.Stop();
            if (SingletonGameStorage.instance != null)
            {
                // One fewer collected tile makes the reloaded scene's markers start one step
                // higher.
                SingletonGameStorage.instance.numberBGCollected--;
                SingletonGameStorage.instance.numLife--;
            }
            // WaitForPause uses scaled time, so the game keeps running for 0.2 s before it
            // freezes. The reload and game-over coroutines wait in real time, so the freeze does
            // not hold them.
            StartCoroutine(WaitForPause(0.2f));
            // numLife is checked after the decrement, so dying on the last life goes to GameOver.
            if (SingletonGameStorage.instance.numLife > 0)
            {
                StartCoroutine(ReloadGameWhenDie());
            }
            else
            {
                StartCoroutine(LoadGameOver());
            }
        }

        IEnumerator WaitForPause(float time)
        {
            yield return new WaitForSeconds(time);
            Time.timeScale = 0;
        }
        IEnumerator ReloadGameWhenDie()
        {
            yield return new WaitForSecondsRealtime(5f);
            // timeScale is global, so it is reset before the load.
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        IEnumerator LoadGameOver()
        {
            yield return new WaitForSecondsRealtime(5f);
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneName.GameOver.ToString());
        }

        /// <summary>
        /// Each monkey cleared gives 1 point, plus 3 more when another was cleared less than 0.5 s
        /// before; jumps at 0 s and 0.3 s give 1 and then 4. The check runs before the new window
        /// opens, so the first jump of a streak never gets the bonus.
        /// </summary>
        void OnPlayerJumpOverMonkey()
        {
            if (SingletonGameStorage.instance != null)
            {
                if (bonus > 0)
                {
                    SingletonGameStorage.instance.score += 3;
                    audioBackground.PlayOneShot(bonusClip);
                }
                // bonus counts the overlapping windows still running.
                StartCoroutine(DeplayForBonus(0.5f));
                SingletonGameStorage.instance.score += 1;
                ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;
            }
        }

        IEnumerator DeplayForBonus(float time)
        {
            bonus++;
            yield return new WaitForSeconds(time);
            bonus--;
        }
        void OnPlayerWin()
        {
            CharlieJumpMonkeyScript.PlayerWin();
            audioBackground.Stop();
            // Stops the camera, then moves the player to the finish box's x at the player's
            // current height over 1 second.
            mainCamera.GetComponent<CameraScript>().moveCamera = false;
            float time = 1.0f;
            Vector3 destination = destinyBox.transform.position;
            destination.y = player.transform.position.y;
            StartCoroutine(player.transform.Move(destination, time));

            StartCoroutine(LoadNextGameStage());
        }

        IEnumerator LoadNextGameStage()
        {
            // A scaled wait of 4 s; time is not frozen on a win.
            yield return new WaitForSeconds(4f);
            if (SingletonGameStorage.instance != null)
            {
                // Queues Stage3 and resets the collected count so the next stage's markers start
                // over.
                SingletonGameStorage.instance.currentScene = SceneName.Stage3;
                SingletonGameStorage.instance.numberBGCollected = 0;
            }
            SceneManager.LoadScene(SceneName.LoadingGame.ToString());
        }

        /// <summary>
        /// Must list the same handlers that Start adds.
        /// </summary>
        void OnDestroy()
        {
            Monkey.OnPlayerDieEventHandler -= OnPlayerDie;
            DestinyStandColumn.OnPlayerWinEventHandler -= OnPlayerWin;
            GainScore.OnPlayerJumpOverMonkeyEventHandler -= OnPlayerJumpOverMonkey;
            SingletonGameStorage.OnLifeUpEventHandler -= OnLifeUp;
        }
    }
}
