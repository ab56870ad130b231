/*
 * The host's part, where Unity's player would be: loads the game's scenes (Scenes.cs) and plays
 * frames of 0.05 s from the input typed on standard input, one line at a time (see README).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "phone")
        {
            Phone(args[1]);
            return;
        }
        Scenes.Register();
        Host.Load(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null) Play.Line(line);
        if (!Host.QuitRequested) Play.Show();
    }

    // Types each character into a field with the phone number validator, as a TextMeshPro input field calls it.
    static void Phone(string typed)
    {
        var validator = new TMP_PhoneNumberValidator();
        string text = "";
        int caret = 0;
        foreach (char ch in typed)
            Console.WriteLine(validator.Validate(ref text, ref caret, ch) == 0 ? $"'{ch}' refused: \"{text}\"" : $"'{ch}': \"{text}\" caret {caret}");
    }
}

public static class Play
{
    static readonly string[] Bools = { "isOpen", "chestOpen", "isWalking", "isRunning", "isIdle", "IsMoving" };

    // "[N] TOKEN...": N frames (default 1) with the tokens held; a line of only "show" or a comment runs none.
    public static void Line(string line)
    {
        int comment = line.IndexOf('#');
        var tokens = (comment < 0 ? line : line.Substring(0, comment)).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        if (tokens.Count == 0 && comment >= 0) return;
        int frames = 1;
        if (tokens.Count > 0 && int.TryParse(tokens[0], out int n)) (frames, tokens) = (n, tokens.Skip(1).ToList());
        var keys = new List<KeyCode>();
        Action ui = null;
        var look = Vector2.zero;
        float scroll = 0;
        bool show = tokens.Remove("show");
        if (show && tokens.Count == 0) frames = 0;
        foreach (var token in tokens)
        {
            var parts = token.Split('=', 2);
            if (parts[0] == "look" && parts.Length == 2 && parts[1].Split(',') is var xy && xy.Length == 2) look = new Vector2(float.Parse(xy[0]), float.Parse(xy[1]));
            else if (parts[0] == "scroll" && parts.Length == 2) scroll = float.Parse(parts[1]);
            else if (parts[0] == "click" && parts.Length == 2) ui += () => Click(parts[1]);
            else if (parts[0] == "slider" && parts.Length == 2 && parts[1].Split('=') is var nv && nv.Length == 2) ui += () => Move(nv[0], float.Parse(nv[1]));
            else if (parts.Length == 1 && Enum.TryParse(token, out KeyCode key)) keys.Add(key);
            else Console.WriteLine($"unknown input: {token}");
        }
        for (int i = 0; i < frames && !Host.QuitRequested; i++) Host.Frame(keys, look, scroll, i == 0 ? ui : null);
        if (show) Show();
    }

    // A mouse click on the active button of that name, or a move of the active slider of that name.
    static void Click(string name) => Act<Button>(name, button => button.onClick.Invoke());
    static void Move(string name, float value) => Act<Slider>(name, slider => slider.value = value);

    static void Act<T>(string name, Action<T> act) where T : Behaviour
    {
        var target = Host.Objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null && c.enabled);
        if (target == null) Console.WriteLine($"nothing active by that name: {name}");
        else act(target);
    }

    // The screen: the cursor, then each active object with its position and what it shows.
    public static void Show()
    {
        Console.WriteLine($"screen: cursor {Cursor.lockState}, {(Cursor.visible ? "visible" : "hidden")}");
        foreach (var go in Host.Objects.Where(g => g.activeInHierarchy))
        {
            string shows = go.GetComponent<TMP_Text>() is TMP_Text t && t.text != "" ? $" text \"{t.text.Replace("\n", "\\n")}\"" : "";
            if (go.GetComponent<Image>() is Image image) shows += image.enabled ? $" image {image.sprite?.name}" : " image hidden";
            if (go.GetComponent<Slider>() is Slider slider) shows += $" slider {slider.value:0.##}";
            if (go.GetComponent<Button>() != null) shows += " button";
            if (go.GetComponent<Animator>() is Animator animator) shows += string.Concat(Bools.Where(animator.GetBool).Select(b => " " + b));
            Console.WriteLine($"  {go.name} {go.transform.position}{shows}");
        }
    }
}
