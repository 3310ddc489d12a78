/*
 * Builds stage five on Common with a Stand Column goal. The camera follows the player with
 * CameraFollowScript instead of CameraScript. It adds a rope-swinging player with a distance
 * joint, four rope containers and four drums, each with a spawner and a collector on the camera.
 * It then wires these into GameStage5Controller.
 */
using System.Linq;
using Stage5;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Ropes with drums below: Charlie swings from rope to rope, followed by the camera.</summary>
    private static void Stage5Scene()
    {
        Stage stage = Common<BGScaler, BGSpawner, BGCollector, DestinyStandColumn>("Stand Column", "destinyStandColumn");
        // The x range runs from 0 to 1000, the goal's starting x.
        Add<CameraFollowScript>(stage.camera, ("mixX", 0f), ("maxX", 1000f));
        GameObject player = Player("Charlie Hold Rope", "Player", -7, 0);
        // The joint keeps its defaults: it configures its anchor and distance itself and has no
        // connected body yet.
        player.AddComponent<DistanceJoint2D>();
        // The spring clip is set on the player as well as on the drums.
        PlayerScript<CharlieHoldRope>(player, ("springClip", new AudioClip("spring")));

        GameObject[] ropes = Enumerable.Range(1, 4).Select(i =>
        {
            GameObject container = Box(Make("Rope Container " + i, tag: "Rope Container"), 0.5f, 0.5f);
            container.AddComponent<RopeContainer>();
            // Each rope hangs 1.5 below its solid container. The rope is a 3 tall trigger with its
            // own body.
            GameObject rope = Box(Make("Rope " + i, container, y: -1.5f), 0.2f, 3, true);
            rope.AddComponent<Rigidbody2D>();
            rope.AddComponent<Rope>();
            return container;
        }).ToArray();
        GameObject[] drums = Enumerable.Range(1, 4).Select(i =>
        {
            GameObject drum = Box(Make("Drum " + i, tag: "Drum"), 1.5f, 1);
            // The drum clip goes into the field springClip, and each drum has its own AudioSource.
            Add<Drum>(drum, ("force", 500f), ("audioSource", drum.AddComponent<AudioSource>()), ("springClip", new AudioClip("drum")));
            return drum;
        }).ToArray();
        Add<RopeSpawner>(Box(Make("RopeSpawner", stage.camera, x: 14), 1, 10, true), ("player", player), ("ropes", ropes));
        // The drum spawner and collector sit 3 below the camera and are 4 tall, so they cover 1 to
        // 5 units below it, the drum row.
        Add<DrumSpawner>(Box(Make("DrumSpawner", stage.camera, x: 14, y: -3), 1, 4, true), ("drums", drums));
        Box(Make("RopeCollector", stage.camera, x: -14), 1, 10, true).AddComponent<RopeCollector>();
        Box(Make("DrumCollector", stage.camera, x: -14, y: -3), 1, 4, true).AddComponent<DrumCollector>();
        Add<LeftWall>(Box(Make("LeftWall", stage.camera, x: -9), 1, 10), ("player", player));

        Add<GameStage5Controller>(stage.controller, ("CharliePlayer", player), ("mainCamera", stage.camera.GetComponent<Camera>()),
            ("ScoreTxt", stage.score), ("lifes", stage.lives), ("destinyBox", stage.goal));
    }
}
