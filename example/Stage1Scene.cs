/*
 * Builds stage one. Common sets up the camera, backgrounds, goal, score and lives with Stage1's
 * types. This builder then adds the lion-riding player, three fire pots, two fire circle prefabs
 * with their spawner and collector, and a wall behind the player. Finally it wires these objects
 * into GameStage1Controller through serialized fields.
 */
using System.Linq;
using Stage1;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The lion through fire: fire pots, and fire circles spawned ahead, some with money.</summary>
    private static void Stage1Scene()
    {
        Stage stage = Common<BGScaler, BGSpawner, BGCollector, DestinyBox>("Destiny Box", "destinyBox");
        stage.camera.AddComponent<CameraScript>();
        GameObject player = Player("Charlie", "Charlie Ride Lion", -5, -3);
        // The lion sits 0.5 below its parent player, at world (-5, -3.5).
        Make("Lion", player, y: -0.5f, tag: "Lion").AddComponent<Animator>();
        PlayerScript<PlayerRideLion>(player, ("gainScoreClip", new AudioClip("gainScore")));

        GameObject[] fires = Enumerable.Range(1, 3).Select(i =>
        {
            // The pots are at x 12, 24 and 36 and y -3.5; each is solid and tagged Fire2.
            GameObject fire = Box(Make("Fire " + i, x: i * 12, y: -3.5f, tag: "Fire2"), 1, 1);
            fire.AddComponent<Fire>();
            // Each pot's scoring trigger is 1.5 above the pot, at world y -2, and is 2 tall.
            Box(Make("Fire Score", fire, y: 1.5f), 1, 2, true).AddComponent<GainScoreFire>();
            return fire;
        }).ToArray();

        GameObject[] circles =
        {
            Engine.Prefab(FireCircle<FireCircle>("Fire Circle")),
            Engine.Prefab(FireCircle<SmallFireCircle>("Small Fire Circle")),
        };
        // The spawner rides 14 units ahead of the camera and is given both circle prefabs.
        Add<FireCircleSpawner>(Box(Make("FireCircleSpawner", stage.camera, x: 14), 1, 10, true), ("fireCircles", circles),
            ("TimeSpawn", 4f), ("Distance", 12f));
        Box(Make("FireCircleCollector", stage.camera, x: -14), 1, 10, true).AddComponent<FireCircleCollector>();
        // The wall is solid, unlike the spawners, and rides 9 units behind the camera.
        Add<LeftWall>(Box(Make("LeftWall", stage.camera, x: -9), 1, 10), ("player", player));

        Add<GameStage1Controller>(stage.controller, ("playerRideLion", player), ("mainCamera", stage.camera.GetComponent<Camera>()),
            ("fires", fires), ("ScoreTxt", stage.score), ("lifes", stage.lives), ("destinyBox", stage.goal));
    }

    /// <summary>A fire circle prefab: the ring, the trigger behind it that scores the jump, and money.</summary>
    private static GameObject FireCircle<T>(string name) where T : MonoBehaviour
    {
        GameObject circle = Box(Make(name, y: -0.6f, tag: name), 0.5f, 3);
        // Speed is set only when the added script is a FireCircle, including any type derived from
        // it.
        if (circle.AddComponent<T>() is FireCircle moving)
        {
            moving.speed = 1;
        }
        // The scoring trigger sits 1 unit behind the ring's centre. The money trigger sits 1 unit
        // above it.
        Box(Make("Fire Circle Score", circle, x: 1), 1, 3, true).AddComponent<FireCircleLeft>();
        Box(Make("Money", circle, y: 1), 0.5f, 0.5f, true).AddComponent<Money>();
        return circle;
    }
}
