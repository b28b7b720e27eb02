// Stand-in for the Unity engine (the player loop, coroutines, Time, Input, Debug, Application, Screen,
// Animator and the inspector attributes): not the engine, only the members that src/, the start and
// the tests call. Engine is the host's side: prefabs, key presses, running frames, ending the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wakeTime;
            public int wakeFrame;
        }

        // Live objects of the scene; a prefab is kept out of it.
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<GameObject> destroying = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int frame;
        private static double time;

        public const float FrameTime = 0.02f;

        // An object kept out of the scene: no messages, not found, no physics.
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        // The key is down in the next frame's Update and up in the frame after.
        public static void Press(KeyCode key) => Input.Press(key);

        // Runs frames for the given seconds, in step with the clock or as fast as it goes.
        public static void Run(float seconds, bool inStepWithClock = false)
        {
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1; i <= Math.Round(seconds / FrameTime); i++)
            {
                Frame();
                if (inStepWithClock)
                {
                    Thread.Sleep(Math.Max(0, (int)(i * FrameTime * 1000 - clock.ElapsedMilliseconds)));
                }
            }
        }

        // Every object is destroyed, as when the player quits; time, keys and the scene are set back.
        public static void End()
        {
            destroying.AddRange(objects);
            DestroyPending();
            objects.Clear();
            routines.Clear();
            Physics.Reset();
            Input.Reset();
            frame = 0;
            time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
        }

        private static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in Behaviours(false))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    Send(behaviour, "FixedUpdate");
                }
                Physics.Step();
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                Send(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.alive && frame >= routine.wakeFrame && time + 1e-6 >= routine.wakeTime)
                {
                    Step(routine);
                }
            }
            DestroyPending();
        }

        // Those not started yet get Start first, at the next frame.
        private static List<MonoBehaviour> Behaviours(bool started = true) =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.started == started).ToList();

        internal static void Destroy(GameObject gameObject)
        {
            if (!destroying.Contains(gameObject))
            {
                destroying.Add(gameObject);
            }
        }

        private static void DestroyPending()
        {
            foreach (GameObject gameObject in destroying.ToList())
            {
                Send(gameObject, "OnDestroy");
                gameObject.destroyed = true;
                objects.Remove(gameObject);
            }
            destroying.Clear();
            routines.RemoveAll(r => !r.owner.alive);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            try
            {
                if (routine.body.MoveNext())
                {
                    routine.wakeFrame = frame + 1;
                    routine.wakeTime = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            routines.Remove(routine);
        }

        internal static void Send(GameObject gameObject, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, args);
            }
        }

        // A message is found by name, public or private; what it throws is printed and the frames go on.
        private static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = messages[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        // 0 stops time: deltaTime is 0 and waits never end.
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        A, D, F, J, K, R, S
    }

    public static class Input
    {
        private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        internal static void Press(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            up = down;
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            pressed.Clear();
            down.Clear();
            up.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        // The StreamingAssets folder beside the program.
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public static class Screen
    {
        // There is no window: the resolution is not used.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;

        public void SetFloat(int id, float value) => floats[id] = value;

        public float GetFloat(int id) => floats.TryGetValue(id, out float value) ? value : 0;

        public static int StringToHash(string name) => name.GetHashCode();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }
}
