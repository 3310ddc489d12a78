/*
 * Keeps one persistent ad manager that serves rewarded ads from Unity Ads and falls back to an
 * Audience Network interstitial. Start begins loading the interstitial when a network is
 * reachable. ShowReward tries the Unity rewarded placement first and shows the interstitial only
 * when Unity Ads is not ready. Both paths raise OnAdRewardRewardedAndClose with the same one-unit
 * reward. The fbInterstitialIsLoaded flag decides whether the interstitial is shown or reloaded.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using AudienceNetwork;


public class MelreNiaAds : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and kept while the app runs; other classes reach it through Instance.
    /// </summary>
    static MelreNiaAds instance = null;
    bool rewardedFlag;

    /// <summary>
    /// Unity creates the component itself; the private constructor stops other classes from calling
    /// new on it.
    /// </summary>
    private MelreNiaAds()
    {
    }

    public static MelreNiaAds Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        _MakeSingleInstance();
    }
    /// <summary>
    /// The first instance keeps itself across scene loads; any later copy, for example one placed
    /// again in a reloaded scene, removes its own GameObject, so Instance keeps pointing at the
    /// first one.
    /// </summary>
    void _MakeSingleInstance()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // This one-argument call resolves to Unity's Object.Destroy, not to the parameterless
            // Destroy method declared further down.
            Destroy(gameObject);
        }
    }
    void Start()
    {
        SetUpAds();
    }
    void SetUpAds()
    {
        UnityThread.initUnityThread();
        InitReward();
    }


    public event EventHandler<EventArgs> OnAdRewardLoaded;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdRewardFailedToLoad;
    public event EventHandler<AdRewardTried3TimesFailedToLoad> OnAdRewardTried3TimesFailedToLoad;
    public event EventHandler<AdRewardFacebookFailedWithNofill> OnAdRewardFacebookFailedWithNofill;
    public event EventHandler<EventArgs> OnAdRewardOpening;
    public event EventHandler<EventArgs> OnAdRewardStarted;
    public event EventHandler<EventArgs> OnAdRewardClosed;
    public event EventHandler<Reward> OnAdRewardRewarded;
    public event EventHandler<EventArgs> OnAdRewardLeavingApplication;
    public event EventHandler<Reward> OnAdRewardRewardedAndClose;

    public event EventHandler<EventArgs> OnAdBannerLoaded;
    public event EventHandler<AdFailedToLoadEventArgs> OnAdBannerFailedToLoad;

    #region Reward Video
    #region setup FBReward Video

    public void InitReward()
    {
        // When offline nothing is loaded here; a later ShowReward that falls back to the
        // interstitial starts the load then.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            LoadInterstitial();
        }
    }
    void LoadInterstitial()
    {
        LoadfbInterstitialVideo();
    }
    #endregion

    public void ShowReward()
    {
        // Offline, no ad is tried: the tried-3-times event is raised with a fixed message and the
        // method returns.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            if (OnAdRewardTried3TimesFailedToLoad != null)
            {
                AdRewardTried3TimesFailedToLoad args = new AdRewardTried3TimesFailedToLoad();
                args.Message = "On AdReward Tried 3 Times Failed To Load";
                OnAdRewardTried3TimesFailedToLoad(this, args);
            }
            return;
        }
        retryLoadRewardAds = 0;
        // The stored index rotates through 0 to 2. With no saved value a random start is picked,
        // since Random.Range with ints excludes 3. For example, a saved 2 takes case 2, becomes 3
        // and is saved as 3 % 3 = 0.
        rewardIndex = PlayerPrefs.GetInt("RewardIndex", -1);
        if (rewardIndex == -1)
        {
            rewardIndex = UnityEngine.Random.Range(0, 3);
        }
        // Every branch advances the stored index and calls ShowRewardedUnityAds; they differ only
        // in the value saved.
        switch (rewardIndex)
        {
            case 0:
                rewardIndex++;
                PlayerPrefs.SetInt("RewardIndex", rewardIndex % 3);
                ShowRewardedUnityAds();
                break;
            case 1:
                rewardIndex++;
                PlayerPrefs.SetInt("RewardIndex", rewardIndex % 3);
                ShowRewardedUnityAds();
                break;
            case 2:
                rewardIndex++;
                PlayerPrefs.SetInt("RewardIndex", rewardIndex % 3);
                ShowRewardedUnityAds();
                break;
        }
    }
    #region FB Reward

    public static string FACEBOOK_BANNER_PLACEMENT_ID = "";
    /// <summary>
    /// Placement used for every interstitial that LoadfbInterstitialVideo creates.
    /// </summary>
    public static string FACEBOOK_INTERSTITIAL_PLACEMENT_ID = "YOUR_INTERSTITIAL_PLACEMENT_ID";

    private AudienceNetwork.InterstitialAd interstitialAd;
    /// <summary>
    /// True only between a successful load and the next show, impression or close;
    /// ShowfbInterstitialVideo shows the ad only when it is true.
    /// </summary>
    private bool fbInterstitialIsLoaded;

    public void LoadfbInterstitialVideo()
    {
        Debug.Log("Interstitial LoadfbInterstitialVideo.");
        // The previous ad is disposed before a new one is made, so only one interstitial object is
        // held at a time.
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
            fbInterstitialIsLoaded = false;
        }
        interstitialAd = new AudienceNetwork.InterstitialAd(FACEBOOK_INTERSTITIAL_PLACEMENT_ID);
        interstitialAd.Register(this.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = delegate ()
        {
            Debug.Log("Interstitial ad loaded.");

            fbInterstitialIsLoaded = true;

            EventArgs args = new EventArgs();
            if (OnAdRewardLoaded != null)
            {
                OnAdRewardLoaded(this, args);
            }


        };
        interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
            Debug.Log("Interstitial ad failed to load with error: " + error);
            // Only a "No fill" error clears the flag; other errors leave it as it was before the
            // failure.
            if (error == "No fill")
            {
                fbInterstitialIsLoaded = false;
            }

            if (OnAdRewardFailedToLoad != null)
            {
                AdFailedToLoadEventArgs args = new AdFailedToLoadEventArgs()
                {
                    Message = "Unity Facebook Ads Fail with error: " + error
                };
                OnAdRewardFailedToLoad(this, args);
            }
        };
        interstitialAd.InterstitialAdWillLogImpression = delegate ()
        {
            Debug.Log("Interstitial ad logged impression.");



            #region FB show ok
            // The reward is granted when the impression is logged, not when the ad closes, with an
            // amount of 1.
            Reward args = new Reward()
            {
                Type = "MelreNia reward",
                Amount = 1
            };
            if (OnAdRewardRewardedAndClose != null)
            {
                OnAdRewardRewardedAndClose(this, args);
            }
            #endregion
            // Cleared so the same ad cannot be shown twice; a new load is needed first.
            fbInterstitialIsLoaded = false;

        };

        // Ad callbacks  
        interstitialAd.InterstitialAdDidClick = delegate ()
        {
            Debug.Log("Interstitial ad clicked.");
        };

        interstitialAd.interstitialAdDidClose = delegate ()
        {
            Debug.Log("Interstitial video ad did close.");
            // After Destroy() sets the field to null, a late close does not start a new load.
            if (interstitialAd != null)
            {
                fbInterstitialIsLoaded = false;

                // Reloading here creates a fresh ad object, so one is ready for the next fallback.
                LoadfbInterstitialVideo();
            }


        };

        // Initiate the request to load the ad.
        interstitialAd.LoadAd();
    }
    public void ShowfbInterstitialVideo()
    {
        // Showing clears the flag straight away; the reward then comes from the impression
        // callback.
        if (fbInterstitialIsLoaded == true)
        {
            Debug.Log("Interstitial showing...");
            interstitialAd.Show();
            fbInterstitialIsLoaded = false;
        }
        else
        {
            Debug.Log("Ad not loaded. Click load to request an ad.");
            // When not loaded, nothing is shown and no reward event is raised on this call; a load
            // is started for the next attempt.
            LoadfbInterstitialVideo();
        }
    }

    #endregion
    #region Unity Ads
    public void ShowRewardedUnityAds()
    {
        // "rewardedVideo" is the Unity Ads placement id used for both the ready check and the
        // show.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Debug.Log("The Unity ad is Ready.");
            ShowOptions options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            Debug.Log("The Unity ad is not Ready.");
            // Unity Ads not ready, so the interstitial is shown instead, or loaded if it is not
            // ready either.
            ShowfbInterstitialVideo();
        }
    }

    /// <summary>
    /// Only Finished raises the reward event; Skipped and Failed only log.
    /// </summary>
    private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                Debug.Log("The Unity ad was successfully shown.");

                #region Unity show finished ok
                Reward args = new Reward()
                {
                    Type = "MelreNia reward",
                    Amount = 1
                };
                if (OnAdRewardRewardedAndClose != null)
                {
                    OnAdRewardRewardedAndClose(this, args);
                }
                #endregion
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    #endregion



    public void Destroy()
    {
        // Disposing and setting the field to null also stops the close callback from loading
        // again.
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
            interstitialAd = null;
        }
    }


    /// <summary>
    /// Overwritten from PlayerPrefs on each ShowReward call; after the switch it holds the value
    /// before the % 3 wrap.
    /// </summary>
    int rewardIndex = 0;

    int retryLoadRewardAds = 0;
    #endregion
}
