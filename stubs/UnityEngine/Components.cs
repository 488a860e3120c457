// A plain stand-in for the Unity engine, which is not rebuilt here: the components and assets that
// the game's scripts use. Nothing is drawn or heard; Animator.Play and AudioSource.Play print a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal string state;

        public float speed { get; set; } = 1f;

        public void Play(string stateName)
        {
            state = stateName;
            Console.WriteLine($"{gameObject.name} plays {stateName}");
        }

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>
        /// The stub has no controller and stores a trigger as a bool that stays true until it is
        /// overwritten. In Unity, a trigger resets once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is true;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public bool flipX { get; set; }
        public bool enabled { get; set; } = true;
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public void Play() => Console.WriteLine($"{gameObject.name} plays {clip?.name}");
    }

    public class BoxCollider2D : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }
}
