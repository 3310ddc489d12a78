/*
 * Holds the game state that survives scene loads: current stage and mode, mute flag, score, lives
 * and collected-background count. The first instance to wake becomes the static instance and is
 * kept across loads. Any later copy destroys its own GameObject, so every other script reads and
 * writes this one object. The first time PlayerPrefs lacks its marker key, it also seeds the five
 * high-score keys with 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SingletonGameStorage : MonoBehaviour
{
    #region Variables
    public static SingletonGameStorage instance;

    public SceneName currentScene;
    public Mode currentMode;

    /// <summary>
    /// Number of life icons the display loops walk; every lifes array needs at least this many
    /// entries.
    /// </summary>
    public const int MAX_LIFE = 7;

    public bool Mute = false;

    public bool ShowedAds;

    private AudioSource audioSource;

    public delegate void LifeUp();
    /// <summary>
    /// A static event outlives scenes, so subscribers must remove their handlers when destroyed, as
    /// GameStage5Controller does.
    /// </summary>
    public static event LifeUp OnLifeUpEventHandler;

    [SerializeField]
    private AudioClip lifeUpClip;

    public int score = 0;
    public int numberBGCollected = 0;
    public int numLife = 4;
    #endregion

    #region Init
    void Awake()
    {
        MakeASingleton();
    }

    void MakeASingleton()
    {
        // When a scene holding its own copy is loaded again, that copy destroys itself, so the
        // kept instance's score and lives are not reset.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            audioSource = GetComponent<AudioSource>();
            instance = this;
            DontDestroyOnLoad(gameObject);
            IsGameStartForTheFistTime();
        }
    }
    #endregion

    #region Event Callback

    public void _ResetScore()
    {
        numLife = 4;
        score = 0;
        numberBGCollected = 0;
    }

    void IsGameStartForTheFistTime()
    {
        // The marker key makes this run once, so later launches keep the saved high scores.
        if (!PlayerPrefs.HasKey("IsGameStartForTheFistTime"))
        {
            PlayerPrefs.SetInt("IsGameStartForTheFistTime", 0);
            PlayerPrefs.SetInt("HG" + SceneName.Stage1.ToString(), 0);
            PlayerPrefs.SetInt("HG" + SceneName.Stage2.ToString(), 0);
            PlayerPrefs.SetInt("HG" + SceneName.Stage3.ToString(), 0);
            PlayerPrefs.SetInt("HG" + SceneName.Stage4.ToString(), 0);
            PlayerPrefs.SetInt("HG" + SceneName.Stage5.ToString(), 0);
        }
    }

    #endregion
}
