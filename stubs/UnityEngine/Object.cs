// A plain stand-in for the Unity engine, which is not rebuilt here: the object, component and
// hierarchy members that the game's scripts call, doing their work plainly for real.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// The rotation is ignored here, unlike Unity, which gives the clone that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = Instantiate(original, (Transform)null);
            clone.transform.position = position;
            return clone;
        }

        // Clones the whole hierarchy and points every reference to an object inside the original at
        // its counterpart in the clone; references to anything outside stay as they are.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            void Collect(GameObject o)
            {
                foreach (var c in o.components) map[c] = (Object)c.MemberwiseClone();
                map[o] = (Object)o.MemberwiseClone();
                foreach (var child in o.transform.children) Collect(child.gameObject);
            }
            Collect(original);
            object Map(object v)
            {
                if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
                if (v is Array a)
                {
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i)), i);
                    return copy;
                }
                if (v is IList list)
                {
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) copy.Add(Map(e));
                    return copy;
                }
                if (v is IDictionary dict)
                {
                    var copy = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in dict) copy[e.Key] = e.Value;
                    return copy;
                }
                return v;
            }
            foreach (var clone in map.Values)
                for (var t = clone.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(clone, Map(f.GetValue(clone)));
            Engine.objects.AddRange(map.Values.OfType<GameObject>());
            var root = (GameObject)map[original];
            root.name = original.name + "(Clone)";
            root.transform.parent = parent;
            Console.WriteLine($"Instantiate {root.name}");
            return root;
        }

        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((Engine.time + t, obj));
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Here SetActive only sets the flag. Unity also calls OnEnable or OnDisable on the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private Transform up;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // Only the parent's position is added here. Unity also applies the parent's rotation
            // and scale.
            get => up ? up.position + localPosition : localPosition;
            set => localPosition = up ? value - up.position : value;
        }

        public Transform parent
        {
            get => up;
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => this && enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((Engine.time + time, this, methodName));
    }
}
