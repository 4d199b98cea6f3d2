// Stand-in for Unity's engine loop (UnityEngine.Engine is the stand-in's own frame driver for the host), plus Time, Input, Debug, Application, Cursor, Camera, Animator, LayerMask and the Inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Stand-in only: runs frames on simulated time. The host drives it.
    /// </summary>
    public static class Engine
    {
        public static float frameStep = 1f / 30f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        internal static double time;
        internal static int frameCount;

        /// <summary>
        /// Live root objects, scene ones and DontDestroyOnLoad ones, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(o => o.transform.parent == null).ToArray(); }
        }

        /// <summary>
        /// One frame: Start, Update, coroutines and invokes, LateUpdate, then destroys and a pending scene load.
        /// </summary>
        public static void Frame()
        {
            SceneManager.LoadPending();
            time += frameStep;
            frameCount++;
            bool starting = true;
            while (starting)
            {
                starting = false;
                foreach (Component c in Live())
                {
                    if (c.enabledNow && !c.started)
                    {
                        c.started = starting = true;
                        c.Send(c.messages.Start);
                    }
                }
            }
            Each(m => m.Update);
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.steppedFrame != frameCount && c.Ready)
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.ToArray())
            {
                while (invokes.Contains(i) && time + 1e-6 >= i.at)
                {
                    if (i.rate > 0f)
                    {
                        i.at += i.rate;
                    }
                    else
                    {
                        invokes.Remove(i);
                    }
                    System.Reflection.MethodInfo method = Messages.Find(i.owner.GetType(), i.method);
                    if (method == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                    }
                    i.owner.Send(method);
                }
            }
            SceneManager.Progress();
            Each(m => m.LateUpdate);
            Input.EndFrame();
            for (int n = 0; n < destroyQueue.Count; n++)
            {
                if (time + 1e-6 >= destroyQueue[n].Value)
                {
                    Object o = destroyQueue[n].Key;
                    destroyQueue.RemoveAt(n--);
                    o.DestroyNow();
                }
            }
            SceneManager.LoadPending();
        }

        private static IEnumerable<Component> Live()
        {
            return objects.ToArray().SelectMany(o => o.components.ToArray()).Where(c => !c.destroyed);
        }

        private static void Each(Func<Messages, System.Reflection.MethodInfo> message)
        {
            foreach (Component c in Live())
            {
                if (c.enabledNow && c.started && !c.destroyed)
                {
                    c.Send(message(c.messages));
                }
            }
        }

        /// <summary>
        /// Runs frames until that much simulated time has passed.
        /// </summary>
        public static void Run(float seconds)
        {
            double end = time + seconds - 1e-6;
            while (time < end)
            {
                Frame();
            }
        }

        /// <summary>
        /// Destroys every object (kept ones too) and drops all pending work; time starts again at 0.
        /// </summary>
        public static void Clear()
        {
            while (objects.Count > 0)
            {
                objects[0].transform.root.gameObject.DestroyNow();
            }
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Input.EndFrame();
            Input.mousePosition = Vector3.zero;
            EventSystem.pointerTarget = null;
            SceneManager.Reset();
            time = 0;
            frameCount = 0;
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        internal static void StopRoutines(Component owner, bool coroutinesToo)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner));
            if (coroutinesToo)
            {
                coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner, owner));
            }
        }
    }

    /// <summary>
    /// Simulated time: each frame adds Engine.frameStep.
    /// </summary>
    public static class Time
    {
        public static float deltaTime
        {
            get { return Engine.frameStep; }
        }
    }

    /// <summary>
    /// Keys and mouse as the host sets them, for one frame.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<int> buttonsDown = new HashSet<int>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttonsDown.Contains(button);
        }

        /// <summary>
        /// Stand-in only: the key is down during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        /// <summary>
        /// Stand-in only: moves the mouse there; the left button is down during the next frame.
        /// </summary>
        public static void Click(Vector3 position)
        {
            mousePosition = position;
            buttonsDown.Add(0);
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
        }
    }

    /// <summary>
    /// Keyboard keys, with Unity's numbers.
    /// </summary>
    public enum KeyCode
    {
        Return = 13,
        BackQuote = 96,
    }

    /// <summary>
    /// Log lines on standard error, prefixed by their level.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Write("Log", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning", message);
        }

        public static void LogError(object message)
        {
            Write("Error", message);
        }

        public static void LogException(Exception exception)
        {
            Write("Error", exception);
        }

        private static void Write(string level, object message)
        {
            Console.Error.WriteLine(level + ": " + message);
        }
    }

    /// <summary>
    /// The running program: data folder and URLs (logged, not opened).
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The folder in GAME_DATA_PATH, or ~/.local/share/cardgame; created if missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "cardgame");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Opening URL " + url);
        }
    }

    /// <summary>
    /// How a cursor image is drawn.
    /// </summary>
    public enum CursorMode
    {
        Auto,
    }

    /// <summary>
    /// The mouse cursor image; nothing is drawn here.
    /// </summary>
    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
        }
    }

    /// <summary>
    /// A camera; the one tagged MainCamera is Camera.main. Screen and world points are the same here.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    /// <summary>
    /// Animation state machine; parameters and the played state are only stored.
    /// </summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private string state;

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    /// <summary>
    /// Layer names: Unity's built-in ones, then a new stable number for each other name.
    /// </summary>
    public static class LayerMask
    {
        private static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName))
            {
                layers.Add(layerName);
            }
            return layers.IndexOf(layerName);
        }
    }

    /// <summary>Marks a private field as saved by the Inspector (and copied by Instantiate).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>Inspector range of a number field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    /// <summary>AddComponent adds the listed components first when they are missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent, Type requiredComponent2 = null, Type requiredComponent3 = null)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
            m_Type2 = requiredComponent3;
        }
    }
}
