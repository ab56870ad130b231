/*
 * Plain stand-in for the Unity engine, written for this project: not Unity's code. Logging,
 * camera, UI, text, sound, animators, effects, assets, preferences, the application and scenes;
 * what a renderer or speaker would show is printed instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Host.Print(message?.ToString());
        public static void LogWarning(object message) => Host.Print("Warning: " + message);
        public static void LogError(object message) => Host.Print("Error: " + message);
        /// <summary>
        /// This stub draws nothing, where Unity draws the ray as a line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.objects.Where(g => g.CompareTag("MainCamera") && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Canvas : Behaviour { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip) => Host.Print($"sound {clip?.name} at volume {volume * AudioListener.volume:0.##}");
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for one run, unlike Unity, which keeps PlayerPrefs
        /// between runs.
        /// </summary>
        internal static readonly Dictionary<string, float> prefs = new Dictionary<string, float>();

        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out var value) ? value : 0;
    }

    public static class Application
    {
        // The version of the program that runs.
        public static string version => Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion.Split('+')[0];

        public static void Quit()
        {
            // This stub prints and sets a flag that ends Main's input loop, where Unity closes the
            // player, and ignores the call in the editor.
            Host.Print("quit");
            Host.QuitRequested = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name) => this.name = name;

        public string name { get; }
    }

    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene(Host.activeScene);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToList())
                try { call(); }
                catch (Exception e) { Host.Report(e, call.Method.Name); }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToList())
                try { call(arg0); }
                catch (Exception e) { Host.Report(e, call.Method.Name); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        float m_Value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => m_Value;
            set
            {
                // This stub always clamps to 0 to 1: it has no minValue, maxValue or wholeNumbers,
                // which Unity's Slider applies here instead.
                value = Math.Clamp(value, 0, 1);
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.VFX
{
    public class VisualEffect : Behaviour
    {
        public void Play() => Host.Print($"effect {name} play");
        public void Stop() => Host.Print($"effect {name} stop");
    }
}

namespace UnityEngine.Rendering
{
    // Named in a using directive only.
    public static class GraphicsSettings { }
}

namespace UnityEngine.Assertions
{
    // Named in a using directive only.
    public static class Assert { }
}

namespace TMPro
{
    using UnityEngine;

    public class TMP_Text : Behaviour
    {
        string m_Text = "";
        [NonSerialized] internal string shown = "";

        // A visible text that reads otherwise at the end of a frame is printed, as the screen would show it.
        public string text
        {
            get => m_Text;
            set
            {
                m_Text = value;
                if (Host.loading) shown = value;
                else Host.texts.Add(this);
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public abstract class TMP_InputValidator : Object
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
