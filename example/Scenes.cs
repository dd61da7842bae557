// The engine's part of the start: a builder for each scene that the scripts load, holding just the
// objects and components that the scripts use, wired as they expect. No art.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>Where each level's final marker and the "Mud" lie, ahead of the vehicle.</summary>
    public static readonly Vector3 Ahead = new(0, 0, 20), Mud = new(20, 0, 20);

    public static void Register()
    {
        Player.Register("Home", () => Camera(Wired<MainMenu>("Main Camera").gameObject));
        Player.Register("LevelSelection", () => Wired<LevelSelection>("LevelSelection").Lock_Images =
            Enumerable.Range(1, 12).Select(level => new GameObject("Lock " + level)).ToArray());
        Player.Register("GamePlay", () =>
        {
            Wired<GameController>("GameController");
            new GameObject("lookAt_Arrow").AddComponent<LookAtClass>();
            var knob = new GameObject("JoyStick").AddComponent<JoyStick>();
            knob.gameObject.AddComponent<SphereCollider>();
            knob.cameraObject = Camera(new GameObject("Main Camera"));
            knob.cameraObject.transform.position = new Vector3(0, 0, -10);
            var vehicle = new GameObject("Vehicle") { tag = "car" };
            vehicle.AddComponent<Rigidbody>().useGravity = false;
            vehicle.AddComponent<VehicleControl>().joyStick = knob;
            var hull = new GameObject("Hull") { tag = "CARCollision" };
            hull.AddComponent<SphereCollider>();
            hull.transform.parent = vehicle.transform;
            new GameObject("Mud") { tag = "Mud" }.transform.position = Mud;
            new GameObject("Level_Cargo").AddComponent<Level_Cargo>().Level_Objectives =
                Enumerable.Range(1, 12).Select(FinalMarker).ToArray();
        });
        Player.Register("LevelEnd", () =>
        {
            Camera(new GameObject("Main Camera"));
            Wired<LevelCompleteScript>("LevelComplete");
        });
    }

    /// <summary>A component on a new object, each GameObject field wired to an inactive object of the field's name.</summary>
    public static T Wired<T>(string name) where T : Component, new()
    {
        var component = new GameObject(name).AddComponent<T>();
        foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            var wired = new GameObject(field.Name);
            wired.SetActive(false);
            field.SetValue(component, wired);
        }
        return component;
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static GameObject Camera(GameObject camera)
    {
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        return camera;
    }

    /// <summary>A level's objective set: its last objective, a marker that the vehicle reaches.</summary>
    static GameObject FinalMarker(int level)
    {
        var set = new GameObject("Level " + level);
        var marker = new GameObject("Marker").AddComponent<LevelObjectives>();
        marker.isLatTraget = true;
        marker.transform.parent = set.transform;
        Marker(marker, Ahead).radius = 2;
        return set;
    }

    /// <summary>Makes the objective's object a trigger tagged "NewSpher" at the point, with a renderer and a child arrow.</summary>
    public static SphereCollider Marker(LevelObjectives objective, Vector3 at)
    {
        objective.gameObject.tag = "NewSpher";
        objective.transform.position = at;
        var trigger = objective.gameObject.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        objective.gameObject.AddComponent<Renderer>();
        new GameObject("Arrow").transform.parent = objective.transform;
        return trigger;
    }
}
