/*
 * Exercises the main menu: the high-score texts read from PlayerPrefs, the sound toggle, the
 * Classic button's delayed start, and the Challenge stage grid with its Back button. Play's
 * constructor has already loaded MainMenu, so each test begins there.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuShowsTheSeededHighScoresAndStartsEachVisitAtScoreZero()
    {
        // HGStage5 exists before any test writes it, so the keys are seeded. A seeded stage shows
        // 0 and stage 3 shows the 7 set here.
        Assert.True(PlayerPrefs.HasKey("HGStage5"));
        PlayerPrefs.SetInt("HGStage3", 7);
        Storage.score = 9;
        Reload("MainMenu");
        Assert.Equal("HighScore: 7", TextOf("HighScore 3"));
        Assert.Equal("HighScore: 0", TextOf("HighScore 5"));
        Assert.Equal("SoundOn", Get<Image>("Sound").sprite.name);
        Assert.Equal(0, Storage.score);
    }

    [Fact]
    public void MuteSwapsTheSpriteAndMutesTheStage()
    {
        Do("tap Sound");
        Assert.Equal("SoundOff", Get<Image>("Sound").sprite.name);
        Assert.True(Get<AudioSource>("MainMenu").mute);
        Classic();
        Assert.True(Get<AudioSource>("GameController").mute);
        Assert.True(Get<AudioSource>("Charlie").mute);
    }

    [Fact]
    public void ClassicLoadsStageOneAfterThreeSecondsAndIgnoresASecondTap()
    {
        // The second tap changes nothing. Only one click sound plays, and the scene changes 3 s
        // after the first tap.
        Do("tap Classic", "tap Classic", "wait 2.9");
        Assert.Equal("MainMenu", Scene);
        Assert.Single(Get<AudioSource>("MainMenu").played);
        Assert.True(Get<Animator>("Classic").GetBool("Play"));
        Do("wait 0.1");
        Assert.Equal("LoadingGame", Scene);
        Assert.Equal(SceneName.Stage1, Storage.currentScene);
        Assert.Equal(Mode.Classic, Storage.currentMode);
    }

    [Fact]
    public void ChallengeOpensTheGridAndTheLastStageLoadsWithOneLife()
    {
        // The grid is absent at 1.9 s and present at 2 s, which is why Challenge() waits 2 s
        // before tapping a stage.
        Do("tap Challenge", "wait 1.9");
        Assert.Null(GameObject.Find("GridStage"));
        Do("wait 0.1", "tap Stage5");
        Assert.Null(GameObject.Find("MenuPanel"));
        Assert.True(Get<Animator>("Stage5").GetBool("Play"));
        Assert.False(Get<Animator>("Stage4").GetBool("Play"));
        Do("wait 3");
        Assert.Equal("Stage - 05", TextOf("Stage"));
        Assert.Equal(Mode.Challenge, Storage.currentMode);
        Assert.Equal(1, LifeIcons);
    }

    [Fact]
    public void BackReloadsTheMenu()
    {
        Do("tap Challenge", "wait 2", "tap Back", "wait 0.1");
        Assert.NotNull(GameObject.Find("MenuPanel"));
        Assert.Null(GameObject.Find("ChallengePanel"));
    }
}
