// Stand-in for the Unity engine: Unity's names for just what the scripts call. Transforms carry
// position only. Camera.ScreenPointToRay is a plain orthographic mapping: screen point (x, y) is
// the camera's position plus (x, y, 0), and the ray runs along the camera's forward.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only a null reference reads as false in this stub, while Unity also treats a destroyed
        /// object as false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        bool activeSelf = true;
        internal readonly List<Component> components = new();
        public Transform transform { get; }
        public override string ToString() => name;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Player.Active.FirstOrDefault(g => g.name == name);
        public static GameObject FindWithTag(string tag) => Player.Active.FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }
        /// <summary>Calls the named method, private ones too, on every component of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no component has is skipped silently here, while Unity by default
            // logs an error when a message finds no receiver.
            foreach (var component in gameObject.components.ToList()) component.Call(methodName, value);
        }
        internal void Call(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            // Only switching off calls back here, while Unity also calls OnEnable when a behaviour
            // is switched back on.
            set { if (on && !value) Call("OnDisable", null); on = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Player.Resume(routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 local;
        Transform up;
        readonly List<Transform> children = new();
        public Vector3 forward { get; set; } = new Vector3(0, 0, 1);
        public Vector3 position
        {
            get => up == null ? local : up.position + local;
            set => local = up == null ? value : value - up.position;
        }
        public Transform parent
        {
            get => up;
            set
            {
                var world = position;
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
                position = world;
            }
        }
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.GetEnumerator();
        public void LookAt(Transform target) => forward = (target.position - position).normalized;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public float magnitude => MathF.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) => vector.magnitude > maxLength ? vector.normalized * maxLength : vector;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct Plane
    {
        Vector3 normal, point;
        public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; point = inPoint; }
        public bool Raycast(Ray ray, out float enter)
        {
            float facing = Vector3.Dot(ray.direction, normal);
            enter = facing == 0 ? 0 : Vector3.Dot(point - ray.origin, normal) / facing;
            return enter > 0;
        }
    }

    public struct RaycastHit { public Collider collider; }

    public static class Physics
    {
        /// <summary>The nearest enabled sphere collider that the ray passes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (var sphere in Player.Colliders())
            {
                var toCentre = sphere.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float missBy = Vector3.Dot(toCentre, toCentre) - along * along;
                if (along >= 0 && along < nearest && missBy <= sphere.radius * sphere.radius)
                {
                    nearest = along;
                    hitInfo.collider = sphere;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Player.Active.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        public Ray ScreenPointToRay(Vector3 pos) => new(transform.position + new Vector3(pos.x, pos.y, 0), transform.forward);
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public Vector3 velocity;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Here Play always returns true and isPlaying never turns false again. Unity's Play
        /// returns false when there is no clip to play, and isPlaying ends with the clip.
        /// </summary>
        public bool Play() => isPlaying = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing in this stub, while Unity plays the clip once through the source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// One pointer, the left mouse button or finger 0, that the host presses, moves, releases or
    /// cancels between frames; a press, release or cancel reads as Down, Up, Began, Ended or Canceled
    /// for the next frame only.
    /// </summary>
    public static class Input
    {
        static bool held, wasHeld;
        static TouchPhase? phase;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// The button number is ignored, so every button reads as the one pointer, unlike Unity,
        /// which tracks each mouse button apart.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonDown(int button) => held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => wasHeld && !held;
        public static int touchCount => phase == null ? 0 : 1;
        public static Touch GetTouch(int index) => new() { position = new Vector2(mousePosition.x, mousePosition.y), phase = phase.Value };

        public static void Press(Vector2 position) { mousePosition = position; held = true; phase = TouchPhase.Began; }
        public static void Move(Vector2 position) { mousePosition = position; if (phase == TouchPhase.Stationary) phase = TouchPhase.Moved; }
        public static void Release() { held = false; if (phase != null) phase = TouchPhase.Ended; }
        public static void Cancel() { held = false; if (phase != null) phase = TouchPhase.Canceled; }
        internal static void EndFrame() { wasHeld = held; phase = held ? TouchPhase.Stationary : null; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    /// <summary>LoadLevel, OpenURL and Quit are recorded and logged; a load takes effect at the frame's end.</summary>
    public static class Application
    {
        public static RuntimePlatform platform;
        public static string identifier = "", companyName = "";
        public static string loadedLevelName { get; internal set; }
        public static readonly List<string> requests = new();
        internal static string pending;

        static void Ask(string what) { requests.Add(what); Debug.Log("Application." + what); }
        public static void LoadLevel(string name) { Ask("LoadLevel " + name); pending = name; }
        public static void OpenURL(string url) => Ask("OpenURL " + url);
        public static void Quit() => Ask("Quit");
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new();
        public static int GetInt(string key) => prefs.GetValueOrDefault(key) is int value ? value : 0;
        public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        /// <summary>
        /// Does nothing in this stub, so values live only in memory for the process, while Unity
        /// writes them to disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
