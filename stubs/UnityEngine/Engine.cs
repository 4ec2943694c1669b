// Stand-in for the Unity engine's player loop: the scene's objects, the lifecycle messages
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines, deferred Destroy and
// level loading. The player and the tests drive it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameStep = 1f / 30f;
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_Destroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> s_NextFrame = new List<Action>();
        static readonly Dictionary<string, MethodInfo> s_Messages = new Dictionary<string, MethodInfo>();
        static int s_PendingLevel = -1;
        static string s_Root;

        public static string RootDir
        {
            get
            {
                if (s_Root != null) return s_Root;
                string env = Environment.GetEnvironmentVariable("GAME_ROOT");
                if (!string.IsNullOrEmpty(env)) return s_Root = env;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (Directory.Exists(Path.Combine(d.FullName, "Scenes"))) return s_Root = d.FullName;
                return s_Root = Directory.GetCurrentDirectory();
            }
            set { s_Root = value; }
        }

        public static IEnumerable<GameObject> Objects { get { return s_Objects.ToArray(); } }

        /// <summary>The live scene object with this name (or path "A/B"), active or not.</summary>
        public static GameObject Find(string name)
        {
            foreach (var go in s_Objects)
                if (!go.m_Destroyed && (go.name == name || PathOf(go) == name)) return go;
            return null;
        }

        /// <summary>The first live scene component of this type, active or not.</summary>
        public static Component FindComponent(Type type)
        {
            foreach (var go in s_Objects)
                if (!go.m_Destroyed)
                {
                    var c = go.GetComponent(type);
                    if (c != null) return c;
                }
            return null;
        }

        internal static string PathOf(GameObject go)
        {
            string p = go.name;
            for (Transform t = go.transform.m_Parent; t != null; t = t.m_Parent) p = t.gameObject.name + "/" + p;
            return p;
        }

        /// <summary>Forgets every object, coroutine and setting: a fresh engine.</summary>
        public static void Reset()
        {
            foreach (var go in s_Objects) go.m_Destroyed = true;
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_Destroy.Clear();
            s_NextFrame.Clear();
            s_PendingLevel = -1;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reload();
            Random.Reseed();
        }

        /// <summary>Loads scene n now: the old scene's objects are destroyed, the new one is built and awakened.</summary>
        public static void LoadLevel(int level)
        {
            // Every root object is destroyed, so nothing survives a load. In Unity, objects marked
            // with DontDestroyOnLoad are kept.
            foreach (var go in s_Objects.ToArray())
                if (go.transform.m_Parent == null) DestroyNow(go);
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_Destroy.Clear();
            s_NextFrame.Clear();
            var roots = SceneLoader.Load(Path.Combine(RootDir, "Scenes", level + ".json"));
            foreach (var go in roots) Register(go);
            foreach (var go in roots) Activate(go);
        }

        internal static void RequestLevel(int level) { s_PendingLevel = level; }

        /// <summary>Runs an action at the start of the next frame, as an SDK's answer that arrives later.</summary>
        internal static void NextFrame(Action action) { s_NextFrame.Add(action); }

        /// <summary>Runs one frame: Start, Update, coroutines, then the end of frame (destroys, level load).</summary>
        public static void Frame()
        {
            Time.Advance(FrameStep);
            Input.BeginFrame();
            var later = s_NextFrame.ToArray();
            s_NextFrame.Clear();
            foreach (var action in later)
            {
                try { action(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            var objects = s_Objects.ToArray();
            foreach (var go in objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_Components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Started || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    object r = Send(mb, "Start");
                    if (r is IEnumerator routine) mb.StartCoroutine(routine);
                }
            }
            foreach (var go in objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_Components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb != null && mb.m_Started && mb.isActiveAndEnabled) Send(mb, "Update");
                }
            }
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.m_Done = true; continue; }
                if (Ready(co)) Step(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
            EndOfFrame();
            Input.EndFrame();
        }

        static void EndOfFrame()
        {
            var due = s_Destroy.FindAll(p => p.Value <= Time.time);
            s_Destroy.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) DestroyNow(p.Key);
            s_Objects.RemoveAll(g => g.m_Destroyed);
            if (s_PendingLevel >= 0)
            {
                int level = s_PendingLevel;
                s_PendingLevel = -1;
                LoadLevel(level);
            }
        }

        internal static void Register(GameObject go)
        {
            if (go.m_IsPrefab || go.m_Registered) return;
            go.m_Registered = true;
            s_Objects.Add(go);
            foreach (var child in go.transform.m_Children) Register(child.gameObject);
        }

        /// <summary>Awake and OnEnable for what has just become active under go.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.m_Components.ToArray())
            {
                var b = c as Behaviour;
                if (b == null || b.m_Destroyed) continue;
                if (!b.m_Awoken)
                {
                    b.m_Awoken = true;
                    Send(b, "Awake");
                }
                if (b.isActiveAndEnabled && !b.m_EnableCalled)
                {
                    b.m_EnableCalled = true;
                    Send(b, "OnEnable");
                }
            }
            foreach (var child in go.transform.m_Children.ToArray()) Activate(child.gameObject);
        }

        /// <summary>OnDisable for what is no longer active under go; its coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
            {
                var b = c as Behaviour;
                if (b == null || !b.m_EnableCalled || b.isActiveAndEnabled) continue;
                b.m_EnableCalled = false;
                Send(b, "OnDisable");
            }
            if (!go.activeInHierarchy)
                foreach (var co in s_Coroutines)
                    if (co.m_Owner.m_GameObject == go) co.m_Done = true;
            foreach (var child in go.transform.m_Children.ToArray()) Deactivate(child.gameObject);
        }

        internal static void SyncEnabled(Behaviour b)
        {
            if (b.isActiveAndEnabled && !b.m_EnableCalled)
            {
                b.m_EnableCalled = true;
                Send(b, "OnEnable");
            }
            else if (!b.isActiveAndEnabled && b.m_EnableCalled)
            {
                b.m_EnableCalled = false;
                Send(b, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroy.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
                DestroyTree(go);
                return;
            }
            var comp = obj as Component;
            if (comp != null && !(comp is Transform))
            {
                DestroyComponent(comp);
                comp.m_GameObject.m_Components.Remove(comp);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
            foreach (var c in go.m_Components.ToArray()) DestroyComponent(c);
            go.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            var b = c as Behaviour;
            if (b != null)
            {
                if (b.m_EnableCalled) { b.m_EnableCalled = false; Send(b, "OnDisable"); }
                if (b.m_Awoken) Send(b, "OnDestroy");
                foreach (var co in s_Coroutines) if (co.m_Owner == b) co.m_Done = true;
            }
            c.m_Destroyed = true;
        }

        static object Send(Component target, string message)
        {
            string key = target.GetType().FullName + "." + message;
            MethodInfo m;
            if (!s_Messages.TryGetValue(key, out m))
            {
                m = null;
                for (Type t = target.GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_Messages[key] = m;
            }
            return m == null ? null : Invoke(target, m, null);
        }

        /// <summary>Calls a method as the engine does: an exception is logged with its stack and the loop goes on.</summary>
        public static object Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(method.IsStatic ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner };
            co.m_Routine.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            object w = co.m_Wait;
            if (w is WaitForSeconds) return Time.time >= co.m_ResumeAt;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= co.m_ResumeAt;
            if (w is Coroutine inner) return inner.m_Done;
            // A null, a WaitForEndOfFrame and any other yielded value all land here and resume on
            // the next frame, after Update. Unity resumes WaitForEndOfFrame later in the same
            // frame, after rendering.
            return Time.frameCount > co.m_WaitFrame;
        }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator it = co.m_Routine.Peek();
                bool more;
                try { more = it.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (!more)
                {
                    co.m_Routine.Pop();
                    if (co.m_Routine.Count == 0) co.m_Done = true;
                    continue;
                }
                object y = it.Current;
                if (y is IEnumerator nested) { co.m_Routine.Push(nested); continue; }
                co.m_Wait = y;
                co.m_WaitFrame = Time.frameCount;
                if (y is WaitForSeconds s) co.m_ResumeAt = Time.time + s.m_Seconds;
                if (y is WaitForSecondsRealtime r) co.m_ResumeAt = Time.realtimeSinceStartup + r.m_Seconds;
                return;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSecondsRealtime(float time) { m_Seconds = time; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        static float s_TimeScale = 1f;
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Real time here is the sum of the frame steps, not the wall clock as in Unity, so
        /// WaitForSecondsRealtime counts simulated frames.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }

        /// <summary>
        /// Every frame lasts exactly the step passed by Engine.Frame, which is FrameStep (1/30 s by
        /// default); Unity measures each frame's real duration instead. With timeScale 0.5 and the
        /// default step, time grows by about 0.0167 per frame while unscaledTime grows by about
        /// 0.0333.
        /// </summary>
        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * s_TimeScale;
            unscaledTime += step;
            time += deltaTime;
        }

        internal static void Reset()
        {
            s_TimeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            frameCount = 0;
        }
    }
}
