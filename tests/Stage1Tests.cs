/*
 * Plays Stage 1 through contacts, held keys and waits. It covers the lion's walk and jump, scoring
 * on fire circles and money with the floating +5 label, the left wall, the goal, death and high
 * scores, the background countdown, fire-circle spawning and the frame-time label. Most tests run
 * in Classic, where distance markers count down to a goal. The Challenge ones check that the
 * markers are hidden and the goal stays at x 1000.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class Stage1Tests : Play
{
    private static Animator Charlie => Get<Animator>("Charlie");

    /// <summary>The collector takes the leftmost background, and the rightmost reaching the spawner places it ahead.</summary>
    private static void CollectTheLeftAndRecycleOnTheRight(int i) =>
        Do("contact BGCollector \"Background " + (i % 4 + 1) + "\"", "contact BGSpawner \"Background " + ((i + 3) % 4 + 1) + "\"");

    /// <summary>
    /// Live clones are counted by their name suffix, so destroyed circles drop out of the count.
    /// </summary>
    private static int Clones => Engine.Active().Count(go => go.name.EndsWith("Circle(Clone)"));

    [Fact]
    public void TheLionMovesJumpsAndScoresOnFireCirclesAndMoney()
    {
        Classic();
        Do("contact Charlie Ground", "hold right 0.5");
        Assert.True(Get<Rigidbody2D>("Charlie").velocity.x > 0);
        Assert.True(Charlie.GetBool("Walk"));
        Do("hold space 0.1");
        Assert.True(Charlie.GetBool("Jump"));
        Assert.True(Get<Rigidbody2D>("Charlie").velocity.y > 0);
        Do("contact Charlie Ground");
        Assert.False(Charlie.GetBool("Jump"));
        Do("contact Charlie \"Fire Score\"", "contact Charlie \"Fire Circle Score\"");
        // Each fire score adds 1, giving 2. Money then adds 5, for 7.
        Assert.Equal("2", TextOf("Score"));
        Do("contact Charlie Money");
        Assert.Equal(7, Storage.score);
        Assert.Contains(GUI.drawn, label => label.text == "+5");
        // Only the jump and one gainScore clip play on Charlie's source. The fire scores add no
        // clip there.
        Assert.Equal(new[] { "jump", "gainScore" }, Get<AudioSource>("Charlie").played.Select(clip => clip.name));
    }

    [Fact]
    public void EachPlusFiveStartsFromItsBaseHeight()
    {
        Classic();
        Do("contact Charlie Money");
        float first = GUI.drawn.Single(label => label.text == "+5").position.y;
        Do("wait 4");
        Assert.DoesNotContain(GUI.drawn, label => label.text == "+5");
        Do("contact Charlie Money");
        // The label is gone after 4 s. A second one starts at the same y as the first, so its
        // height is not carried over.
        Assert.Equal(first, GUI.drawn.Single(label => label.text == "+5").position.y);
    }

    [Fact]
    public void TheLeftWallKeepsTheLionWalkingUntilItJumps()
    {
        Classic();
        Do("contact Charlie Ground", "contact Charlie LeftWall", "wait 0.5");
        Assert.True(Charlie.GetBool("Walk"));
        Do("hold space 0.05", "wait 0.1");
        Assert.False(Charlie.GetBool("Walk"));
    }

    [Fact]
    public void TheGoalWinsAndStageTwoFollows()
    {
        Classic();
        Do("contact Charlie \"Destiny Box\"");
        Assert.True(Charlie.GetBool("Win"));
        Assert.False(Get<CameraScript>("Main Camera").moveCamera);
        Do("wait 1");
        // One second after the win, Charlie stands at the goal's x. 4.1 s in all brings the Stage
        // - 02 loading screen, with the background count reset to 0.
        Assert.Equal(GameObject.Find("Destiny Box").transform.position.x, GameObject.Find("Charlie").transform.position.x);
        Do("wait 3.1");
        Assert.Equal("Stage - 02", TextOf("Stage"));
        Assert.Equal(0, Storage.numberBGCollected);
    }

    [Fact]
    public void FireKillsAndTheStageStartsAgainAfterFiveSeconds()
    {
        Classic();
        Do("contact Charlie \"Fire 1\"");
        Assert.True(Charlie.GetBool("Die"));
        // A death freezes time, takes a life and sets the background count to -1. Five seconds
        // later the stage restarts at normal speed. It shows one icon fewer than the lives, so 3
        // lives give 2 icons.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(3, Storage.numLife);
        Assert.Equal(-1, Storage.numberBGCollected);
        Do("wait 4.9");
        Assert.True(Charlie.GetBool("Die"));
        Do("wait 0.2");
        Assert.False(Charlie.GetBool("Die"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, LifeIcons);
    }

    [Fact]
    public void TheLastLifeGoesToGameOver()
    {
        Classic();
        Storage.numLife = 1;
        Do("contact Charlie \"Fire 1\"", "wait 5.1");
        Assert.Equal("GameOver", Scene);
    }

    [Theory]
    [InlineData(3, 5)]
    [InlineData(9, 9)]
    public void AChallengeDeathKeepsTheHighScoreOnlyWhenBetter(int before, int after)
    {
        // Money gives the run 5, so HGStage1 is written only when that beats it: 3 becomes 5, and
        // 9 stays 9.
        PlayerPrefs.SetInt("HGStage1", before);
        Challenge(1);
        Do("contact Charlie Money", "contact Charlie \"Fire 1\"");
        Assert.Equal(after, PlayerPrefs.GetInt("HGStage1"));
    }

    [Fact]
    public void TheCountdownRunsOnRecycledBackgroundsToTheGoalAtZero()
    {
        Classic();
        // Background 1 is stretched to y scale 2 and has no marker sprite. Backgrounds 2 to 4 show
        // 100, 90 and 80.
        Assert.Equal(2, GameObject.Find("Background 1").transform.localScale.y);
        Assert.Equal(new[] { null, "distance100", "distance90", "distance80" }, new[] { Marker(1), Marker(2), Marker(3), Marker(4) });
        for (int i = 0; i < 8; i++)
        {
            // Pass i collects Background i % 4 + 1 and recycles Background (i + 3) % 4 + 1, the
            // one before it in the ring. The collected one takes the next marker, from 70 at i = 0
            // down to 00 at i = 7.
            CollectTheLeftAndRecycleOnTheRight(i);
            Assert.Equal("distance" + (7 - i) + "0", Marker(i % 4 + 1));
        }
        Assert.Equal(8, Storage.numberBGCollected);
        Vector3 zero = GameObject.Find("Background 4").transform.GetChild(0).position;
        // The goal goes one unit right of and 1.5 above the zero marker on Background 4, which was
        // collected at i = 7.
        Assert.Equal(new Vector3(zero.x + 1, zero.y + 1.5f), GameObject.Find("Destiny Box").transform.position);
    }

    [Fact]
    public void InChallengeTheMarkersAreHiddenAndTheGoalNeverComes()
    {
        Challenge(1);
        Assert.False(GameObject.Find("Background 2").transform.GetChild(0).gameObject.activeSelf);
        for (int i = 0; i < 8; i++)
        {
            CollectTheLeftAndRecycleOnTheRight(i);
        }
        // x 1000 is the goal's unplaced position. StageTests uses the same value to tell whether
        // the goal was placed.
        Assert.Equal(1000, GameObject.Find("Destiny Box").transform.position.x);
    }

    [Fact]
    public void FireCirclesAreSpawnedAheadCollectedAndStopAtTheGoal()
    {
        Classic();
        Assert.Equal(1, Clones);
        GameObject first = Engine.Active().First(go => go.name.EndsWith("Circle(Clone)"));
        // The first circle starts more than 10 units past the spawner and a second appears within
        // 4 s. Once the spawner meets the goal, no new one comes in 8 s.
        Assert.True(first.transform.position.x > GameObject.Find("FireCircleSpawner").transform.position.x + 10);
        Do("wait 4");
        Assert.Equal(2, Clones);
        Engine.Contact(GameObject.Find("FireCircleCollector"), first);
        Assert.True(first == null);
        Do("contact FireCircleSpawner \"Destiny Box\"", "wait 8");
        Assert.Equal(1, Clones);
    }

    [Fact]
    public void TheFrameTimeIsDrawnTopLeftUnlessPaused()
    {
        Classic();
        Do("wait 1");
        (Rect position, string text) = GUI.drawn.Single();
        // The label holds the last frame's time and rate, here 16.x ms and 6x fps, at the top-left
        // origin. It is not drawn once a death pauses the game.
        Assert.Matches(new Regex(@"^16\.\d ms \(6\d fps\)$"), text);
        Assert.Equal((0f, 0f), (position.x, position.y));
        Do("contact Charlie \"Fire 1\"");
        Assert.Empty(GUI.drawn);
    }
}
