using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scenes through the stand-in's host and plays typed input lines, as a player would.
public abstract class World
{
    protected readonly List<string> printed = new List<string>();

    protected void Start(string scene)
    {
        Host.Reset();
        Scenes.Register();
        Host.Output = printed.Add;
        Host.Load(scene);
    }

    // Level1 started with Enter, then the later scene loaded with that player carried on, and started too.
    protected void Reach(string scene)
    {
        Start("Level1");
        Enter();
        if (scene != "Level1") Go(scene);
    }

    protected static void Go(string scene)
    {
        Host.Load(scene);
        Enter();
    }

    protected static void Enter() => Play("", "Return", "", "");

    protected static void Play(params string[] lines)
    {
        foreach (var line in lines) global::Play.Line(line);
    }

    protected static GameObject Find(string name) => Host.Objects.Last(g => g.name == name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string Text(string name) => Get<TMP_Text>(name).text;
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    protected bool Printed(string end) => printed.Any(line => line.EndsWith(end));
}
