/*
 * Plain stand-in for the Unity engine, written for this project: not Unity's code. Keys, the
 * cursor and input actions, read from the keys, mouse movement and wheel the host gives each frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Return, Escape, Space, A, C, D, F, Q, S, W, Mouse0, Mouse1 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Host.held.Contains(key) && !Host.wasHeld.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Host.held.Contains(key) && Host.wasHeld.Contains(key);
        /// <summary>
        /// Only Mouse0 and Mouse1 exist here, so button 2 and above is never reported as down,
        /// unlike Unity, which also reports the middle and extra mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }
}

namespace UnityEngine.InputSystem
{
    // Bound to "<Keyboard>/key", "<Mouse>/delta", "<Mouse>/scroll/up" or "/down", or to a 2DVector composite of keys.
    public class InputAction
    {
        /// <summary>
        /// The context carries nothing in this stub, while Unity's context can read the action's
        /// value and phase.
        /// </summary>
        public struct CallbackContext { }

        public struct CompositeSyntax
        {
            readonly InputAction action;

            internal CompositeSyntax(InputAction action) => this.action = action;

            public CompositeSyntax With(string part, string path)
            {
                action.bindings.Add((part.ToLower(), path));
                return this;
            }
        }

        internal static readonly List<InputAction> live = new List<InputAction>();
        readonly List<(string part, string path)> bindings = new List<(string, string)>();

        public InputAction(string name = null, string binding = null)
        {
            if (binding != null) bindings.Add((null, binding));
        }

        public event Action<CallbackContext> performed;
        public bool enabled => live.Contains(this);

        /// <summary>
        /// The composite name is ignored, so every composite is read as a vector from up, down,
        /// left and right parts.
        /// </summary>
        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax(this);

        public void Enable()
        {
            if (!enabled) live.Add(this);
        }

        public void Disable() => live.Remove(this);

        public TValue ReadValue<TValue>() where TValue : struct
        {
            float x = 0, y = 0;
            foreach (var (part, path) in enabled ? bindings : new List<(string, string)>())
            {
                float on = Pressed(path, false) ? 1 : 0;
                if (path == "<Mouse>/delta") (x, y) = (Host.mouse.x, Host.mouse.y);
                else if (part == "up") y += on;
                else if (part == "down") y -= on;
                else if (part == "left") x -= on;
                else if (part == "right") x += on;
            }
            var value = new Vector2(x, y);
            if (bindings[0].part != null && value.magnitude > 1) value = new Vector2(x / value.magnitude, y / value.magnitude);
            return (TValue)(object)value;
        }

        static bool Pressed(string path, bool thisFrame)
        {
            if (path == "<Mouse>/scroll/up") return Host.wheel > 0;
            if (path == "<Mouse>/scroll/down") return Host.wheel < 0;
            if (!path.StartsWith("<Keyboard>/") || !Enum.TryParse(path.Substring(11), true, out KeyCode key)) return false;
            return thisFrame ? Input.GetKeyDown(key) : Input.GetKey(key);
        }

        // Raises performed on each enabled action whose button went down, or whose wheel turned its way, this frame.
        internal static void Raise()
        {
            foreach (var action in live.ToList())
                if (action.bindings.Any(b => b.part == null && Pressed(b.path, true)))
                    try { action.performed?.Invoke(default); }
                    catch (Exception e) { Host.Report(e, "performed"); }
        }
    }
}
