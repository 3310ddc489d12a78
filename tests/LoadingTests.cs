/*
 * Checks the loading screen reached from the menu's Classic button: its stage, score, life and
 * countdown texts, the No button, and the ways a rewarded Unity ad or the interstitial fallback
 * add a life. The constructor taps Classic and waits 3 s, so each test starts on LoadingGame with
 * the countdown at 4.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoadingTests : Play
{
    public LoadingTests() => Do("tap Classic", "wait 3");

    [Fact]
    public void LoadingShowsStageScoreAndLivesThenCountsDownIntoTheStage()
    {
        Assert.Equal("Stage - 01", TextOf("Stage"));
        Assert.Equal("0", TextOf("Score"));
        Assert.Equal(4, LifeIcons);
        Assert.Equal("4", TextOf("Time"));
        // The countdown reaches 0 four seconds later. The stage follows between 6.4 and 6.6 s
        // after the loading screen opened.
        Do("wait 4");
        Assert.Equal("0", TextOf("Time"));
        Do("wait 2.4");
        Assert.Equal("LoadingGame", Scene);
        Do("wait 0.2");
        Assert.Equal("Stage1", Scene);
    }

    [Fact]
    public void NoGoesStraightOnWithoutALife()
    {
        Do("tap No", "wait 1.5");
        Assert.Equal("Stage1", Scene);
        Assert.Equal(4, Storage.numLife);
    }

    [Fact]
    public void AFinishedUnityAdAddsALifeOnTheNextFrameThenTheStage()
    {
        Do("unityad ready");
        // The button is invoked directly, so no frame passes. The two asserts around the
        // Engine.Frame call pin the life to the next frame.
        Get<Button>("Ads").onClick.Invoke();
        Assert.Equal(4, Storage.numLife);
        Engine.Frame();
        Assert.Equal(5, Storage.numLife);
        Do("wait 1.6");
        Assert.Equal("Stage1", Scene);
        Assert.Equal(4, LifeIcons);
    }

    [Theory]
    [InlineData("skipped")]
    [InlineData("failed")]
    public void ASkippedOrFailedUnityAdGivesNothing(string result)
    {
        Do("unityad ready", "unityad " + result, "tap Ads", "wait 6.5");
        Assert.Equal(4, Storage.numLife);
        Assert.Equal("LoadingGame", Scene);
    }

    [Fact]
    public void OfflineTheAdReportsItTriedThreeTimes()
    {
        // With the network off, the ad logs that three tries failed and grants nothing. The
        // countdown then still leads into Stage1.
        Do("network off", "unityad ready", "tap Ads");
        Assert.True(Logged("OnAdRewardTried3TimesFailedToLoadHandler"));
        Assert.Equal(4, Storage.numLife);
        Do("wait 6.5");
        Assert.Equal("Stage1", Scene);
    }

    [Fact]
    public void ALoadedInterstitialRewardsOnImpressionAndIsLoadedAgainAfterClose()
    {
        Debug.lines.Clear();
        // With no Unity ad ready, tapping Ads falls back to the interstitial. It logs its
        // impression, grants the life, and afterwards its last log is a new load.
        Do("tap Ads");
        Assert.True(Logged("The Unity ad is not Ready."));
        Assert.True(Logged("Interstitial ad logged impression."));
        Assert.Equal("Interstitial ad loaded.", Debug.lines.FindLast(l => l.StartsWith("Interstitial ad")));
        Assert.Equal(5, Storage.numLife);
    }

    [Fact]
    public void WithoutAnInterstitialTheFallbackOnlyStartsALoad()
    {
        // The preloaded ad is shown, and the load after its close finds no fill.
        Do("interstitial nofill", "tap Ads");
        Assert.True(Logged("Interstitial ad failed to load with error: No fill"));
        Debug.lines.Clear();
        Do("interstitial fill", "tap Ads");
        Assert.True(Logged("Ad not loaded. Click load to request an ad."));
        Assert.True(Logged("Interstitial ad loaded."));
        Assert.False(Logged("Interstitial ad logged impression."));
        Assert.Equal(5, Storage.numLife);
    }
}
