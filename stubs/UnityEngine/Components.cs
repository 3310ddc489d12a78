// Stand-in for the Unity engine: the built-in components that the scripts use. Physics is not
// simulated: a body keeps its velocity and the host reports contacts (Engine.Contact). Sound,
// animation and drawing are recorded, not played or shown.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float mass { get; set; } = 1;

        /// <summary>A continuous force, as applied over one fixed step.</summary>
        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public class Collider2D : Component
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class DistanceJoint2D : Component
    {
        public bool autoConfigureConnectedAnchor { get; set; } = true;
        public bool autoConfigureDistance { get; set; } = true;
        public Vector2 anchor { get; set; }
        public Vector2 connectedAnchor { get; set; }
        public Rigidbody2D connectedBody { get; set; }
        public float distance { get; set; }
    }

    public class Camera : Component
    {
        public float orthographicSize { get; set; } = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Pixels from the bottom left, for an orthographic camera on the whole screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (orthographicSize * 2);
            Vector3 offset = position - transform.position;
            return new Vector3(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit, offset.z);
        }
    }

    /// <summary>Keeps its bools and triggers; a trigger reads as a bool that has been set.</summary>
    public class Animator : Component
    {
        private Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;

        internal override void Cloned() => parameters = new Dictionary<string, bool>(parameters);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Records the clips it played; playing on awake until stopped.</summary>
    public class AudioSource : Component
    {
        public List<AudioClip> played = new List<AudioClip>();

        public bool mute { get; set; }
        public bool isPlaying { get; private set; } = true;

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void Stop() => isPlaying = false;

        internal override void Cloned() => played = new List<AudioClip>();
    }

    public class Sprite : Object
    {
        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            bounds = new Bounds { size = size };
        }

        public Bounds bounds { get; }
    }

    public class Font : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public Font font { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    /// <summary>Records the labels drawn in the last OnGUI pass.</summary>
    public static class GUI
    {
        public static readonly List<(Rect position, string text)> drawn = new List<(Rect, string)>();

        public static void Label(Rect position, string text, GUIStyle style) => drawn.Add((position, text));
    }
}
