/*
 * Builds stage four on Common. It adds a container that holds Charlie and the horse, four springs
 * for SpringSpawner, and a collector and a wall behind Charlie. It then wires the container,
 * Charlie and the horse separately into GameStage4Controller.
 */
using System.Linq;
using Stage4;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The horse: Charlie rides it inside its container and jumps onto springs.</summary>
    private static void Stage4Scene()
    {
        Stage stage = Common<BGScaler, BGSpawner, BGCollector, DestinyBox>("Destiny Box", "destinyStandColumn");
        stage.camera.AddComponent<CameraScript>();
        GameObject container = Make("Charlie Ride Horse", x: -5, y: -2);
        // Charlie is made at world (-5, -1) and only then placed under the container.
        GameObject charlie = Player("Charlie", "Player", -5, -1);
        charlie.transform.parent = container.transform;
        CharlieRideHorse rider = PlayerScript<CharlieRideHorse>(charlie);
        // The horse is 1.5 below the container's origin, and its box is solid, 2 wide and 1 tall.
        GameObject horse = Box(Make("Horse", container, y: -1.5f, tag: "Horse"), 2, 1);
        horse.AddComponent<Animator>();
        // The container script gets the CharlieRideHorse component, not Charlie's GameObject.
        Add<CharlieRideHorseContainer>(container, ("player", rider));

        GameObject[] springs = Enumerable.Range(1, 4).Select(i =>
        {
            GameObject spring = Box(Make("Spring " + i, tag: "Spring"), 1, 0.5f);
            spring.AddComponent<Animator>();
            // Each spring has its own AudioSource and a force of 500; the scene puts no
            // Rigidbody2D on the spring.
            Add<Spring>(spring, ("force", 500f), ("audioSource", spring.AddComponent<AudioSource>()), ("springClip", new AudioClip("spring")));
            return spring;
        }).ToArray();
        Add<SpringSpawner>(Box(Make("SpringSpawner", stage.camera, x: 14), 1, 10, true), ("springs", springs));
        Box(Make("SpringCollector", stage.camera, x: -14), 1, 10, true).AddComponent<SpringCollector>();
        // The wall follows Charlie himself, not the container.
        Add<LeftWall>(Box(Make("LeftWall", stage.camera, x: -9), 1, 10), ("player", charlie));

        Add<GameStage4Controller>(stage.controller, ("CharlieRideHorseContainerGameObject", container), ("Charlie", charlie),
            ("Horse", horse), ("mainCamera", stage.camera.GetComponent<Camera>()), ("ScoreTxt", stage.score),
            ("lifes", stage.lives), ("destinyBox", stage.goal));
    }
}
