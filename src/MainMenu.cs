/*
 * Runs the title screen. It resets the score, shows the saved high score for each of the five
 * stages, mirrors the persistent mute flag on the sound button and audio source, and starts a run.
 * Classic always begins at Stage1, while the challenge panel lets the player pick a stage in
 * Challenge mode. Both routes play a sound and a button animation, wait three seconds, store the
 * stage in SingletonGameStorage.currentScene and load the LoadingGame scene, which reads it back.
 * startedGame keeps a second press from starting another load during that wait.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private AudioClip chooseGame;

    [SerializeField]
    private Button btnClassic;

    [SerializeField]
    private Button btnChallenge;

    /// <summary>
    /// Cached in Start; the other buttons fetch their Animator when pressed.
    /// </summary>
    Animator btnClassicAnim;

    [SerializeField]
    private GameObject menuPanel;

    [SerializeField]
    private GameObject challengePanel;

    [SerializeField]
    private GameObject GridStage;

    [SerializeField]
    private GameObject soundButton;

    [SerializeField]
    private Sprite SoundOn;

    [SerializeField]
    private Sprite SoundOff;

    [Space(10)]
    [SerializeField]
    private Text hgtext1;

    [Space(10)]
    [SerializeField]
    private Text hgtext2;

    [Space(10)]
    [SerializeField]
    private Text hgtext3;

    [Space(10)]
    [SerializeField]
    private Text hgtext4;

    [Space(10)]
    [SerializeField]
    private Text hgtext5;

    /// <summary>
    /// Set by LoadLoadingGame and _StageButton and never cleared in this scene, so after a start
    /// the start, back, challenge and stage buttons stop acting.
    /// </summary>
    bool startedGame = false;

	// Use this for initialization
	void Start () 
    {     
        btnClassicAnim = btnClassic.GetComponent<Animator>();
        // Each run begun from this menu starts at score 0; lives and collected backgrounds are not
        // touched here.
        SingletonGameStorage.instance.score = 0;
        _InitHighScore();

        if (SingletonGameStorage.instance.Mute)
        {
            soundButton.GetComponent<Image>().sprite =  SoundOff;
        }
        else
        {
            soundButton.GetComponent<Image>().sprite = SoundOn;
        }
        audioSource.mute = SingletonGameStorage.instance.Mute;
	}

    void _InitHighScore()
    {
        // Keys are "HG" plus the enum name, e.g. "HGStage1". These are the same keys
        // SingletonGameStorage seeds and GameStage5Controller raises, and GetInt returns 0 for a
        // missing key.
        hgtext1.text = "HighScore: " + PlayerPrefs.GetInt("HG" + SceneName.Stage1.ToString()) + string.Empty;
        hgtext2.text = "HighScore: " + PlayerPrefs.GetInt("HG" + SceneName.Stage2.ToString()) + string.Empty;
        hgtext3.text = "HighScore: " + PlayerPrefs.GetInt("HG" + SceneName.Stage3.ToString()) + string.Empty;
        hgtext4.text = "HighScore: " + PlayerPrefs.GetInt("HG" + SceneName.Stage4.ToString()) + string.Empty;
        hgtext5.text = "HighScore: " + PlayerPrefs.GetInt("HG" + SceneName.Stage5.ToString()) + string.Empty;
    }

    public void LoadLoadingGame()
    {
        if(startedGame == false)
        {
            startedGame = true;

            audioSource.PlayOneShot(chooseGame);
            btnClassicAnim.SetTrigger("Play");

            SingletonGameStorage.instance.currentMode = Mode.Classic;
            StartCoroutine(LoadGame(SceneName.Stage1));
        }

    }

    /// <summary>
    /// currentScene changes only after the 3 s scaled wait, just before the LoadingGame scene loads
    /// and reads it in its Start.
    /// </summary>
    IEnumerator LoadGame(SceneName name)
    {
        yield return new WaitForSeconds(3);
        if (SingletonGameStorage.instance != null)
        {
            SingletonGameStorage.instance.currentScene = name;
        }
        SceneManager.LoadScene(SceneName.LoadingGame.ToString());
    }

    /// <summary>
    /// Swaps the menu panel for the stage-selection panel after a 2 s scaled wait.
    /// </summary>
    IEnumerator LoadChallenge()
    {
        yield return new WaitForSeconds(2);

        menuPanel.SetActive(false);
        challengePanel.SetActive(true);
    }

    /// <summary>
    /// Does not set startedGame, so it can be pressed again, and each press starts another panel
    /// swap.
    /// </summary>
    public void _ChallengeButton()
    {
        if (startedGame == false)
        {
            audioSource.PlayOneShot(chooseGame);
            btnChallenge.GetComponent<Animator>().SetTrigger("Play");

            StartCoroutine(LoadChallenge());
        }
    }

    public void _BackButton()
    {
        if(startedGame == false)
        {
            SceneManager.LoadScene("MainMenu");
        }
    }

    /// <summary>
    /// Example: stage 3 animates child 2 and loads Stage3; stage 0 or 9 animates nothing and falls
    /// back to Stage1.
    /// </summary>
    public void _StageButton(int stage)
    {
        if(startedGame == false)
        {
            startedGame = true;
            audioSource.PlayOneShot(chooseGame);
            // GetChild is zero-based, so stage N animates child N - 1.
            if (stage > 0 && stage <= GridStage.transform.childCount)
            {
                GridStage.transform.GetChild(stage - 1).GetComponent<Animator>().SetTrigger("Play");
            }

            SceneName name;
            switch (stage)
            {
                case 2:
                    name = SceneName.Stage2;
                    break;

                case 3:
                    name = SceneName.Stage3;
                    break;

                case 4:
                    name = SceneName.Stage4;
                    break;

                case 5:
                    name = SceneName.Stage5;
                    break;

                default:
                    name = SceneName.Stage1;
                    break;
            }
            // LoadingGame.InitLife then sets numLife to 1 for this mode.
            SingletonGameStorage.instance.currentMode = Mode.Challenge;
            StartCoroutine(LoadGame(name));
        }
    }

    /// <summary>
    /// Toggles the flag in the singleton so it carries into later scenes, then updates this scene's
    /// audio and icon to match.
    /// </summary>
    public void _MuteButton()
    {
        SingletonGameStorage.instance.Mute = !SingletonGameStorage.instance.Mute;
        audioSource.mute = SingletonGameStorage.instance.Mute;
        if(SingletonGameStorage.instance.Mute)
        {
            soundButton.GetComponent<Image>().sprite = SoundOff;
        }
        else
        {
            soundButton.GetComponent<Image>().sprite = SoundOn;
        }
        
    }
	
}
