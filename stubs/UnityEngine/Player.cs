// Stand-in for the Unity engine: the part of the player that runs the scene a frame at a time.
// Not Unity API: the host registers a builder for each scene, loads one and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> scene = new();
        static readonly Dictionary<string, Action> builders = new();
        static readonly List<(IEnumerator routine, float at)> routines = new();
        static HashSet<(SphereCollider, SphereCollider)> touching = new();

        internal static List<GameObject> Active => scene.Where(g => g.activeInHierarchy).ToList();
        static List<T> Components<T>() => Active.SelectMany(g => g.components.OfType<T>()).ToList();
        internal static List<SphereCollider> Colliders() => Components<SphereCollider>().Where(c => c.enabled).ToList();

        /// <summary>The builder that lays out the named scene when it is loaded.</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Clears the scene, builders, prefs, requests, input and time.</summary>
        public static void Reset()
        {
            Clear();
            builders.Clear();
            PlayerPrefs.DeleteAll();
            Application.requests.Clear();
            Application.loadedLevelName = null;
            Input.Release();
            Input.EndFrame();
            Time.time = 0;
        }

        static void Clear()
        {
            scene.Clear();
            routines.Clear();
            touching.Clear();
            Application.pending = null;
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (int frames = (int)MathF.Ceiling(seconds / deltaTime); frames > 0; frames--) Frame(deltaTime);
        }

        public static void Frame(float deltaTime = 0.02f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Each("Awake", b => !b.awoken && (b.awoken = true));
            Each("Start", b => b.enabled && !b.started && (b.started = true));
            Each("Update", b => b.enabled && b.started);
            foreach (var due in routines.Where(r => r.at <= Time.time).ToList())
            {
                routines.Remove(due);
                Resume(due.routine);
            }
            foreach (var body in Components<Rigidbody>().Where(b => !b.isKinematic))
            {
                if (body.useGravity) body.velocity.y -= 9.81f * deltaTime;
                body.transform.position += body.velocity * deltaTime;
            }
            Triggers();
            Each("LateUpdate", b => b.enabled && b.started);
            Input.EndFrame();
            if (Application.pending is string next)
            {
                Clear();
                Application.loadedLevelName = next;
                if (builders.TryGetValue(next, out var build)) build();
            }
        }

        /// <summary>Runs a coroutine to its next yield and keeps it until its wait is over.</summary>
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        static void Each(string message, Func<MonoBehaviour, bool> due)
        {
            foreach (var behaviour in Components<MonoBehaviour>())
                if (behaviour.gameObject.activeInHierarchy && due(behaviour)) behaviour.Call(message, null);
        }

        /// <summary>Enter, Stay and Exit between overlapping sphere colliders where one is a trigger.</summary>
        static void Triggers()
        {
            var colliders = Colliders();
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach (var pair in now) Send(touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter", pair);
            foreach (var pair in touching.Except(now)) Send("OnTriggerExit", pair);
            touching = now;
        }

        static void Send(string message, (SphereCollider a, SphereCollider b) pair)
        {
            pair.a.SendMessage(message, pair.b);
            pair.b.SendMessage(message, pair.a);
        }
    }
}
