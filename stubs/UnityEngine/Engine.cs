// Stand-in for the Unity engine: the host side. It keeps the scene's objects, loads scenes at the end
// of a frame, runs frames (Start, FixedUpdate and the fixed physics step, Update, coroutines, OnGUI)
// and delivers the contacts that the host reports. Messages are found by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool loading;
        private static int? pendingScene;
        private static double fixedTime;
        internal static long frame;
        internal static Scene activeScene;

        /// <summary>Whether the last frame loaded a scene.</summary>
        public static bool loaded { get; private set; }

        /// <summary>Registers a scene; its build index is the order of registration.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Takes an object out of the scene, as a prefab that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject part in Tree(go))
            {
                part.inScene = false;
                objects.Remove(part);
            }
            return go;
        }

        /// <summary>Destroys every object, kept ones too, and sets the clock, input and ads back.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
            {
                Destroy(go);
            }
            scenes.Clear();
            pendingScene = null;
            activeScene = default;
            Time.Reset();
            fixedTime = 0;
            Input.Reset();
            Debug.lines.Clear();
            GUI.drawn.Clear();
            Advertisement.ready = false;
            Advertisement.result = ShowResult.Finished;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame()
        {
            frame++;
            loaded = false;
            Time.Advance(FrameTime);
            foreach (MonoBehaviour mb in Behaviours().Where(mb => mb.awoken && !mb.started).ToList())
            {
                if (mb.gameObject.activeInHierarchy && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                fixedTime += Time.deltaTime;
                while (fixedTime >= Time.fixedDeltaTime - 1e-6)
                {
                    fixedTime -= Time.fixedDeltaTime;
                    Send("FixedUpdate");
                    // Each fixed step only moves every active Rigidbody2D by velocity times
                    // fixedDeltaTime; this loop applies no gravity, drag or collision response as
                    // Unity's physics does, and contacts reach scripts only when the host calls
                    // Contact.
                    foreach (Rigidbody2D body in Active().Select(go => go.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
                    {
                        body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                    }
                }
            }
            Send("Update");
            foreach (MonoBehaviour mb in Behaviours().ToList())
            {
                foreach (Coroutine c in mb.coroutines.ToList())
                {
                    if (mb.coroutines.Contains(c) && frame >= c.resumeFrame && (c.ready == null || c.ready()))
                    {
                        Step(mb, c);
                    }
                }
            }
            GUI.drawn.Clear();
            Send("OnGUI");
            if (pendingScene is int index)
            {
                pendingScene = null;
                Load(index);
                loaded = true;
            }
        }

        /// <summary>Runs frames for the given number of seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// A contact reported by the host: a trigger when either collider is one, sending
        /// OnTriggerEnter2D with the other collider to both sides, else OnCollisionEnter2D.
        /// </summary>
        public static void Contact(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            bool trigger = ca.isTrigger || cb.isTrigger;
            foreach ((GameObject self, GameObject other, Collider2D otherCollider) in new[] { (a, b, cb), (b, a, ca) })
            {
                if (!self.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in self.components.OfType<MonoBehaviour>().ToList())
                {
                    if (trigger) Call(mb, "OnTriggerEnter2D", otherCollider);
                    else Call(mb, "OnCollisionEnter2D", new Collision2D(other));
                }
            }
        }

        internal static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count) throw new ArgumentException("Scene " + index + " is not in the build");
            pendingScene = index;
        }

        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        private static void Load(int index)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
            {
                Destroy(go);
            }
            activeScene = new Scene { name = scenes[index].name, buildIndex = index };
            loading = true;
            try
            {
                scenes[index].build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
            {
                Awaken(go);
            }
        }

        /// <summary>The active objects of the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> Active() => objects.Where(go => go.activeInHierarchy).ToList();

        private static IEnumerable<MonoBehaviour> Behaviours() => Active().SelectMany(go => go.components.OfType<MonoBehaviour>());

        private static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject)));

        public static GameObject Root(GameObject go) => go.transform.parent == null ? go : Root(go.transform.parent.gameObject);

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static void Attach(GameObject go, Component component)
        {
            component.gameObject = go;
            go.components.Add(component);
        }

        /// <summary>Awake for every component of an active object that has had none, unless a scene is being built.</summary>
        internal static void Awaken(GameObject go)
        {
            if (loading) return;
            foreach (GameObject part in Tree(go).Where(p => p.activeInHierarchy).ToList())
            {
                foreach (Component c in part.components.ToList())
                {
                    if (c.awoken || part.destroyed) continue;
                    c.awoken = true;
                    if (c is MonoBehaviour mb) Call(mb, "Awake");
                }
            }
        }

        /// <summary>
        /// Unity sends OnEnable when an object becomes active and OnDisable when it goes inactive;
        /// this stub sends neither, and only runs Awake on activation and drops the coroutines of
        /// the whole tree on deactivation.
        /// </summary>
        internal static void SetActive(GameObject go, bool value)
        {
            go.active = value;
            if (value)
            {
                Awaken(go);
                return;
            }
            foreach (MonoBehaviour mb in Tree(go).SelectMany(p => p.components.OfType<MonoBehaviour>()))
            {
                mb.coroutines.Clear();
            }
        }

        /// <summary>
        /// Unity defers Destroy until after the current Update loop, so the object still works
        /// until then; here it is removed and marked destroyed at once, with OnDestroy called
        /// during the call. Destroying a Transform, which Unity refuses with an error, destroys its
        /// whole game object here.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is Component component && !(obj is Transform))
            {
                component.gameObject.components.Remove(component);
                Dispose(component);
                return;
            }
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            foreach (GameObject part in Tree(go).ToList())
            {
                foreach (Component c in part.components.ToList())
                {
                    Dispose(c);
                }
                objects.Remove(part);
                part.destroyed = true;
            }
            go.transform.parent = null;
        }

        private static void Dispose(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                mb.coroutines.Clear();
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var go = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localScale = original.transform.localScale;
            go.transform.rotation = original.transform.rotation;
            // Every field of each component is copied as it is, so the copy shares any list or
            // object the original refers to; Unity's Instantiate copies serialized fields only and
            // points references to parts of the copied hierarchy at their clones, which this copy
            // does not.
            foreach (Component c in original.components.Skip(1))
            {
                var copy = (Component)c.ShallowCopy();
                copy.awoken = copy.started = false;
                copy.Cloned();
                Attach(go, copy);
            }
            foreach (Transform child in original.transform)
            {
                Clone(child.gameObject, go.transform);
            }
            return go;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine();
            c.stack.Push(routine);
            mb.coroutines.Add(c);
            Step(mb, c);
            return c;
        }

        // Runs a coroutine up to its next wait; a yielded enumerator runs nested inside it.
        private static void Step(MonoBehaviour mb, Coroutine c)
        {
            c.ready = null;
            c.resumeFrame = frame + 1;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    moved = false;
                    c.stack.Clear();
                }
                if (!mb.coroutines.Contains(c)) return;
                if (!moved)
                {
                    c.stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds wait:
                        double until = Time.now + wait.seconds;
                        c.ready = () => Time.now >= until;
                        return;
                    case WaitForSecondsRealtime wait:
                        double realUntil = Time.real + wait.seconds;
                        c.ready = () => Time.real >= realUntil;
                        return;
                    case Coroutine other:
                        c.ready = () => other.done;
                        return;
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    default:
                        return;
                }
            }
            c.done = true;
            mb.coroutines.Remove(c);
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour mb in Behaviours().Where(mb => mb.started).ToList())
            {
                if (mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, message);
            }
        }

        // An exception in a script is logged and the frame goes on, as in Unity.
        internal static void Call(MonoBehaviour mb, string message, params object[] args)
        {
            var key = (mb.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = mb.GetType(); method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[key] = method;
            }
            try
            {
                method?.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        private static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
    }
}
