// Stand-in for the Unity engine, which can't be had here: values, box contact, sound, animation,
// PlayerPrefs and UI. Nothing is drawn; the animations and sprites are art and are not played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept outside the repository, in unity3d/PlayerPrefs under the user's config folder, a "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        static string Store => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "PlayerPrefs");

        static Dictionary<string, int> Read() => File.Exists(Store)
            ? File.ReadAllLines(Store).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Store));
            File.WriteAllLines(Store, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 Half => new Vector2();

        /// <summary>True when the two boxes meet or overlap, within Unity's default contact offset of 0.01.</summary>
        public bool IsTouching(Collider2D other) => Reaches(other.transform.position, other.Half, 0.01f);

        internal bool Reaches(Vector3 point, Vector2 half, float offset) =>
            Math.Abs(point.x - transform.position.x) <= Half.x + half.x + offset &&
            Math.Abs(point.y - transform.position.y) <= Half.y + half.y + offset;
    }

    /// <summary>Reaches size/2 + edgeRadius from its object's position in each direction.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public float edgeRadius;
        internal override Vector2 Half => new Vector2(size.x / 2 + edgeRadius, size.y / 2 + edgeRadius);
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }
    }

    /// <summary>There is no sound device: a play is printed, naming its object.</summary>
    public class AudioSource : Behaviour
    {
        public void Play() => Debug.Log("(sound) " + name);
    }

    /// <summary>A blank placeholder: a name only.</summary>
    public class Sprite : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>The host invokes it for a click.</summary>
        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }
}
