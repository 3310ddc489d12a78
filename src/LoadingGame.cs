/*
 * Fills the loading screen with the stage number, score and life icons taken from the persistent
 * SingletonGameStorage, and supplies the delayed scene load that AdsLoading starts. Start runs
 * InitStage, InitScore and InitLife once. LoadGame is a coroutine that waits 1.5 scaled seconds
 * and then loads the scene whose name matches currentScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingGame : MonoBehaviour {

    #region variable
    [SerializeField] private Text ScoreTxt;
    [SerializeField] private Text StageTxt;
    [SerializeField] private GameObject[] lifes;
    #endregion


    // Use this for initialization
    public void Start()
    {
        InitGame();
    }
	
    void InitGame()
    {      
        InitStage();

        InitScore();

        InitLife();
    }

  
    void InitStage()
    {
        if (SingletonGameStorage.instance != null)
        {
            int index = 0;
            switch (SingletonGameStorage.instance.currentScene)
            {
                case SceneName.Stage1:
                    index = 1;
                    break;

                case SceneName.Stage2:
                    index = 2;
                    break;

                case SceneName.Stage3:
                    index = 3;
                    break;

                case SceneName.Stage4:
                    index = 4;
                    break;

                case SceneName.Stage5:
                    index = 5;
                    break;
            }

            // Stage3 gives "Stage - 03"; a scene outside Stage1–Stage5 keeps index 0 and gives
            // "Stage - 00".
            StageTxt.text = "Stage - " + "0" + index;
        }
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
        // Challenge mode resets lives to 1 every time this screen starts, whatever count was
        // carried over.
        if(SingletonGameStorage.instance.currentMode == Mode.Challenge)
        {
            SingletonGameStorage.instance.numLife = 1;
        }


        // lifes needs at least MAX_LIFE (7) entries. All of them are hidden first, then the first
        // numLife are shown, e.g. numLife 4 shows lifes[0] to lifes[3].
        for (int i = 0; i < SingletonGameStorage.MAX_LIFE; i++)
        {
            lifes[i].SetActive(false);
        }
        if (SingletonGameStorage.instance != null)
        {
            for (int i = 0; i < SingletonGameStorage.instance.numLife; i++)
            {
                lifes[i].SetActive(true);
            }
        }
    }


    public IEnumerator LoadGame()
    {
        yield return new WaitForSeconds(1.5f);
        if (SingletonGameStorage.instance != null)
        {
            // Scene names must equal SceneName member names, e.g. Stage3 loads the scene named
            // "Stage3".
            SceneManager.LoadScene(SingletonGameStorage.instance.currentScene.ToString());
        }
    }
}
