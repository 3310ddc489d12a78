/*
 * Plays the ways out of the game-over screen after the last life is lost, in Classic and in
 * Challenge stage 1.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : Play
{
    /// <summary>
    /// With one life left, touching Fire 1 kills. 5.1 seconds covers the five-second death wait, so
    /// the game-over screen is up when this returns.
    /// </summary>
    private static void LoseTheLastLife()
    {
        Storage.numLife = 1;
        Do("contact Charlie \"Fire 1\"", "wait 5.1");
    }

    [Fact]
    public void ClassicShowsTheScoreThenTheMenuWithTheScoreReset()
    {
        Classic();
        Do("contact Charlie Money");
        LoseTheLastLife();
        // Money is worth 5. Classic shows no ad panel, and after 1.5 s the menu has reset the
        // score to 0 and the lives to 4.
        Assert.Equal("5", TextOf("Score"));
        Assert.Null(GameObject.Find("AdsPanel"));
        Do("wait 1.5");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(0, Storage.score);
        Assert.Equal(4, Storage.numLife);
    }

    [Fact]
    public void ChallengeOffersALifeForFiveSecondsThenGoesToTheMenu()
    {
        Challenge(1);
        LoseTheLastLife();
        Assert.Equal("4", TextOf("Time"));
        Do("wait 4");
        Assert.Equal("0", TextOf("Time"));
        Do("wait 2.4");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void ATappedAdHoldsTheOfferUntilNo()
    {
        Challenge(1);
        LoseTheLastLife();
        Do("unityad ready", "unityad skipped", "tap Ads", "wait 6.5");
        Assert.Equal("GameOver", Scene);
        Do("tap No", "wait 1.5");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void AChallengeAdReplaysTheStageOnceOnly()
    {
        Challenge(1);
        LoseTheLastLife();
        // The ad's reward restarts Stage 1 with the one life. A second loss offers no ad panel.
        Do("unityad ready", "tap Ads", "wait 0.1");
        Assert.Equal("Stage1", Scene);
        Assert.Equal(1, Storage.numLife);
        LoseTheLastLife();
        Assert.Null(GameObject.Find("AdsPanel"));
        Do("wait 1.5");
        Assert.Equal("MainMenu", Scene);
    }
}
