using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player for each test, its console kept in log.</summary>
public abstract class SceneTest
{
    protected readonly StringWriter log = new();

    protected SceneTest()
    {
        Player.Reset();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Console.SetOut(log);
    }

    /// <summary>A component on a new object, each GameObject field wired to an object of the field's name.</summary>
    protected static T Wired<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        var component = new GameObject(name) { tag = tag }.AddComponent<T>();
        foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var wired = new GameObject(field.Name);
            wired.SetActive(false);
            field.SetValue(component, wired);
        }
        return component;
    }

    protected static SphereCollider Sphere(string name, string tag, Vector3 at, bool isTrigger = false)
    {
        var sphere = new GameObject(name) { tag = tag }.AddComponent<SphereCollider>();
        sphere.transform.position = at;
        sphere.isTrigger = isTrigger;
        return sphere;
    }

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, was {actual}");

    protected static GameObject MainCamera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        return camera;
    }

    /// <summary>The joystick knob at the origin, seen by a camera 10 units behind it.</summary>
    protected static JoyStick Knob()
    {
        var knob = new GameObject("JoyStick").AddComponent<JoyStick>();
        knob.cameraObject = MainCamera();
        knob.cameraObject.transform.position = new Vector3(0, 0, -10);
        return knob;
    }

    /// <summary>A vehicle tagged "car" driven by a new knob, its Rigidbody without gravity.</summary>
    protected static Rigidbody Vehicle(string name)
    {
        var vehicle = Sphere(name, "car", Vector3.zero).gameObject;
        vehicle.AddComponent<VehicleControl>().joyStick = Knob();
        var body = vehicle.AddComponent<Rigidbody>();
        body.useGravity = false;
        return body;
    }

    protected static void Pull(Vector2 from, Vector2 to)
    {
        Input.Press(from);
        Player.Frame();
        Input.Move(to);
        Player.Frame();
    }
}
