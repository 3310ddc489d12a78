/*
 * Shows a stage-specific ad offer with a countdown, then loads the current stage through
 * LoadingGame.LoadGame on the same GameObject. Start picks the panel image from
 * SingletonGameStorage.currentScene, starts a chain of one-second ticks and subscribes to four
 * MelreNiaAds reward events, which OnDestroy removes again. When the countdown runs out, _NoButton
 * loads the stage. Tapping the ad button holds the countdown. A rewarded close then grants one
 * extra life and loads the stage, while three failed loads let the countdown continue.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AdsLoading : MonoBehaviour
{

    [Space(10)]
    [SerializeField]
    private GameObject AdsPanel;


    [Space(10)]
    [SerializeField]
    private Image AdsImg;

    [SerializeField]
    private Sprite stage2;

    [SerializeField]
    private Sprite stage3;

    [SerializeField]
    private Sprite stage4;

    [SerializeField]
    private Sprite stage5;

    [Space(10)]
    [SerializeField]
    private Text timeText;


    /// <summary>
    /// Seconds left on the offer: 5 at Start, reaching -1 when the offer expires.
    /// </summary>
    private int timeads;

    /// <summary>
    /// Set by _AdsButton and cleared only by the three-failures handler; while true, ticks leave
    /// timeads unchanged.
    /// </summary>
    private bool ShowedAd;

    void Start()
    {
        // Must be set before InitAds, because the first tick runs at once and decrements it, so
        // the first number shown is 4.
        timeads = 5;

        InitAds();

        SetUpAds();
    }

    void SetUpAds()
    {
		// The handlers are attached to the shared MelreNiaAds.Instance, so OnDestroy must detach
		// the same four; otherwise the ad object keeps calling a destroyed panel.
		MelreNiaAds.Instance.OnAdRewardClosed += OnAdRewardClosedHandler;
		MelreNiaAds.Instance.OnAdRewardRewardedAndClose += OnAdRewardRewardedAndCloseHandler;
		MelreNiaAds.Instance.OnAdRewardTried3TimesFailedToLoad += OnAdRewardTried3TimesFailedToLoadHandler;
		MelreNiaAds.Instance.OnAdRewardFacebookFailedWithNofill += OnAdRewardFacebookFailedWithNofillHandler;
    }

    void InitAds()
    {
        SceneName currentScene = SingletonGameStorage.instance.currentScene;

        // Show Ads
        AdsPanel.SetActive(true);



        // Stage1 reuses the stage2 sprite; any other scene leaves the image as it is set in the
        // scene.
        if (currentScene == SceneName.Stage2 || currentScene == SceneName.Stage1)
        {
            AdsImg.sprite = stage2;
        }

        if (currentScene == SceneName.Stage3)
        {
            AdsImg.sprite = stage3;
        }

        if (currentScene == SceneName.Stage4)
        {
            AdsImg.sprite = stage4;
        }

        if (currentScene == SceneName.Stage5)
        {
            AdsImg.sprite = stage5;
        }

        StartCoroutine(ReduceTime());
    }

    /// <summary>
    /// One tick per run: each run waits one second and then starts the next run. From 5 the text
    /// shows 4 at once, then 3, 2, 1 and 0 a second apart, and at -1 (about five seconds in)
    /// _NoButton fires once. Later values below -1 do nothing. While the panel is hidden or
    /// ShowedAd is true, timeads is left alone but the chain keeps ticking.
    /// </summary>
    IEnumerator ReduceTime()
    {
        if (AdsPanel.activeInHierarchy && !ShowedAd)
        {
            timeads--;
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
        StartCoroutine(ReduceTime());

    }



    public void _AdsButton()
    {
		// The countdown holds while the ad runs.
		ShowedAd = true;
		MelreNiaAds.Instance.ShowReward();
    }

    /// <summary>
    /// The extra life is added before the load. LoadingGame.InitLife runs in its own Start, so in
    /// Challenge mode the life is added on top of the 1 it set there.
    /// </summary>
    void AdsReward()
    {
		SingletonGameStorage.instance.numLife += 1;
		StartCoroutine(GetComponent<LoadingGame>().LoadGame());
    }

    /// <summary>
    /// Reached when the countdown hits -1 and callable directly; both routes wait the 1.5 s delay
    /// in LoadGame.
    /// </summary>
    public void _NoButton()
    {
        StartCoroutine(GetComponent<LoadingGame>().LoadGame());
    }

    // OnAdRewardClosedHandler: Sent when ad is closed without reward.
    void OnAdRewardClosedHandler(object sender, System.EventArgs e)
    {
		UnityEngine.Debug.Log("OnAdRewardClosedHandler");

	}

    // OnAdRewardRewardedAndCloseHandler: Sent when ad is closed with reward.
    void OnAdRewardRewardedAndCloseHandler(object sender, System.EventArgs e)
    {

		UnityEngine.Debug.Log("OnAdRewardRewardedAndCloseHandler");
		UnityThread.executeInUpdate(() =>
			{
				AdsReward();

			}
				);
	}

    // OnAdRewardTried3TimesFailedToLoadHandler: Sent when ad is failed to load 3 times.
    void OnAdRewardTried3TimesFailedToLoadHandler(object sender, AdRewardTried3TimesFailedToLoad e)
    {
		UnityEngine.Debug.Log("OnAdRewardTried3TimesFailedToLoadHandler");
		// No ad could be shown, so the countdown goes on.
		ShowedAd = false;

	}

    // OnAdRewardFacebookFailedWithNofillHandler: Sent when ad is failed to load with nofill when showing additional network interstitial.
    void OnAdRewardFacebookFailedWithNofillHandler(object sender, AdRewardFacebookFailedWithNofill e)
    {
		UnityEngine.Debug.Log("OnAdRewardFacebookFailedWithNofillHandler");
	}


	void OnDestroy()
	{
		MelreNiaAds.Instance.OnAdRewardClosed -= OnAdRewardClosedHandler;
		MelreNiaAds.Instance.OnAdRewardRewardedAndClose -= OnAdRewardRewardedAndCloseHandler;
		MelreNiaAds.Instance.OnAdRewardTried3TimesFailedToLoad -= OnAdRewardTried3TimesFailedToLoadHandler;
		MelreNiaAds.Instance.OnAdRewardFacebookFailedWithNofill -= OnAdRewardFacebookFailedWithNofillHandler;
	}
}
