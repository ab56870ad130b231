/*
 * Plain stand-in for the Unity engine, written for this project: not Unity's code. Host is the
 * stand-in's own class (no Unity name) through which a host program registers scene builders,
 * loads a scene, runs frames with the input held in them, makes prefab assets and resets the world.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public static class Host
    {
        public static Action<string> Output = Console.WriteLine;
        public static float Step = 0.05f;
        public static bool QuitRequested { get; internal set; }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<TMPro.TMP_Text> texts = new List<TMPro.TMP_Text>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), wasHeld = new HashSet<KeyCode>();
        internal static Vector2 mouse;
        internal static float wheel;
        internal static string activeScene = "", pendingScene;
        internal static bool loading;

        public static IEnumerable<GameObject> Objects => objects.ToArray();

        public static void Register(string scene, Action build) => scenes[scene] = build;

        public static void Load(string scene)
        {
            pendingScene = scene;
            LoadPending();
        }

        // A prefab asset: belongs to no scene, is never updated or found, and is copied by Instantiate.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        // One frame: input, Start, the UI events (clicks, slider moves), Update, movement, trigger messages,
        // destroys, then a scene load asked for.
        public static void Frame(IEnumerable<KeyCode> keys, Vector2 look = default, float scroll = 0, Action ui = null)
        {
            (wasHeld, held, mouse, wheel) = (held, new HashSet<KeyCode>(keys), look, scroll);
            Time.deltaTime = Step;
            Time.time += Step;
            InputAction.Raise();
            foreach (var b in Behaviours())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            try { ui?.Invoke(); }
            catch (Exception e) { Report(e, "UI"); }
            // Only Start and Update are sent each frame; this stub never calls FixedUpdate or
            // LateUpdate, which Unity does.
            foreach (var b in Behaviours())
                if (b.started && Live(b)) Send(b, "Update");
            foreach (var agent in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<NavMeshAgent>().ToList())
                agent.Move(Step);
            foreach (var body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody>().ToList())
                body.Move(Step);
            // Trigger messages come after Update and movement here, whereas Unity sends
            // OnTriggerEnter and OnTriggerExit in its physics step, before Update.
            Physics.Triggers();
            foreach (var t in texts.Distinct().Where(t => t.text != t.shown && t.gameObject.activeInHierarchy).ToList())
            {
                t.shown = t.text;
                Print($"text {t.name}: \"{t.text?.Replace("\n", "\\n")}\"");
            }
            texts.Clear();
            while (doomed.Count > 0)
            {
                var obj = doomed[0];
                doomed.RemoveAt(0);
                Kill(obj);
            }
            if (pendingScene != null) LoadPending();
        }

        public static void Reset()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            doomed.Clear();
            texts.Clear();
            InputAction.live.Clear();
            Physics.touching.Clear();
            PlayerPrefs.prefs.Clear();
            (held, wasHeld, activeScene, pendingScene, QuitRequested) = (new HashSet<KeyCode>(), new HashSet<KeyCode>(), "", null, false);
            (Time.time, AudioListener.volume, Cursor.lockState, Cursor.visible) = (0, 1, CursorLockMode.None, true);
        }

        internal static void Print(string line) => Output($"{Time.time:0.00} {activeScene}: {line}");

        internal static void Report(Exception e, string where)
        {
            if (e is TargetInvocationException) e = e.InnerException;
            Print($"{e.GetType().Name}: {e.Message} (in {where})");
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        // Calls a message by name on a behaviour, private or public, declared on its class or a base.
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[(type, message)] = method;
            }
            try { method?.Invoke(b, args); }
            catch (Exception e) { Report(e, $"{type.Name}.{message}"); }
        }

        internal static void Awaken(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        // Messages for an object and its active children that became active or inactive.
        internal static void Activate(GameObject go, bool active)
        {
            if (loading) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (active && !b.awoken) Awaken(b);
                else if (b.enabled && b.awoken) Send(b, active ? "OnEnable" : "OnDisable");
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject, active);
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
                if (go.activeInHierarchy) Activate(go, false);
                go.components.ForEach(c => c.destroyed = true);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        static void LoadPending()
        {
            var scene = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(scene, out var build))
            {
                Print($"Error: Scene '{scene}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var go in objects.Where(g => g.scene.name != "DontDestroyOnLoad").ToList()) Kill(go);
            activeScene = scene;
            Print("load " + scene);
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var go in objects.Where(g => g.sceneName == scene).ToList())
                foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken && go.activeInHierarchy) Awaken(b);
        }
    }
}
