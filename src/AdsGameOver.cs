/*
 * On game over, offers a rewarded ad with a countdown, but only in Challenge mode and only while
 * the storage singleton says no ad has been shown yet; otherwise it goes straight back to the main
 * menu through the GameOver component on the same object. Start sets the counter, picks the path,
 * then subscribes to the ad singleton's events. A completed ad adds a life, marks the offer as
 * used and reloads the current scene. A closed ad, the No button or an expired countdown all end
 * in GameOver.LoadMainMenu.
 */
using UnityEngine;
using UnityEngine.U2D;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class AdsGameOver : MonoBehaviour
{
    [Space (10)]
    [SerializeField]
    private GameObject AdsPanel;

	[Space (10)]
	[SerializeField]
	private Text timeText;
	
	/// <summary>
	/// Seconds left on the offer; set to 5 in Start and lowered once per tick of ReduceTime.
	/// </summary>
	private int timeads;
	private bool ShowedAd;

    // Use this for initialization
    private void Start()
    {
		timeads = 5;

		InitAds();

		SetUpAds ();
	}

	private void SetUpAds()
	{
		MelreNiaAds.Instance.OnAdRewardClosed += OnAdRewardClosedHandler;
        MelreNiaAds.Instance.OnAdRewardRewardedAndClose += OnAdRewardRewardedAndCloseHandler;
        MelreNiaAds.Instance.OnAdRewardTried3TimesFailedToLoad += OnAdRewardTried3TimesFailedToLoadHandler;
        MelreNiaAds.Instance.OnAdRewardFacebookFailedWithNofill += OnAdRewardFacebookFailedWithNofillHandler;

	}

	private void InitAds()
	{
		if (!SingletonGameStorage.instance.ShowedAds) 
		{
			if (SingletonGameStorage.instance.currentMode == Mode.Challenge) {
		        AdsPanel.SetActive (true);
		        StartCoroutine (ReduceTime ());
			} else {
				StartCoroutine(base.GetComponent<GameOver>().LoadMainMenu());
			}
		}else {
			StartCoroutine(base.GetComponent<GameOver>().LoadMainMenu());
		}
	}

    IEnumerator ReduceTime()
    {
        // Ticks only while the panel is visible and no ad is running. The first tick runs at once,
        // so with timeads at 5 the text shows 4, 3, 2, 1 and 0 over four seconds, and the sixth
        // tick (-1) leaves for the menu; later ticks fall below -1 and do nothing.
        if (AdsPanel.activeInHierarchy && !ShowedAd)
        {
            timeads--;
            Debug.Log(timeads + string.Empty);

            if (timeads >= 0)
            {
                timeText.text = timeads + string.Empty;
            }
            else if (timeads == -1)
            {
                Debug.Log("Time Reduce");
                _NoButton();
            }
        }
        else
        {
            StopCoroutine(ReduceTime());
        }
        yield return new WaitForSeconds(1);

        // After a one-second wait, each tick starts a fresh coroutine whichever branch ran above,
        // so the loop keeps going.
        StartCoroutine(ReduceTime());
    }

    public void _AdsButton()
    {
        // The countdown holds while the ad runs.
        ShowedAd = true;
        MelreNiaAds.Instance.ShowReward();
    }

    private void AdsReward()
    {
        SingletonGameStorage.instance.numLife += 1;
        // Setting ShowedAds makes InitAds skip the offer on the next game over.
        SingletonGameStorage.instance.ShowedAds = true;
        SceneManager.LoadScene(SingletonGameStorage.instance.currentScene.ToString());
    }

    public void _NoButton()
    {
		StartCoroutine(base.GetComponent<GameOver>().LoadMainMenu());
    }

    void OnAdRewardClosedHandler(object sender, System.EventArgs e) 
    {
        Debug.Log("OnAdRewardClosedHandler");

		// An ad closed without a reward is handled like pressing No.
		UnityThread.executeInUpdate (_NoButton);
    }

    void OnAdRewardRewardedAndCloseHandler(object sender, System.EventArgs e) 
    {
        Debug.Log("OnAdRewardRewardedAndCloseHandler");

		UnityThread.executeInUpdate (AdsReward);
    }

    void OnAdRewardTried3TimesFailedToLoadHandler(object sender, AdRewardTried3TimesFailedToLoad e) 
    {
        Debug.Log("OnAdRewardTried3TimesFailedToLoadHandler");
        // No ad could be shown, so the countdown goes on.
        ShowedAd = false;
    }

    void OnAdRewardFacebookFailedWithNofillHandler(object sender, AdRewardFacebookFailedWithNofill e) 
    {
        Debug.Log("OnAdRewardFacebookFailedWithNofillHandler");
    }

	void OnDestroy()
	{
        // Removes the same four handlers added in SetUpAds, so ad events raised after this object
        // is gone do not reach it.
        MelreNiaAds.Instance.OnAdRewardClosed -= OnAdRewardClosedHandler;
        MelreNiaAds.Instance.OnAdRewardRewardedAndClose -= OnAdRewardRewardedAndCloseHandler;
        MelreNiaAds.Instance.OnAdRewardTried3TimesFailedToLoad -= OnAdRewardTried3TimesFailedToLoadHandler;
        MelreNiaAds.Instance.OnAdRewardFacebookFailedWithNofill -= OnAdRewardFacebookFailedWithNofillHandler;
	}


}
