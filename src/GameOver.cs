/*
 * Shows the final score from the storage singleton on the game-over screen and provides
 * LoadMainMenu, a coroutine other components start to return to the menu.
 */
using UnityEngine;
using UnityEngine.U2D;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{

	[SerializeField]
	private Text ScoreTxt;

    // Use this for initialization
    private void Start()
    {
        InitScore();
    }

	private void InitScore()
	{
		if (SingletonGameStorage.instance != null) {
			ScoreTxt.text = string.Empty + SingletonGameStorage.instance.score;

		}
	}

    public IEnumerator LoadMainMenu()
    {
        // The score is reset and the MainMenu scene loaded only after a 1.5-second pause.
        yield return new WaitForSeconds(1.5f);

		SingletonGameStorage.instance._ResetScore();

		if (SingletonGameStorage.instance != null) {
			SceneManager.LoadScene (SceneName.MainMenu.ToString());
		}
    }
}
