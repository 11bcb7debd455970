// Test helpers: each test starts on a fresh engine stand-in, a new data folder and the game's static state as it was
// when the program started.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static Dictionary<FieldInfo, object> initialStatics;
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest(string firstScene = "Start")
    {
        Application.persistentDataPath = dataPath;
        Engine.Reset(firstScene);
        ResetStatics();
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    static void ResetStatics()
    {
        if (initialStatics == null)
        {
            initialStatics = typeof(Ball).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .ToDictionary(f => f, f => Copy(f.GetValue(null)));
        }
        foreach (KeyValuePair<FieldInfo, object> pair in initialStatics) pair.Key.SetValue(null, Copy(pair.Value));
    }

    static object Copy(object value)
    {
        if (value is IList && !(value is Array)) return Activator.CreateInstance(value.GetType(), value);
        if (value is Hashtable) return new Hashtable((Hashtable)value);
        return value;
    }

    /// <summary>A scene object with the given components, added in order as the scene holds them.</summary>
    protected static GameObject Make(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>A scene object with the given components, made a child of parent (keeping its world position).</summary>
    protected static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = Make(name, components);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>Holds an input for one frame and lets it go in the next.</summary>
    protected static void Hold(Action<bool> set)
    {
        set(true);
        Engine.Step();
        set(false);
        Engine.Step();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step();
    }
}
