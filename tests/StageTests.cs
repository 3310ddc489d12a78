/*
 * Checks the rules shared by the stages, then has one class per stage for that stage's own
 * objects. Every class starts from Play's fresh game. The per-stage classes enter their stage in
 * Challenge from their constructor, so each test starts live there with one life. The theories
 * over stages skip the menu: they set the storage fields they need and reload the stage scene
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the five stages share: death, the win that leads on, and where the goal goes.</summary>
public class StageTests : Play
{
    /// <summary>
    /// Each stage has its own player object and deadly contact. In Challenge the single life is
    /// lost, so the game-over screen follows a little over five seconds later.
    /// </summary>
    [Theory]
    [InlineData(2, "Charlie", "Monkey 1")]
    [InlineData(3, "Charlie", "Ground")]
    [InlineData(4, "Charlie", "Ground")]
    [InlineData(5, "Charlie Hold Rope", "Ground")]
    public void TheKillerEndsTheChallenge(int stage, string player, string killer)
    {
        Challenge(stage);
        Do($"contact \"{player}\" \"{killer}\"");
        Assert.True(Get<Animator>(player).GetBool("Die"));
        Do("wait 5.3");
        Assert.Equal("GameOver", Scene);
    }

    /// <summary>
    /// The goal object differs between stages, and after Stage 5 the loading screen wraps to Stage
    /// - 01.
    /// </summary>
    [Theory]
    [InlineData(2, "Charlie", "Stand Column", "Stage - 03")]
    [InlineData(3, "Charlie", "Destiny Box", "Stage - 04")]
    [InlineData(4, "Charlie", "Destiny Box", "Stage - 05")]
    [InlineData(5, "Charlie Hold Rope", "Stand Column", "Stage - 01")]
    public void TheGoalWinsAndTheNextStageFollows(int stage, string player, string goal, string next)
    {
        Challenge(stage);
        Do($"contact \"{player}\" \"{goal}\"");
        Assert.True(Get<Animator>(player).GetBool("Win"));
        Do("wait 4.1");
        Assert.Equal(next, TextOf("Stage"));
    }

    /// <summary>
    /// Reloaded with 11 backgrounds collected, only Stage 1 places the goal. Stages 2 to 5 place it
    /// at 9 but not at 11. Any x other than 1000 counts as placed.
    /// </summary>
    [Theory]
    [InlineData("Stage1", 11, true)]
    [InlineData("Stage2", 11, false)]
    [InlineData("Stage2", 9, true)]
    [InlineData("Stage3", 11, false)]
    [InlineData("Stage3", 9, true)]
    [InlineData("Stage4", 11, false)]
    [InlineData("Stage4", 9, true)]
    [InlineData("Stage5", 11, false)]
    [InlineData("Stage5", 9, true)]
    public void PastTheCountdownOnlyStageOnePlacesTheGoal(string stage, int collected, bool placed)
    {
        Storage.currentMode = Mode.Classic;
        Storage.numberBGCollected = collected;
        Reload(stage);
        // The goal is found by tag because its object name is not the same in every stage.
        Assert.Equal(placed, GameObject.FindGameObjectWithTag("Destiny Box").transform.position.x != 1000);
    }

    [Theory]
    [InlineData("Stage1")]
    [InlineData("Stage2")]
    [InlineData("Stage3")]
    [InlineData("Stage4")]
    [InlineData("Stage5")]
    public void BackgroundsReusedInOnePassCountDownInARow(string stage)
    {
        Storage.currentMode = Mode.Classic;
        Reload(stage);
        // Two backgrounds are collected before one spawner contact, and that contact gives both of
        // them markers in collection order, 70 then 60.
        Do("contact BGCollector \"Background 1\"", "contact BGCollector \"Background 2\"", "contact BGSpawner \"Background 4\"");
        Assert.Equal(new[] { "distance70", "distance60" }, new[] { Marker(1), Marker(2) });
    }
}

public class Stage2Tests : Play
{
    public Stage2Tests() => Challenge(2);

    [Fact]
    public void AMonkeyScoresOneAndASecondWithinHalfASecondThreeMore()
    {
        // The first monkey scores 1. A second within 0.5 s scores 1 plus 3 more, for 5. The third
        // comes 0.6 s after the second, past the window, and scores a plain 1, for 6.
        Do("contact Charlie \"Monkey Score\"", "wait 0.3", "contact Charlie \"Monkey Score\"");
        Assert.Equal(5, Storage.score);
        Do("wait 0.6", "contact Charlie \"Monkey Score\"");
        Assert.Equal("6", TextOf("Score"));
        // Across the three scores, exactly one clip plays on the GameController source.
        Assert.Single(Get<AudioSource>("GameController").played);
    }

    [Fact]
    public void TheBlueMonkeyJumpsOverABrownOneAndLands()
    {
        Do("contact \"Blue Monkey\" \"Monkey Score\"");
        Assert.True(Get<Animator>("Blue Monkey Body").GetBool("Jumped"));
        Assert.True(Get<Rigidbody2D>("Blue Monkey").velocity.y > 0);
        Do("contact \"Blue Monkey\" Ground");
        Assert.False(Get<Animator>("Blue Monkey Body").GetBool("Jumped"));
    }
}

public class Stage3Tests : Play
{
    public Stage3Tests() => Challenge(3);

    [Fact]
    public void LandingsWithinThreeSecondsOfTheLastEarnTwoMore()
    {
        // Landing on the first ball and then a ball score gives 1. Two more within three seconds
        // of the last each add 1 plus 2, reaching 7. After 3.1 s the bonus has lapsed, so only 1
        // is added, for 8.
        Do("contact Charlie \"First Ball(Clone)\"", "contact Charlie \"Ball Score\"");
        Assert.Equal(1, Storage.score);
        Do("wait 2", "contact Charlie \"Ball Score\"", "wait 2", "contact Charlie \"Ball Score\"");
        Assert.Equal(7, Storage.score);
        Do("wait 3.1", "contact Charlie \"Ball Score\"");
        Assert.Equal("8", TextOf("Score"));
    }

    [Fact]
    public void BallsThatMeetArePushedApartOnce()
    {
        GameObject first = GameObject.Find("First Ball(Clone)");
        GameObject other = Engine.Active().First(go => go.tag == "Ball" && go != first);
        // The contact is sent twice, yet the x speeds are set only once, to -2 and 2. Afterwards
        // the first ball is untagged and on layer 10.
        Engine.Contact(first, other);
        Engine.Contact(first, other);
        Assert.Equal(-2, first.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(2, other.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(("Untagged", 10), (first.tag, first.layer));
    }

    [Fact]
    public void AJumpHeldAfterLandingLiftsCharlieAndNotTheBall()
    {
        // Charlie jumps off the ball and lands again. A later held jump leaves the ball's vertical
        // speed at 0.
        Do("contact Charlie \"First Ball(Clone)\"", "hold space 0.1", "contact Charlie \"First Ball(Clone)\"", "hold space 0.2");
        Assert.Equal(0, Get<Rigidbody2D>("First Ball(Clone)").velocity.y);
    }
}

public class Stage4Tests : Play
{
    public Stage4Tests() => Challenge(4);

    [Fact]
    public void CharlieJumpsOffTheHorseAndASpringBouncesAndScores()
    {
        Do("hold space 0.1");
        Assert.True(Get<Animator>("Charlie").GetBool("Jump"));
        float rise = Get<Rigidbody2D>("Charlie").velocity.y;
        Do("contact Charlie \"Spring 2\"");
        Assert.Equal("1", TextOf("Score"));
        // The spring adds 10 to the upward speed Charlie had from the jump, scores 1 and plays its
        // own clip once.
        Assert.Equal(rise + 10, Get<Rigidbody2D>("Charlie").velocity.y, 3);
        Assert.Single(Get<AudioSource>("Spring 2").played);
        Do("contact Charlie Horse");
        Assert.False(Get<Animator>("Charlie").GetBool("Jump"));
    }

    [Fact]
    public void AtTheGoalTheHorseRidesOn()
    {
        float start = GameObject.Find("Horse").transform.position.x;
        Do("contact Charlie \"Destiny Box\"", "wait 2.1");
        // 2.1 s after the win, the horse has moved 15 on x from where it stood.
        Assert.Equal(start + 15, GameObject.Find("Horse").transform.position.x, 3);
    }

    [Fact]
    public void SpringsAreRetiredPlacedAgainAheadAndHiddenPastTheGoal()
    {
        // The springs are sorted left to right, so index 0 leaves first and index 3 is farthest
        // ahead.
        GameObject[] springs = GameObject.FindGameObjectsWithTag("Spring").OrderBy(s => s.transform.position.x).ToArray();
        Do($"contact SpringCollector \"{springs[0].name}\"");
        Assert.False(springs[0].activeSelf);
        // The last spring enters as the spawner's right edge meets its left edge.
        GameObject.Find("Main Camera").transform.position = new Vector3(springs[3].transform.position.x - 15, 0, -10);
        Do($"contact SpringSpawner \"{springs[3].name}\"");
        // The retired spring is placed 13 to the right of the spring that met the spawner.
        Assert.Equal(springs[3].transform.position.x + 13, springs[0].transform.position.x);
        GameObject.Find("Destiny Box").transform.position = new Vector3(30, 0);
        // With the goal moved to x 30, its contact with the spawner hides the springs beyond it,
        // and only springs[1] stays active.
        Do("contact SpringSpawner \"Destiny Box\"");
        // The first spring was placed again at 52, past the goal too.
        Assert.Equal(new[] { false, true, false, false }, springs.Select(s => s.activeSelf));
    }
}

public class Stage5Tests : Play
{
    public Stage5Tests() => Challenge(5);

    private static Stage5.CharlieHoldRope Charlie => Get<Stage5.CharlieHoldRope>("Charlie Hold Rope");

    [Fact]
    public void LettingGoThenGrabbingAnotherRopeScoresButTheSameRopeIsNotGrabbed()
    {
        // Whichever of Rope 1 and Rope 2 is held at the start is used as the let-go rope, and the
        // other one becomes the rope to grab.
        string held = Charlie.lastHoldRope.name;
        string other = held == "Rope 1" ? "Rope 2" : "Rope 1";
        Do("hold space 0.1");
        Assert.Null(Charlie.GetComponent<DistanceJoint2D>());
        Assert.True(Get<Animator>("Charlie Hold Rope").GetBool("Jump"));
        Do($"contact \"Charlie Hold Rope\" \"{held}\"");
        // Contact with the rope just let go does not grab it. A different rope adds a
        // DistanceJoint2D and scores 1.
        Assert.False(Charlie.holdRope);
        Do($"contact \"Charlie Hold Rope\" \"{other}\"");
        Assert.True(Charlie.holdRope);
        Assert.NotNull(Charlie.GetComponent<DistanceJoint2D>());
        Assert.Equal("1", TextOf("Score"));
    }

    [Fact]
    public void ADrumBouncesAndTheNextGrabScoresNothing()
    {
        Do("hold space 0.1", "contact \"Charlie Hold Rope\" \"Drum 1\"");
        // After the jump, Drum 1 leaves a vertical speed of 0.7 plus 10 and clears the last rope,
        // so the next grab scores 0.
        Assert.Equal(0.7f + 10, Get<Rigidbody2D>("Charlie Hold Rope").velocity.y, 3);
        Assert.Null(Charlie.lastHoldRope);
        Do("wait 1", "contact \"Charlie Hold Rope\" \"Rope 3\"");
        Assert.True(Charlie.holdRope);
        Assert.Equal(0, Storage.score);
    }

    [Fact]
    public void TheSwingOfTheHeldRopeSetsThePullPose()
    {
        var container = Charlie.lastHoldRope.transform.parent.GetComponent<Stage5.RopeContainer>();
        var poses = new HashSet<bool>();
        // The pose is sampled every 0.5 s for eight seconds and must be both set and cleared. At
        // the end it matches the rope container's negativeAngle.
        for (int i = 0; i < 16; i++)
        {
            Do("wait 0.5");
            poses.Add(Get<Animator>("Charlie Hold Rope").GetBool("Pull"));
        }
        Assert.Equal(new HashSet<bool> { true, false }, poses);
        Assert.Equal(container.negativeAngle, Get<Animator>("Charlie Hold Rope").GetBool("Pull"));
    }

    [Fact]
    public void DrumsAndRopesPastTheGoalAreHidden()
    {
        GameObject[] drums = GameObject.FindGameObjectsWithTag("Drum").OrderBy(d => d.transform.position.x).ToArray();
        // Moving the goal to x 5 makes both spawners meet it early. Only the leftmost drum stays
        // active, and two rope containers remain.
        GameObject.Find("Stand Column").transform.position = new Vector3(5, -2);
        Do("contact DrumSpawner \"Stand Column\"", "contact RopeSpawner \"Stand Column\"");
        Assert.Equal(new[] { true, false, false, false }, drums.Select(d => d.activeSelf));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Rope Container").Length);
    }
}
