using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a reset engine, the game's statics at their first values, and a fresh console.</summary>
public abstract class EngineTest
{
    static readonly (FieldInfo, object)[] firstValues = typeof(GameConstants).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral).Select(f => (f, f.GetValue(null))).ToArray();

    protected readonly StringWriter console = new StringWriter();

    /// <summary>When the step that the test times was taken.</summary>
    protected float start;

    protected EngineTest()
    {
        Engine.Reset();
        foreach (var (field, value) in firstValues) field.SetValue(null, value);
        Console.SetOut(console);
    }

    /// <summary>Loads a scene that the test builds, and runs its first frame.</summary>
    protected static void Load(string scene, Action build)
    {
        Engine.AddScene(scene, build);
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    protected static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    protected static T Make<T>(string name, GameObject parent = null) where T : Component { return Make(name, parent).AddComponent<T>(); }

    /// <summary>Runs the frame that a scene change takes and asserts that it went through Loading towards next.</summary>
    protected static void LeavesThroughLoadingTo(string next)
    {
        Engine.Frame();
        Assert.Equal(next, PlayerPrefs.GetString("NextScene"));
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    protected static void RunTo(float time)
    {
        while (Time.timeSinceLevelLoad < time) Engine.Frame();
    }

    /// <summary>Asserts that the object shows that many seconds after start, and not before.</summary>
    protected void Within(float seconds, GameObject shown)
    {
        RunTo(start + seconds - 0.05f);
        Assert.False(shown.activeSelf);
        RunTo(start + seconds + 0.05f);
        Assert.True(shown.activeSelf);
    }

    /// <summary>Gives each empty GameObject field of the script an object of that name, with an Animator.</summary>
    protected static void MakeFields(Component script, Func<string, bool> active)
    {
        foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(script) == null))
        {
            GameObject o = Make(field.Name, null, active(field.Name));
            o.AddComponent<Animator>();
            field.SetValue(script, o);
        }
    }
}
