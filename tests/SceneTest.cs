using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the stand-in afresh with the game's input actions and project layers, and
/// builds its scene as Unity loads one: objects inactive, components added and set, then activated.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly InputActionAsset actions;
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
    protected readonly List<string> loads = new List<string>();

    protected SceneTest()
    {
        Host.Reset();
        // Unity's domain reload clears the scripts' static events, so no handler of one test's
        // scene reaches the next test.
        typeof(Broadcaster).GetField("UpdateGameStates", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(TryBroadcastEvent).GetField("MyBroadcastEvent", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Host.LogToConsole = false;
        Host.SceneLoaded += loads.Add;
        Host.DefineLayer(8, "Piste");
        Host.DefineLayer(9, "Empty Space");
        Application.dataPath = folder;
        Application.persistentDataPath = folder;
        actions = InputActionAsset.FromJson(File.ReadAllText("Controls.inputactions"));
    }

    public virtual void Dispose()
    {
        Host.Reset();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// An inactive object with the given components; the caller sets their fields and activates it.
    /// </summary>
    protected static GameObject Make(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in components) { go.AddComponent(type); }
        return go;
    }

    protected static T Get<T>(GameObject go)
    {
        return go.GetComponent<T>();
    }
}
