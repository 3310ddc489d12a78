using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AudienceNetwork;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Unity's part in playing: typed commands become taps, held input, waits, contacts and the ad and
/// network settings; the screen is printed after each one.
/// </summary>
public static class Host
{
    public const string Help =
        "Commands: tap NAME | hold space|fire1|left|right SECONDS | wait SECONDS | contact NAME NAME |\n" +
        "          unityad ready|notready|finished|skipped|failed | interstitial fill|nofill | network on|off\n" +
        "          Names with spaces go in quotes: contact Charlie \"Fire Score\"";

    /// <summary>Loads a scene as Unity does: at the end of a frame, then its first frame runs Start and Update.</summary>
    public static void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command line; returns what was wrong with it, or null. A scene that the command's last
    /// frame loaded runs its first frame, as Unity first shows it after Start.
    /// </summary>
    public static string Run(string line)
    {
        string wrong = Command(line);
        if (Engine.loaded) Engine.Frame();
        return wrong;
    }

    private static string Command(string line)
    {
        string[] words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)")
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
        if (words.Length == 0) return null;
        string Arg(int i) => i < words.Length ? words[i] : "";
        switch ((words[0], words.Length))
        {
            case ("tap", 2):
                Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null) return "No button named " + words[1] + " on the screen.";
                button.onClick.Invoke();
                Engine.Frame();
                return null;
            case ("wait", 2):
                if (!Seconds(words[1], out float wait)) return "Not a number of seconds: " + words[1];
                Engine.Run(wait);
                return null;
            case ("hold", 3):
                if (!Seconds(words[2], out float hold)) return "Not a number of seconds: " + words[2];
                Action release = Hold(words[1]);
                if (release == null) return "Hold space, fire1, left or right.";
                Engine.Run(hold);
                release();
                return null;
            case ("contact", 3):
                GameObject a = GameObject.Find(words[1]), b = GameObject.Find(words[2]);
                if (a == null || b == null) return "No object named " + (a == null ? words[1] : words[2]) + " in play.";
                if (a.GetComponent<Collider2D>() == null || b.GetComponent<Collider2D>() == null) return "Both need a collider.";
                Engine.Contact(a, b);
                Engine.Frame();
                return null;
            case ("unityad", 2):
                if (Arg(1) == "ready" || Arg(1) == "notready") Advertisement.ready = Arg(1) == "ready";
                else if (Enum.TryParse(Arg(1), true, out ShowResult result)) Advertisement.result = result;
                else return "unityad takes ready, notready, finished, skipped or failed.";
                return null;
            case ("interstitial", 2) when Arg(1) == "fill" || Arg(1) == "nofill":
                InterstitialAd.noFill = Arg(1) == "nofill";
                return null;
            case ("network", 2) when Arg(1) == "on" || Arg(1) == "off":
                Application.internetReachability = Arg(1) == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                return null;
            default:
                return "Unknown command: " + line.Trim() + "\n" + Help;
        }
    }

    private static bool Seconds(string word, out float seconds) =>
        float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0 && seconds <= 3600;

    /// <summary>Presses an input; returns what releases it, or null for an unknown input.</summary>
    private static Action Hold(string input)
    {
        switch (input)
        {
            case "space":
                Input.keys.Add(KeyCode.Space);
                return () => Input.keys.Remove(KeyCode.Space);
            case "fire1":
                Input.buttons.Add("Fire1");
                return () => Input.buttons.Remove("Fire1");
            case "left":
            case "right":
                Input.horizontal = input == "left" ? -1 : 1;
                return () => Input.horizontal = 0;
            default:
                return null;
        }
    }

    /// <summary>The scene, its texts and images, the life icons shown, the GUI labels and the log since the last call.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        screen.AppendLine("[" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "]");
        foreach (GameObject go in Engine.Active())
        {
            if (go.GetComponent<Text>() is Text text) screen.AppendLine("  " + go.name + ": " + text.text);
            if (go.GetComponent<Image>()?.sprite is Sprite sprite) screen.AppendLine("  " + go.name + ": [" + sprite.name + "]");
        }
        int lives = Engine.Active().Count(go => go.name.StartsWith("Life "));
        if (lives > 0) screen.AppendLine("  Life icons: " + lives);
        string buttons = string.Join(" ", Engine.Active().Where(go => go.GetComponent<Button>() != null).Select(go => go.name));
        if (buttons.Length > 0) screen.AppendLine("  buttons: " + buttons);
        if (Camera.main is Camera camera) View(screen, camera);
        foreach ((Rect _, string label) in GUI.drawn) screen.AppendLine("  GUI: " + label);
        foreach (string log in Debug.lines) screen.AppendLine("  log: " + log);
        Debug.lines.Clear();
        return screen.ToString();
    }

    /// <summary>
    /// The camera's position, then each object in its view (by its collider's box, else its position)
    /// that has a collider, a body or a sprite, but not those riding on the camera.
    /// </summary>
    private static void View(StringBuilder screen, Camera camera)
    {
        screen.AppendLine("  camera at " + Place(camera.transform.position));
        foreach (GameObject go in Engine.Active())
        {
            Collider2D collider = go.GetComponent<Collider2D>();
            Sprite sprite = go.GetComponent<SpriteRenderer>()?.sprite;
            if (Engine.Root(go) == camera.gameObject || (collider == null && go.GetComponent<Rigidbody2D>() == null && sprite == null)) continue;
            var reach = new Vector3((collider as BoxCollider2D)?.size.x / 2 ?? 0, 0);
            if (camera.WorldToScreenPoint(go.transform.position + reach).x < 0
                || camera.WorldToScreenPoint(go.transform.position - reach).x > UnityEngine.Screen.width) continue;
            screen.AppendLine("  " + go.name + (sprite != null ? " [" + sprite.name + "]" : "") + " at " + Place(go.transform.position));
        }
    }

    private static string Place(Vector3 position) =>
        string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0})", position.x, position.y);
}
