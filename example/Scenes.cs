/*
 * Builds each scene's objects when the engine asks for them. Register hands one builder for each
 * SceneName to Engine.AddScene. Each builder makes GameObjects with Make, gives them colliders
 * with Box, labels with Label and buttons with Tap, then adds scripts with Add. Add fills
 * serialized fields by reflection from name and value pairs, so a name that the script type lacks
 * throws MissingFieldException while the scene is being built. Button handlers are lambdas over a
 * local that is assigned only after the script is added, and they read it only when tapped. The
 * stage builders share Common, whose Stage result each stage controller is then wired to.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes as the Unity scenes hold them: just the objects, components, tags and
/// serialized fields that the scripts look up, bind or search by tag.
/// </summary>
public static partial class Scenes
{
    /// <summary>Registers the scenes in SceneName order, so that the build index is the enum value.</summary>
    public static void Register()
    {
        // The array order must match SceneName's declared order, because builders[(int)scene]
        // picks by the enum's numeric value. If the enum is reordered, scenes get the wrong
        // builder. A value of 8 or more throws IndexOutOfRangeException.
        Action[] builders = { MainMenuScene, LoadingGameScene, Stage1Scene, Stage2Scene, Stage3Scene, Stage4Scene, Stage5Scene, GameOverScene };
        // Enum.GetValues returns the values sorted by number, so scenes are added in build index
        // order.
        foreach (SceneName scene in Enum.GetValues<SceneName>())
        {
            Engine.AddScene(scene.ToString(), builders[(int)scene]);
        }
    }

    private static void MainMenuScene()
    {
        GameObject storage = Make("Storage");
        storage.AddComponent<AudioSource>();
        Add<SingletonGameStorage>(storage, ("lifeUpClip", new AudioClip("lifeUp")));
        Make("MelreNiaAds").AddComponent<MelreNiaAds>();

        // The lambdas below capture this variable, not its current null value, so a tap calls the
        // MainMenu assigned further down.
        MainMenu menu = null;
        GameObject canvas = Make("Canvas");
        GameObject menuPanel = Make("MenuPanel", canvas);
        Button classic = Tap("Classic", menuPanel, () => menu.LoadLoadingGame());
        Button challenge = Tap("Challenge", menuPanel, () => menu._ChallengeButton());
        // The five labels are named "HighScore 1" to "HighScore 5" and become hgtext1 to hgtext5
        // in that order.
        Text[] highScores = Enumerable.Range(1, 5).Select(i => Label("HighScore " + i, menuPanel)).ToArray();
        Button sound = Tap("Sound", canvas, () => menu._MuteButton());
        // Host.Screen prints the sprite of an object's Image, so the sound button shows whichever
        // sprite is set on it.
        sound.gameObject.AddComponent<Image>();
        GameObject challengePanel = Make("ChallengePanel", canvas);
        GameObject grid = Make("GridStage", challengePanel);
        for (int stage = 1; stage <= 5; stage++)
        {
            // C# shares one for loop variable across iterations; capturing stage directly would
            // make every button call _StageButton(6), the value it holds after the loop.
            int chosen = stage;
            Tap("Stage" + stage, grid, () => menu._StageButton(chosen));
        }
        Tap("Back", challengePanel, () => menu._BackButton());
        // The panel is deactivated after its children are made, so the scene opens on the menu
        // panel alone.
        challengePanel.SetActive(false);

        GameObject menuObject = Make("MainMenu");
        // MainMenu gets its own AudioSource, separate from the one on Storage. The field names
        // must match the script's fields exactly, case included, as with "GridStage" and
        // "SoundOn".
        menu = Add<MainMenu>(menuObject, ("audioSource", menuObject.AddComponent<AudioSource>()),
            ("chooseGame", new AudioClip("chooseGame")), ("btnClassic", classic), ("btnChallenge", challenge),
            ("menuPanel", menuPanel), ("challengePanel", challengePanel), ("GridStage", grid),
            ("soundButton", sound.gameObject), ("SoundOn", new Sprite("SoundOn", new Vector2(1, 1))),
            ("SoundOff", new Sprite("SoundOff", new Vector2(1, 1))), ("hgtext1", highScores[0]), ("hgtext2", highScores[1]),
            ("hgtext3", highScores[2]), ("hgtext4", highScores[3]), ("hgtext5", highScores[4]));
    }

    private static void LoadingGameScene()
    {
        AdsLoading ads = null;
        GameObject canvas = Make("Canvas");
        Text score = Label("Score", canvas), stage = Label("Stage", canvas);
        // These are the same seven icons named "Life 1" to "Life 7" that the stages use.
        GameObject[] lives = Lives(canvas);
        GameObject panel = Make("AdsPanel", canvas);
        Image image = Make("AdsImage", panel).AddComponent<Image>();
        Text time = Label("Time", panel);
        Tap("Ads", panel, () => ads._AdsButton());
        Tap("No", panel, () => ads._NoButton());
        // The ad panel and its Ads and No buttons start hidden.
        panel.SetActive(false);

        GameObject loading = Make("LoadingGame");
        Add<LoadingGame>(loading, ("ScoreTxt", score), ("StageTxt", stage), ("lifes", lives));
        // LoadingGame and AdsLoading share one GameObject. The ad image has one sprite for each of
        // stages 2 to 5.
        ads = Add<AdsLoading>(loading, ("AdsPanel", panel), ("AdsImg", image), ("stage2", new Sprite("stage2", new Vector2(1, 1))),
            ("stage3", new Sprite("stage3", new Vector2(1, 1))), ("stage4", new Sprite("stage4", new Vector2(1, 1))),
            ("stage5", new Sprite("stage5", new Vector2(1, 1))), ("timeText", time));
    }

    private static void GameOverScene()
    {
        AdsGameOver ads = null;
        GameObject canvas = Make("Canvas");
        Text score = Label("Score", canvas);
        GameObject panel = Make("AdsPanel", canvas);
        Text time = Label("Time", panel);
        Tap("Ads", panel, () => ads._AdsButton());
        Tap("No", panel, () => ads._NoButton());
        // As in the loading scene, the ad panel starts hidden, here without an image.
        panel.SetActive(false);

        GameObject gameOver = Make("GameOver");
        Add<GameOver>(gameOver, ("ScoreTxt", score));
        ads = Add<AdsGameOver>(gameOver, ("AdsPanel", panel), ("timeText", time));
    }

    /// <summary>What every stage holds besides its own player, obstacles and controller.</summary>
    private sealed class Stage
    {
        public GameObject camera, goal, controller;
        public Text score;
        public GameObject[] lives;
    }

    /// <summary>
    /// The camera (orthographic size 5, with the FPS display), the ground, four backgrounds with a
    /// distance marker child, the background spawner and collector and the Destroyer riding on the
    /// camera, the goal far off until the countdown places it, the score and seven life icons, and the controller's music.
    /// </summary>
    private static Stage Common<TScaler, TSpawner, TCollector, TGoal>(string goalName, string spawnerGoalField)
        where TScaler : MonoBehaviour where TSpawner : MonoBehaviour where TCollector : MonoBehaviour where TGoal : MonoBehaviour
    {
        // Objects parented to the camera keep their local offsets as it moves, and Host.View
        // leaves them out of its listing.
        var stage = new Stage();
        // Camera.main finds the camera by this tag, and Host.Screen only describes the view when
        // it does.
        stage.camera = Make("Main Camera", tag: "MainCamera");
        stage.camera.transform.position = new Vector3(0, 0, -10);
        stage.camera.AddComponent<Camera>();
        Add<FPSDisplay>(stage.camera, ("mColor", new Color(1, 1, 1, 1)));
        // The ground is solid, not a trigger, 1000 units wide and 1 tall, so its top is at y -4.
        Box(Make("Ground", y: -4.5f, tag: "Ground"), 1000, 1);
        for (int i = 0; i < 4; i++)
        {
            // The backgrounds are centred at x 0, 20, 40 and 60. Each box is 20 wide, so together
            // they cover -10 to 70 with no gaps.
            GameObject background = Make("Background " + (i + 1), x: i * 20, tag: "Background");
            background.AddComponent<SpriteRenderer>().sprite = new Sprite("background", new Vector2(20, 5));
            Box(background, 20, 10);
            GameObject distance = Make("Distance", background, x: 8, y: -2);
            distance.AddComponent<SpriteRenderer>();
            Add<TScaler>(background, ("distance", distance));
        }
        // Every stage's goal carries the tag "Destiny Box", whatever goalName it is given. It
        // starts at x 1000.
        stage.goal = Box(Make(goalName, x: 1000, tag: "Destiny Box"), 2, 3);
        stage.goal.AddComponent<TGoal>();
        // The goal is set on whichever spawner field spawnerGoalField names, so each stage's
        // TSpawner must declare a field of that name.
        Add<TSpawner>(Box(Make("BGSpawner", stage.camera, x: 20), 1, 10, true), (spawnerGoalField, stage.goal));
        Add<TCollector>(Box(Make("BGCollector", stage.camera, x: -30), 1, 10, true));
        // The Destroyer has only a tag and a trigger, 12 units behind the camera.
        Box(Make("Destroyer", stage.camera, x: -12, tag: "Destroyer"), 1, 10, true);
        GameObject canvas = Make("Canvas");
        stage.score = Label("Score", canvas);
        stage.lives = Lives(canvas);
        stage.controller = Make("GameController");
        // The stage builder adds the controller script later. This AudioSource is on the object
        // before then.
        stage.controller.AddComponent<AudioSource>();
        return stage;
    }

    /// <summary>A player with its body, collider, animator and sound.</summary>
    private static GameObject Player(string name, string tag, float x, float y)
    {
        // The player's box is solid, 1 wide and 2 tall.
        GameObject player = Box(Make(name, x: x, y: y, tag: tag), 1, 2);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        return player;
    }

    /// <summary>Adds the player's script with its jump force and sounds, and any more fields.</summary>
    private static T PlayerScript<T>(GameObject player, params (string field, object value)[] more) where T : Component =>
        Add<T>(player, new (string, object)[]
        {
            ("jumpForce", 300f), ("audioSource", player.GetComponent<AudioSource>()), ("jumpClip", new AudioClip("jump")),
            ("diedClip", new AudioClip("died")), ("winClip", new AudioClip("win")),
        }.Concat(more).ToArray());

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // The parent is set before localPosition, so x and y are offsets from the parent. With no
        // parent they are world coordinates.
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    private static GameObject Box(GameObject go, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        // Trigger defaults to false, so a box is solid unless asked otherwise.
        box.isTrigger = trigger;
        return go;
    }

    private static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

    /// <summary>
    /// Host.Screen counts active objects whose names start with "Life ", so these names decide the
    /// life count it prints.
    /// </summary>
    private static GameObject[] Lives(GameObject canvas) => Enumerable.Range(1, 7).Select(i => Make("Life " + i, canvas)).ToArray();

    private static Button Tap(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Make(name, parent);
        // Each button also gets an Animator.
        go.AddComponent<Animator>();
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>Adds a script and sets its serialized fields, as the Inspector does.</summary>
    private static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        // The component exists before any field is set, and fields are set in the order given; a
        // repeated name ends with its last value.
        T component = go.AddComponent<T>();
        foreach ((string field, object value) in fields)
        {
            // Only instance fields of T are found, public or private. Private fields declared on a
            // base class are not found, and they throw here.
            FieldInfo info = typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?? throw new MissingFieldException(typeof(T).Name, field);
            // SetValue does not convert numbers. An int for a float field throws
            // ArgumentException, which is why values such as 300f and 4f carry the f.
            info.SetValue(component, value);
        }
        return component;
    }
}
