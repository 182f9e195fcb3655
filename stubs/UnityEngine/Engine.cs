// Stand-in for the Unity engine, which can't be had here: the engine's own part, driven by the host
// (the loaded scene, frames, the mouse press, coroutines, destroys and scene loading).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Each scene by name, with the code that builds it (Unity's build settings).</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>The objects of the loaded scene, in the order they were made.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, double due)> destroys = new List<(GameObject, double)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double now;
        internal static int frame;
        internal static Vector3? press;
        internal static string sceneToLoad;

        /// <summary>Keeps an object that the scene hands to a field out of the scene, as a prefab.</summary>
        public static GameObject Prefab(GameObject obj)
        {
            Objects.Remove(obj);
            return obj;
        }

        /// <summary>Runs one frame of the given length, with a mouse press at a point if one is given.</summary>
        public static void Frame(float length, Vector3? pressAt = null)
        {
            frame++;
            now += Time.deltaTime = length;
            press = pressAt;
            if (pressAt is Vector3 point)
                foreach (GameObject pressed in Live<Collider2D>().Where(c => c.Reaches(point, default, 0)).Select(c => c.gameObject).Distinct())
                    Send(pressed, "OnMouseDown");
            List<MonoBehaviour> behaviours = Live<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
                Call(behaviour, "Update");
            foreach (Coroutine coroutine in coroutines.ToList())
                if (!coroutine.owner || coroutine.frame < frame && Passed(coroutine.due) && !coroutine.Step())
                    coroutines.Remove(coroutine);
            List<Collider2D> colliders = Live<Collider2D>();
            foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider2D other in colliders.Where(c => c.gameObject != trigger.gameObject && trigger.IsTouching(c)))
                    Send(trigger.gameObject, "OnTriggerStay2D", other);
            foreach (var destroy in destroys.Where(d => Passed(d.due)).ToList())
            {
                destroys.Remove(destroy);
                destroy.obj.destroyed = true;
                Objects.Remove(destroy.obj);
            }
            press = null;
            if (sceneToLoad != null)
                Load();
        }

        /// <summary>Destroys every object of the current scene, builds the next one and wakes it.</summary>
        static void Load()
        {
            Action build = Scenes[sceneToLoad];
            sceneToLoad = null;
            Objects.ForEach(o => o.destroyed = true);
            Objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            build();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
                Call(behaviour, "Awake");
        }

        /// <summary>True once the game time has reached a due time, within float rounding of the frame lengths.</summary>
        static bool Passed(double due) => due <= now + 1e-6;

        internal static List<T> Live<T>() => Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Send(GameObject obj, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, message, args);
        }

        /// <summary>Calls a message by name where the behaviour has it; what it throws is logged, as in Unity.</summary>
        internal static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            try
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            if (coroutine.Step())
                coroutines.Add(coroutine);
            return coroutine;
        }
    }

    /// <summary>Resumes in the first frame after its wait, and ends with its object.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double due;
        internal int frame;

        internal bool Step()
        {
            try
            {
                if (!routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return false;
            }
            due = Engine.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
            frame = Engine.frame;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.press != null;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!Engine.Scenes.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' is not registered with the host");
            Engine.sceneToLoad = sceneName;
        }
    }
}
