/*
 * Runs one Stage1 scene. In Awake it labels the background tiles with countdown distance sprites
 * and places the finish box. In Start it subscribes to the static events raised by hazards,
 * pickups, score triggers, the finish box and SingletonGameStorage. Each handler updates the
 * shared SingletonGameStorage (score, lives, collected background count, current scene) and the
 * on-screen score and life icons, and passes death or victory on to the PlayerRideLion script.
 * Death freezes time and after five real seconds reloads the scene or loads GameOver; victory
 * walks the player to the finish and loads the loading scene with Stage2 queued.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Stage1
{
    public class GameStage1Controller : MonoBehaviour
    {
        [SerializeField]
        GameObject playerRideLion;
        [SerializeField]
        Camera mainCamera;
        [SerializeField]
        GameObject[] fires;
        /// <summary>
        /// Fetched from playerRideLion in Start; the death, win and coin handlers call into it, so
        /// those events must not fire before Start has run.
        /// </summary>
        PlayerRideLion playerRideLionScript;

        AudioSource audioBackground;
        [SerializeField]
        Text ScoreTxt;
        [SerializeField]
        GameObject[] lifes;
        [SerializeField]
        GameObject destinyBox;

        /// <summary>
        /// Holds the tagged backgrounds sorted by x with the leftmost one removed, as
        /// RenderDistances leaves them.
        /// </summary>
        GameObject[] backgrounds;

        /// <summary>
        /// Copied from SingletonGameStorage inside RenderDistances; it decides whether distance
        /// sprites are shown or hidden.
        /// </summary>
        Mode gameMode;

        /// <summary>
        /// RenderDistances runs in Awake so the markers and finish box are placed before any Start
        /// in the scene runs.
        /// </summary>
        void Awake()
        {
            RenderDistances();
        }

        // Start is called before the first frame update
        void Start()
        {
            // These events are static, so the handlers stay registered across scene loads until
            // OnDestroy removes them; without that, a reload after death would keep calling into
            // the destroyed controller.
            FireCircle.OnPlayerDieEventHandler += OnPlayerDie;
            SmallFireCircle.OnPlayerDieEventHandler += OnPlayerDie;
            Fire.OnPlayerDieEventHandler += OnPlayerDie;
            DestinyBox.OnPlayerWinEventHandler += OnPlayerWin;
            Money.OnPlayerGetMoneyEventHandler += OnPlayerGetMoney;
            FireCircleLeft.OnPlayerJumpOverFireCircleLeftEventHandler += OnPlayerJumpOverFireCircle;
            GainScoreFire.OnPlayerJumpOverFireEventHandler += OnPlayerJumpOverFire;
            SingletonGameStorage.OnLifeUpEventHandler += OnLifeUp;
            playerRideLionScript = playerRideLion.GetComponent<PlayerRideLion>();
            // The music AudioSource is taken from this controller's own object, and its mute
            // follows the stored setting.
            audioBackground = GetComponent<AudioSource>();
            audioBackground.mute = SingletonGameStorage.instance.Mute;
            InitScore();
            InitLife();
        }

        /// <summary>
        /// Shows the stored score; with no storage instance the Text keeps whatever the scene gave
        /// it.
        /// </summary>
        void InitScore()
        {
            if (SingletonGameStorage.instance != null)
            {
                ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;
            }
        }

        /// <summary>
        /// Hides all seven life icons, then shows numLife - 1 of them, so the life in play has no
        /// icon; e.g. numLife 3 shows lifes[0] and lifes[1]. The lifes array needs at least seven
        /// entries.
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
            // FindGameObjectsWithTag must return at least one tile, because backgrounds[0] is read
            // below and the trimmed array has Length - 1 slots.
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


            // Tile i, counting from the nearest one after the dropped tile, gets 10 - i -
            // numberBGCollected; e.g. with 3 already collected the tiles read 7, 6, 5 and so on
            // from left to right. In Classic mode that number picks the sprite
            // Distance/distance70, Distance/distance60 and so on; in other modes the marker child
            // is hidden.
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

                // Every tile at zero or below moves the object tagged Destiny Box, so it ends up
                // at the last such tile in x order, the rightmost. It is offset from that tile's
                // marker by half its collider width and half its collider height.
                if (distanceToRender <= 0 && gameMode == Mode.Classic)
                {
                    // render cột đích tại background có distance bằng 0(hiển thị số 0 trên đỉnh cột).
                    GameObject destinyCol = GameObject.FindGameObjectWithTag("Destiny Box");
                    Vector3 pos = distance.transform.position;
                    pos.x = pos.x + (destinyCol.GetComponent<BoxCollider2D>().size.x / 2);
                    pos.y += (destinyCol.GetComponent<BoxCollider2D>().size.y / 2);
                    destinyCol.transform.position = pos;
                }
            }
        }

        void OnLifeUp()
        {
            if (SingletonGameStorage.instance != null)
            {
                // Shows the icon for the new count minus two, the last of the numLife - 1 that
                // InitLife shows; numLife 1 would index -1.
                lifes[SingletonGameStorage.instance.numLife - 2].SetActive(true);
            }
        }

        /// <summary>
        /// Challenge mode keeps a per-scene best score in PlayerPrefs under a key made of the HG
        /// prefix and the scene name, and raises it only when this run's score is higher.
        /// </summary>
        void OnPlayerDie()
        {
            playerRideLionScript.PlayerDie();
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
                // Lowering numberBGCollected before the reload means the reloaded RenderDistances
                // subtracts one less, so its markers start one step higher.
                SingletonGameStorage.instance.numberBGCollected--;
                SingletonGameStorage.instance.numLife--;
            }
            
            // Freezing time stops physics and scaled timers; the follow-up coroutines wait with
            // WaitForSecondsRealtime, so they still finish.
            Time.timeScale = 0;
            // Checked after the decrement: dying with numLife 1 leaves 0 and goes to GameOver.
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
            // timeScale is global, so it is restored before loading; otherwise the next scene
            // would start frozen.
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        IEnumerator LoadGameOver()
        {
            yield return new WaitForSecondsRealtime(5f);
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneName.GameOver.ToString());
        }
        void OnPlayerGetMoney()
        {
            // A coin adds 5 points and has the player script play its sound and float the +5
            // label; the fire jumps below add 1 point each.
            playerRideLionScript.PlayerGainMoney();
            if (SingletonGameStorage.instance != null)
            {
                SingletonGameStorage.instance.score += 5;
                ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;
            }
        }

        void OnPlayerJumpOverFire() {
            if (SingletonGameStorage.instance != null)
            {
                SingletonGameStorage.instance.score += 1;
                ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;
            }
        }

        void OnPlayerJumpOverFireCircle()
        {
            if (SingletonGameStorage.instance != null)
            {
                SingletonGameStorage.instance.score += 1;
                ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;
            }
        }

        void OnPlayerWin()
        {
            playerRideLionScript.PlayerWin();
            audioBackground.Stop();
            // Stops the camera following, then slides the player to the finish box's x at the
            // player's own height over 1 second, using the Move coroutine on Transform.
            mainCamera.GetComponent<CameraScript>().moveCamera = false;
            float time = 1.0f;
            Vector3 destination = destinyBox.transform.position;
            destination.y = playerRideLion.transform.position.y;
            StartCoroutine(playerRideLion.transform.Move(destination, time));

            StartCoroutine(LoadNextGameStage());
        }

        IEnumerator LoadNextGameStage()
        {
            // This is a scaled wait; time is not frozen on a win, so it lasts four seconds of
            // play.
            yield return new WaitForSeconds(4f);
            if (SingletonGameStorage.instance != null)
            {
                // Queues Stage2 in storage and clears the collected count so the next stage's
                // markers start again from 10. The game then goes through the loading scene.
                SingletonGameStorage.instance.currentScene = SceneName.Stage2;
                SingletonGameStorage.instance.numberBGCollected = 0;
            }
            SceneManager.LoadScene(SceneName.LoadingGame.ToString());
        }

        /// <summary>
        /// Removes the same eight handlers that Start adds; the two lists must be kept in step.
        /// </summary>
        void OnDestroy()
        {
            FireCircle.OnPlayerDieEventHandler -= OnPlayerDie;
            SmallFireCircle.OnPlayerDieEventHandler -= OnPlayerDie;
            Fire.OnPlayerDieEventHandler -= OnPlayerDie;
            DestinyBox.OnPlayerWinEventHandler -= OnPlayerWin;
            Money.OnPlayerGetMoneyEventHandler -= OnPlayerGetMoney;
            FireCircleLeft.OnPlayerJumpOverFireCircleLeftEventHandler -= OnPlayerJumpOverFireCircle;
            GainScoreFire.OnPlayerJumpOverFireEventHandler -= OnPlayerJumpOverFire;
            SingletonGameStorage.OnLifeUpEventHandler -= OnLifeUp;
        }
    }
}
