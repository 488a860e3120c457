// A plain stand-in for the Unity engine's own side, which the game's scripts never call: the
// scenes, the frame loop and the key presses. It is the only addition beyond Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(double at, MonoBehaviour behaviour, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        internal static readonly List<(double at, Object obj)> destroys = new List<(double, Object)>();
        internal static KeyCode[] keys = new KeyCode[0];
        internal static double time;
        internal static string nextScene;

        public static string Scene { get; private set; }
        public static bool QuitCalled { get; internal set; }
        public static IReadOnlyList<GameObject> Objects => objects;

        // Registers the code that builds a scene's objects, for SceneManager.LoadScene.
        public static void Register(string scene, Action build) => scenes[scene] = build;

        // Starts the player: the first scene is loaded at once and Application.Quit is not called.
        public static void Boot(string scene)
        {
            QuitCalled = false;
            Load(scene);
        }

        // The state an Animator played last, null before any Play.
        public static string Played(Animator animator) => animator.state;

        // One frame in Unity's order: Start once before the first Update, then Update, then the
        // Invokes and destroys that are due, then a scene that was asked for.
        public static void Step(float deltaTime, params KeyCode[] pressed)
        {
            time += deltaTime;
            Time.deltaTime = deltaTime;
            keys = pressed;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => started.Add(b)).ToList()) Call(b, "Start");
            foreach (var b in live) Call(b, "Update");
            foreach (var due in invokes.Where(i => i.at <= time).OrderBy(i => i.at).ToList())
            {
                invokes.Remove(due);
                if (due.behaviour) Call(due.behaviour, due.method, true);
            }
            foreach (var due in destroys.Where(d => d.at <= time).ToList())
            {
                destroys.Remove(due);
                Remove(due.obj);
            }
            if (nextScene != null) Load(nextScene);
        }

        private static void Call(MonoBehaviour b, string method, bool always = false)
        {
            if (always || b.isActiveAndEnabled)
                b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        private static void Remove(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is Component c) c.gameObject.components.Remove(c);
            if (obj is GameObject o)
            {
                foreach (var child in o.transform.children.ToList()) Remove(child.gameObject);
                foreach (var component in o.components) component.destroyed = true;
                o.transform.parent = null;
                objects.Remove(o);
            }
        }

        // Replaces every object of the current scene with those that the scene's code builds.
        private static void Load(string scene)
        {
            foreach (var o in objects.ToList()) Remove(o);
            invokes.Clear();
            destroys.Clear();
            started.Clear();
            nextScene = null;
            Scene = scene;
            scenes[scene]();
        }
    }
}
