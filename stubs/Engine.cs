// A stand-in for the Unity engine: its objects, components and loop, with only the members that
// the scripts in src/ call and the few that the start needs to build and run a scene. Nothing is
// drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool awoken;

        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// As in Unity, an object first shown after the scene has loaded gets its Awake here, and a
        /// hidden object's coroutines stop.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value)
                Engine.coroutines.RemoveAll(c => c.owner.gameObject == this);
            else if (Engine.loaded && !awoken)
                Engine.Awake(this);
        }

        public static GameObject Find(string name)
        {
            return all.Find(o => o.activeSelf && o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return all.FindAll(o => o.activeSelf && o.tag == tag).ToArray();
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Calls the named method, private or not, on every script of this object, as a scene's
        /// event does.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in gameObject.components.ToArray())
                Engine.Call(component, methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        /// <summary>
        /// Runs to the first yield at once; each yield waits one frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.coroutines.Add((this, routine));
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }
    }

    /// <summary>
    /// The engine's loop, run by the start: Load calls Awake for every active object, and each
    /// Step is one frame.
    /// </summary>
    public static class Engine
    {
        internal static bool loaded;
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        public static bool quit;

        public static void Load()
        {
            loaded = true;
            foreach (GameObject o in GameObject.all.ToArray())
                if (o.activeSelf && !o.awoken)
                    Awake(o);
        }

        internal static void Awake(GameObject o)
        {
            o.awoken = true;
            foreach (Component component in o.components.ToArray())
                Call(component, "Awake");
        }

        public static void Step()
        {
            MonoBehaviour[] active = GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in active.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in active)
                if (behaviour.gameObject.activeSelf)
                    Call(behaviour, "Update");

            Time.time += Time.deltaTime;
            foreach (var invoke in invokes.FindAll(i => i.time <= Time.time))
            {
                invokes.Remove(invoke);
                Call(invoke.owner, invoke.method);
            }
            foreach (var coroutine in coroutines.ToArray())
                if (coroutines.Contains(coroutine) && !Run(coroutine.routine))
                    coroutines.Remove(coroutine);

            if (Camera.main != null)
                foreach (Component component in Camera.main.gameObject.components.ToArray())
                    Call(component, "OnPreCull");
        }

        /// <summary>
        /// Runs frames for the given game time, or until the application quits.
        /// </summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds && !quit; t += Time.deltaTime)
                Step();
        }

        static bool Run(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e);
                return false;
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// An exception in a script is printed and the game goes on, as in Unity.
        /// </summary>
        internal static void Call(object target, string method, params object[] args)
        {
            if (!methods.TryGetValue((target.GetType(), method), out MethodInfo info))
                methods[(target.GetType(), method)] = info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                info?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception: " + e.InnerException);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// A phone's frame rate: the sticks' flight counts frames.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (random.Next((1 << 24) + 1) / (float)(1 << 24));
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;

        /// <summary>
        /// There is no display to resize: the device's width and height stay as the start gave them.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();
    }

    public static class GL
    {
        /// <summary>
        /// No renderer: nothing is drawn.
        /// </summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Sprite
    {
    }
}
