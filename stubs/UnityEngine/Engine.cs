// Stand-in for the Unity engine's player loop: lifecycle messages, coroutines, the fixed-step frame, scenes,
// box triggers, touches, resources and the printed "screen". The host (example/) and the tests call Engine
// to register scenes, feed touches and run frames; the game's scripts only see the Unity API around it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Step advances game time by this fixed amount times timeScale; Unity measures every
        /// frame's real length, so its deltaTime varies.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int activeScene = -1;
        internal static AsyncOperation pendingLoad;
        private static int deferring;
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly Queue<Touch[]> touchFrames = new Queue<Touch[]>();
        internal static Touch[] touches = new Touch[0];
        private static HashSet<Tuple<Collider, Collider>> overlaps = new HashSet<Tuple<Collider, Collider>>();
        private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        private static bool endOfFrame;

        /// <summary>Every line the stand-in printed, and every exception a script threw.</summary>
        public static readonly List<string> Printed = new List<string>();
        public static readonly List<string> Errors = new List<string>();

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void AddResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        /// <summary>Takes a hierarchy out of the scene: it becomes a prefab that only Instantiate brings in.</summary>
        public static T Prefab<T>(T obj) where T : Object
        {
            GameObject g = obj as GameObject ?? ((Component)(Object)obj).gameObject;
            g.isPrefab = true;
            return obj;
        }

        public static void Swipe(Vector2 delta)
        {
            Vector2 start = new Vector2(500, 500);
            touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Began, position = start } });
            touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Moved, position = start + delta * 0.5f } });
            touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Moved, position = start + delta } });
            touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Ended, position = start + delta } });
        }

        public static void Print(string line)
        {
            Console.WriteLine(line);
            Printed.Add(line);
        }

        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.Where(g => g.inScene).ToArray(); }
        }

        /// <summary>Destroys every object, the kept ones too, and forgets pending loads and touches.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null) DestroyNow(g);
            destroyQueue.Clear();
            coroutines.Clear();
            touchFrames.Clear();
            overlaps.Clear();
            pendingLoad = null;
            activeScene = -1;
            Time.timeScale = 1f;
            Printed.Clear();
            Errors.Clear();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        private static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Real time moves by the fixed step too, not by the wall clock as in Unity, so
            // real-time checks such as AudioSource.isPlaying follow Step counts.
            Time.realtimeSinceStartup += FrameTime;
            touches = touchFrames.Count > 0 ? touchFrames.Dequeue() : new Touch[0];
            if (pendingLoad != null && pendingLoad.allowSceneActivation)
            {
                AsyncOperation op = pendingLoad;
                pendingLoad = null;
                LoadNow(op.sceneIndex);
                op.isDone = true;
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Triggers();
            // Only Start and Update are sent each frame; FixedUpdate and LateUpdate never run
            // here, unlike Unity.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && b.started) Send(b, "Update");
            RunCoroutines();
            endOfFrame = true;
            RunCoroutines();
            endOfFrame = false;
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
        }

        internal static void LoadNow(int index)
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
            activeScene = index;
            deferring++;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                deferring--;
            }
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.destroyed) Refresh(g);
        }

        internal static void Walk(GameObject g, Action<GameObject> visit)
        {
            visit(g);
            foreach (Transform child in g.transform.children.ToArray()) Walk(child.gameObject, visit);
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            if (c is Collider col) colliders.Add(col);
        }

        /// <summary>Sends Awake, OnEnable and OnDisable where a hierarchy's state has changed.</summary>
        internal static void Refresh(GameObject root)
        {
            if (deferring > 0) return;
            Walk(root, g =>
            {
                if (!g.inScene) return;
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b == null) continue;
                    if (!b.awoken && g.activeInHierarchy)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    bool live = b.awoken && !b.destroyed && b.enabled && g.activeInHierarchy;
                    if (live && !b.live)
                    {
                        b.live = true;
                        Send(b, "OnEnable");
                    }
                    else if (!live && b.live)
                    {
                        b.live = false;
                        Send(b, "OnDisable");
                    }
                }
            });
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                Walk(g, x => { foreach (Component c in x.components.ToArray()) Disable(c); });
                Walk(g, x => { foreach (Component c in x.components.ToArray()) Forget(c); x.destroyed = true; objects.Remove(x); });
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                Disable(c);
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        private static void Disable(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.destroyed) return;
            if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
            if (b.awoken) Send(b, "OnDestroy");
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b) behaviours.Remove(b);
            if (c is Collider col) colliders.Remove(col);
        }

        internal static object Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = Message(b.GetType(), message, args.Length);
            if (m == null) return null;
            object result = null;
            try
            {
                result = m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            if (result is IEnumerator routine) StartCoroutine(b, routine);
            return result;
        }

        private static MethodInfo Message(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (messages.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            messages[key] = found;
            return found;
        }

        private static void Report(Exception e)
        {
            string line = "Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Errors.Add(line);
            Print(line);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Advance(co);
            if (!co.stopped) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner) co.stopped = true;
        }

        private static void Advance(Coroutine co)
        {
            bool more = false;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
            }
            if (!more)
            {
                co.stopped = true;
                return;
            }
            co.waitFor = co.routine.Current;
            if (co.waitFor is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
            co.resumeFrame = co.waitFor is WaitForEndOfFrame && !endOfFrame ? Time.frameCount : Time.frameCount + 1;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.stopped && (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)) co.stopped = true;
                if (co.stopped || Time.frameCount < co.resumeFrame || (co.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
                if (co.waitFor is WaitForSeconds && Time.time < co.resumeTime) continue;
                if (co.waitFor is AsyncOperation op && !op.isDone) continue;
                Advance(co);
            }
            coroutines.RemoveAll(co => co.stopped);
        }

        private static void Triggers()
        {
            List<Collider> live = colliders.Where(c => c.live).ToList();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            List<Tuple<Collider, Collider>> enters = new List<Tuple<Collider, Collider>>();
            for (int i = 0; i < live.Count; i++)
            {
                Bounds a = live[i].worldBounds;
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (!live[i].isTrigger && !live[j].isTrigger) continue;
                    // Overlap is tested on axis-aligned bounds only, not on the colliders' real
                    // shapes as in Unity.
                    if (!a.Intersects(live[j].worldBounds)) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(live[i], live[j]);
                    now.Add(pair);
                    if (!overlaps.Contains(pair)) enters.Add(pair);
                }
            }
            overlaps = now;
            // Only OnTriggerEnter is sent, never OnTriggerStay or OnTriggerExit, and no Rigidbody
            // is needed; Unity sends all three and needs a Rigidbody on one of the pair.
            foreach (Tuple<Collider, Collider> pair in enters)
            {
                SendToObject(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2);
                SendToObject(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1);
            }
        }

        private static void SendToObject(GameObject g, string message, object arg)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                if (b.awoken) Send(b, message, arg);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static int touchCount { get { return Engine.touches.Length; } }
        public static Touch[] touches { get { return Engine.touches; } }
        public static Touch GetTouch(int index) { return Engine.touches[index]; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            // Only assets registered with AddResource are found, not files in the project's
            // Resources folders as in Unity; a missing path gives null in both.
            return Engine.resources.TryGetValue(path, out asset) ? asset : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print("Log: " + message); }
        public static void LogError(object message) { Engine.Print("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>
        /// Nothing opens here; the address is only printed.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("OpenURL: " + url); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.scenes.Count; } }

        public static Scene GetActiveScene()
        {
            int i = Engine.activeScene;
            // Before any load this gives index -1 and a null name; in Unity a scene is always
            // active.
            return new Scene { buildIndex = i, name = i < 0 ? null : Engine.scenes[i].Key };
        }

        public static void LoadScene(int index)
        {
            Engine.pendingLoad = new AsyncOperation { sceneIndex = index };
        }

        public static void LoadScene(string name)
        {
            // An unknown name gives index -1: the next Step then destroys the current scene's
            // objects and throws on scenes[-1]; Unity logs an error and leaves the scene as it is.
            LoadScene(Engine.scenes.FindIndex(s => s.Key == name));
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            LoadScene(name);
            return Engine.pendingLoad;
        }

        /// <summary>One scene is loaded at a time here, and like Unity this does not unload the last one.</summary>
        public static bool UnloadScene(string name)
        {
            return false;
        }
    }
}
