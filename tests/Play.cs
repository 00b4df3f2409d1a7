using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine and the game keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as a person would: load, click, hold keys, step frames, read.
/// </summary>
public static class Play
{
    static Play()
    {
        Scenes.Register();
    }

    /// <summary>
    /// Fresh PlayerPrefs holding the given ints, a fixed seed, then a fresh load of the scene and its first frame.
    /// </summary>
    public static void Load(string scene, params (string key, int value)[] prefs)
    {
        LoadAt(1, scene, prefs);
    }

    public static void LoadAt(int level, string scene, params (string key, int value)[] prefs)
    {
        MApplication.CurrentLevel = level;
        PlayerPrefs.DeleteAll();
        foreach (var p in prefs)
            PlayerPrefs.SetInt(p.key, p.value);
        Reload(scene);
    }

    public static void Reload(string scene)
    {
        UnityEngine.Random.seed = 7;
        Application.LoadLevel(scene);
        Engine.Step(1);
    }

    public static GameObject Find(string name) => Engine.Find(name);
    public static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static void Click(string name, string method) => Find(name).SendMessage(method);

    public static void Click(string name, string method, int frames)
    {
        Click(name, method);
        Engine.Step(frames);
    }

    public static GameObject Player => Find("Player");

    /// <summary>
    /// Makes a copy of one of the scene's prefabs, as the game's own Instantiate calls do.
    /// </summary>
    public static GameObject Spawn(string prefab, Vector3 position, Quaternion rotation)
    {
        return (GameObject)UnityEngine.Object.Instantiate(Find("Prefabs/" + prefab), position, rotation);
    }

    public static GameObject[] Named(string name) => Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).ToArray();

    /// <summary>
    /// What the scripts write to standard output while the action runs.
    /// </summary>
    public static string Output(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter s = new StringWriter();
        Console.SetOut(s);
        try { action(); } finally { Console.SetOut(old); }
        return s.ToString();
    }

    public static Vector3 Z(float z) => new Vector3(0, 0, z);
}
