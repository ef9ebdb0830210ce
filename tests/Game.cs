using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes on the engine stand-in, as the start does.
static class Game
{
    public static readonly List<string> Loads = new List<string>();

    static Game()
    {
        SceneManager.sceneLoaded += (scene, mode) => Loads.Add(scene.name);
    }

    public static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public static void Start(string scene)
    {
        Host.Reset();
        Scenes.Register();
        Host.Load(scene);
        Loads.Clear();
    }

    // A scene of the test's own, for scripts that no scene of the game holds.
    public static void Build(Action build)
    {
        Host.Reset();
        Host.AddScene("Test", build);
        Host.Load("Test");
    }

    // A top-down level's player, with or without the enemy spawner.
    public static GameObject Player(string scene, bool enemies = true)
    {
        Start(scene);
        Find("EnemySpawner").SetActive(enemies);
        return Find("Player");
    }

    public static GameObject Find(string name)
    {
        return Host.Find(name);
    }

    // What the game printed while it played.
    public static string Log(Action play)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    // Something with this tag, and a trigger box, comes to the target for one frame.
    public static void Touch(string tag, GameObject target)
    {
        var thing = new GameObject(tag) { tag = tag };
        thing.transform.position = target.transform.position;
        thing.AddComponent<Collider2D>().isTrigger = true;
        Host.Frame();
        UnityEngine.Object.Destroy(thing);
    }
}
