// Stand-in for the Unity engine's player loop: the host runs one frame at a time and sends the scripts the engine's messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeatRate;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public int dueFrame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static HashSet<KeyCode> released = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static int frame;

        public static double time { get; private set; }

        // False once the game has called Application.Quit.
        public static bool running { get; internal set; } = true;

        // Run after the coroutines of each frame, with the frame's length (the tween stand-in ticks here).
        public static event Action<float> Tweens;

        // Raised by Reset, so that each stand-in clears its own state.
        public static event Action Resetting;

        // The objects without a parent, in the order they were made; the drawing order starts here.
        public static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject obj in objects.ToArray())
            {
                if (obj.transform.parent == null)
                {
                    yield return obj;
                }
            }
        }

        // Input.GetKeyUp answers true for this key in the next frame.
        public static void ReleaseKey(KeyCode key)
        {
            released.Add(key);
        }

        public static void Frame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            keysUp = released;
            released = new HashSet<KeyCode>();
            behaviours.RemoveAll(b => !b);
            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour behaviour in current)
            {
                if (behaviour && behaviour.awoken && !behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in current)
            {
                if (behaviour && behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Invoke invoke in invokes.ToArray())
            {
                while (invokes.Contains(invoke) && invoke.due <= time)
                {
                    if (invoke.repeatRate > 0f)
                    {
                        invoke.due += invoke.repeatRate;
                    }
                    else
                    {
                        invokes.Remove(invoke);
                    }
                    Send(invoke.owner, invoke.method);
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.due <= time && routine.dueFrame <= frame)
                {
                    Resume(routine);
                }
            }
            Tweens?.Invoke(deltaTime);
            foreach (KeyValuePair<Object, double> destroy in destroys.ToArray())
            {
                if (destroy.Value <= time)
                {
                    destroys.Remove(destroy);
                    destroy.Key.DestroyNow();
                }
            }
            invokes.RemoveAll(i => !i.owner);
            routines.RemoveAll(r => !r.owner);
            keysUp.Clear();
        }

        // Clears every object, timer and key, and the stand-ins' own state, so that the next scene starts from nothing.
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            released.Clear();
            keysUp.Clear();
            frame = 0;
            time = 0;
            running = true;
            Application.platform = RuntimePlatform.Android;
            Application.persistentDataPath = Application.defaultDataPath;
            PlayerPrefs.Forget();
            EventSystems.EventSystem.current = null;
            Resetting?.Invoke();
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
        }

        // Sends Awake to each behaviour under the object that is active and has not woken yet.
        internal static void Wake(GameObject obj)
        {
            if (!obj.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy && IsUnder(behaviour.transform, obj.transform))
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float repeatRate)
        {
            invokes.Add(new Invoke { owner = owner, method = method, due = time + delay, repeatRate = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && i.method == method);
        }

        // Runs the coroutine up to its first yield now, as the engine does.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            // Only WaitForSeconds delays by time; any other yielded value, a nested coroutine
            // included, resumes the next frame, whereas Unity waits for a nested coroutine to
            // finish.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.due = time + (wait != null ? wait.seconds : 0f);
            routine.dueFrame = frame + 1;
        }

        static bool IsUnder(Transform child, Transform root)
        {
            for (Transform t = child; t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown by a script leaves Frame and stops the host's loop, whereas
                // Unity logs it and carries on with the frame.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
