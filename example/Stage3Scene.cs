/*
 * Builds stage three on Common. It adds the ball-riding player, a separate first ball and three
 * more ball prefabs for BallSpawner, and a collector and a wall behind the player. It then wires
 * these into GameStage3Controller.
 */
using Stage3;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Balls: the first ball under the player, then balls spawned ahead to jump between.</summary>
    private static void Stage3Scene()
    {
        // The goal is a DestinyBox, yet it is set on BGSpawner's destinyStandColumn field.
        Stage stage = Common<BGScaler, BGSpawner, BGCollector, DestinyBox>("Destiny Box", "destinyStandColumn");
        stage.camera.AddComponent<CameraScript>();
        GameObject player = Player("Charlie", "Player", -5, 0);
        PlayerScript<CharlieOnBall>(player);

        // All three ball kinds carry the tag "Ball" and differ only by name.
        GameObject[] balls = { Ball("Ball"), Ball("Red Ball"), Ball("Blue Ball") };
        // The first ball is its own prefab, set on the field fistballs; the others spawn every 3
        // seconds.
        Add<BallSpawner>(Box(Make("BallSpawner", stage.camera, x: 14), 1, 10, true), ("player", player), ("fistballs", Ball("First Ball")),
            ("balls", balls), ("TimeSpawn", 3f));
        Box(Make("BallCollector", stage.camera, x: -14), 1, 10, true).AddComponent<BallCollector>();
        Add<LeftWall>(Box(Make("LeftWall", stage.camera, x: -9), 1, 10), ("player", player));

        Add<GameStage3Controller>(stage.controller, ("CharlieOnBallPlayer", player), ("mainCamera", stage.camera.GetComponent<Camera>()),
            ("bonusClip", new AudioClip("bonus")), ("ScoreTxt", stage.score), ("lifes", stage.lives), ("destinyBox", stage.goal));
    }

    /// <summary>A ball prefab, with the trigger on top that scores a landing.</summary>
    private static GameObject Ball(string name)
    {
        GameObject ball = Box(Make(name, tag: "Ball"), 1.5f, 1.5f);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Ball>();
        // The scoring trigger lies flat, 1 above the ball's centre, near its top edge at 0.75.
        Box(Make("Ball Score", ball, y: 1), 1, 0.5f, true).AddComponent<GainScoreBall>();
        // The returned object is whatever Engine.Prefab gives back for the built ball.
        return Engine.Prefab(ball);
    }
}
