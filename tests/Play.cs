using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Starts the game afresh, as a first run on a new device, and plays it through the example's commands.
/// </summary>
public static class Play
{
    static StringWriter output;
    static Dictionary<FieldInfo, object> initial;

    /// <summary>
    /// A new world and a new process's statics, then the example's start; the menu is up after 1 s.
    /// </summary>
    public static void Start(Action setup = null)
    {
        Engine.Reset();
        setup?.Invoke();
        if (initial == null)
        {
            initial = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(Main).Assembly.GetTypes())
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        initial[f] = f.GetValue(null);
        }
        foreach (var pair in initial)
            pair.Key.SetValue(null, pair.Value);
        output = new StringWriter();
        Console.SetOut(output);
        Program.Start();
        Do("wait 1.1");
    }

    /// <summary>
    /// Runs example commands, one a line.
    /// </summary>
    public static void Do(params string[] commands)
    {
        foreach (string c in commands)
            Program.Run(c);
    }

    /// <summary>
    /// What the game printed since the last call.
    /// </summary>
    public static string Output()
    {
        string s = output.ToString();
        output.GetStringBuilder().Clear();
        return s;
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    public static T One<T>() where T : UnityEngine.Object
    {
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    public static T[] All<T>() where T : UnityEngine.Object
    {
        return (T[])UnityEngine.Object.FindObjectsOfType(typeof(T));
    }

    public static string Scene
    {
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }

    /// <summary>
    /// Runs frames until the condition holds, at most the given seconds; true when it held.
    /// </summary>
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Engine.FrameTime; i++)
        {
            if (condition())
                return true;
            Engine.Frame();
        }
        return condition();
    }

    /// <summary>
    /// Starts the game and plays stage n as its menu button does.
    /// </summary>
    public static void Stage(int n)
    {
        Start();
        One<Main>().LoadStage(n);
        Do("wait 0.04");
    }

    public static Transform Player
    {
        get { return Find("Player").transform; }
    }

    /// <summary>
    /// Runs under the target and fires until it is gone; true when it went.
    /// </summary>
    public static bool Shoot(GameObject target, float seconds = 10)
    {
        for (float t = 0; t < seconds && target != null; t += 0.32f)
        {
            Player.position = new Vector3(target.transform.position.x, Player.position.y, 0);
            Do("press Fire");
            Until(() => target == null, 0.32f);
        }
        return target == null;
    }

    /// <summary>
    /// Pops bubbles until none is left, or the level is no longer the one named, with bubbles passing through the player meanwhile.
    /// </summary>
    public static void PopAll(string level = null)
    {
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, true);
        while (All<BubblesMovement>().Length > 0 && (level == null || Text("CurrentStage") == level))
            Assert.True(Shoot(All<BubblesMovement>()[0].gameObject));
        Physics2D.IgnoreLayerCollision(Scenes.BubblesLayer, Scenes.PlayerLayer, false);
    }
}
