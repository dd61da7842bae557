using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player with the example's scenes, its console kept in log.</summary>
public abstract class SceneTest
{
    protected readonly StringWriter log = new();

    protected SceneTest()
    {
        Player.Reset();
        Scenes.Register();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.identifier = "com.test.trucks";
        Application.companyName = "Studio";
        Console.SetOut(log);
    }

    /// <summary>Loads and starts the scene, then finds the named object's T; requests start empty.</summary>
    protected static T Load<T>(string scene, string name)
    {
        Application.LoadLevel(scene);
        Player.Frame();
        Application.requests.Clear();
        Player.Frame();
        return Scenes.Find<T>(name);
    }

    protected static void Near(Vector3 expected, Vector3 actual) => Assert.Equal(0, (expected - actual).magnitude, 2);

    protected static void Pull(Vector2 from, Vector2 to)
    {
        Input.Press(from);
        Player.Frame();
        Input.Move(to);
        Player.Frame();
    }
}
