/*
 * Builds stage two on Common with a Stand Column goal. It adds the monkey-jumping player, a pool
 * of four brown monkeys and the blue monkey for MonkeySpawner, a collector and a wall behind the
 * player. It then wires these into GameStage2Controller.
 */
using System.Linq;
using Stage2;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Monkeys on a tightrope: a pool of brown monkeys to jump, and the blue monkey that jumps them too.</summary>
    private static void Stage2Scene()
    {
        // The goal goes into BGSpawner's destinyStandColumn field.
        Stage stage = Common<BGScaler, BGSpawner, BGCollector, DestinyStandColumn>("Stand Column", "destinyStandColumn");
        stage.camera.AddComponent<CameraScript>();
        GameObject player = Player("Charlie", "Charlie Jump Monkey", -5, 0);
        PlayerScript<CharlieJumpMonkey>(player);

        GameObject[] monkeys = Enumerable.Range(1, 4).Select(i =>
        {
            // All four monkeys are made at the origin, and MonkeySpawner receives them as an
            // array.
            GameObject monkey = Box(Make("Monkey " + i, tag: "Brown Monkey"), 1, 1);
            monkey.AddComponent<Monkey>();
            // The scoring trigger carries the "Brown Monkey" tag as well as its parent.
            Box(Make("Monkey Score", monkey, y: 1.5f, tag: "Brown Monkey"), 1, 2, true).AddComponent<GainScore>();
            return monkey;
        }).ToArray();
        // The blue monkey starts 30 units out at y 0.41 with its own body. Its Animator is on the
        // child, not on the monkey.
        GameObject blueMonkey = Box(Make("Blue Monkey", x: 30, y: 0.41f, tag: "Blue Monkey"), 1, 1);
        blueMonkey.AddComponent<Rigidbody2D>();
        Make("Blue Monkey Body", blueMonkey).AddComponent<Animator>();
        blueMonkey.AddComponent<BlueMonkey>();
        Add<MonkeySpawner>(Box(Make("MonkeySpawner", stage.camera, x: 14), 1, 10, true), ("monkeys", monkeys), ("blueMonkey", blueMonkey));
        Box(Make("MonkeyCollector", stage.camera, x: -14), 1, 10, true).AddComponent<MonkeyCollector>();
        Add<LeftWall>(Box(Make("LeftWall", stage.camera, x: -9), 1, 10), ("player", player));

        Add<GameStage2Controller>(stage.controller, ("player", player), ("mainCamera", stage.camera.GetComponent<Camera>()),
            ("bonusClip", new AudioClip("bonus")), ("ScoreTxt", stage.score), ("lifes", stage.lives), ("destinyBox", stage.goal));
    }
}
