using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a reset engine, the game's statics at their first values, and a fresh console.</summary>
public abstract class EngineTest
{
    protected readonly StringWriter console = new StringWriter();

    protected EngineTest()
    {
        Engine.Reset();
        foreach (Type type in typeof(GameConstants).Assembly.GetTypes())
            if (type.TypeInitializer != null) type.TypeInitializer.Invoke(null, null);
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

    protected static T Make<T>(string name, GameObject parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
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
