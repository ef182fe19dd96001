// Plain stand-in for the Unity engine: the frame loop (Engine, not Unity API), Time, and scene loading
// (UnityEngine.SceneManagement).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Runs frames: Start, Update, invokes, coroutines, OnFrame (DOTween), end of frame
    // (WaitForEndOfFrame, OnPostRender, pending Destroy, pending scene load).
    public static class Engine
    {
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static readonly HashSet<string> s_MissingInvokes = new HashSet<string>();

        internal static float s_FrameTime;
        internal static float s_DeltaTime;
        internal static int s_FrameCount;
        internal static string s_PendingScene;
        internal static string s_ActiveScene = "";

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float At;
            public float Rate;
        }

        // Set by Application.Quit(); ends RunFor and RunUntil.
        public static volatile bool QuitRequested;

        // Raised once a frame after coroutines (DOTween ticks here).
        public static event Action OnFrame;

        // Every root object: the scene's and the DontDestroyOnLoad ones.
        public static GameObject[] Roots
        {
            get { return RootList().ToArray(); }
        }

        internal static float RealTime
        {
            get { return (float)s_Clock.Elapsed.TotalSeconds; }
        }

        public static int FrameCount
        {
            get { return s_FrameCount; }
        }

        // Runs frames with a short sleep until that much real time has passed or Quit is requested.
        public static void RunFor(float seconds)
        {
            double end = s_Clock.Elapsed.TotalSeconds + seconds;
            while (!QuitRequested && s_Clock.Elapsed.TotalSeconds < end)
            {
                Step();
                Thread.Sleep(10);
            }
        }

        // Runs frames until the condition holds (true) or the time is up (false).
        public static bool RunUntil(Func<bool> done, float timeoutSeconds)
        {
            double end = s_Clock.Elapsed.TotalSeconds + timeoutSeconds;
            while (true)
            {
                if (done()) return true;
                if (QuitRequested || s_Clock.Elapsed.TotalSeconds >= end) return false;
                Step();
                Thread.Sleep(10);
            }
        }

        // One frame.
        public static void Step()
        {
            float now = (float)s_Clock.Elapsed.TotalSeconds;
            s_DeltaTime = now - s_FrameTime;
            s_FrameTime = now;
            s_FrameCount++;

            Behaviour[] list = s_Behaviours.ToArray();
            foreach (Behaviour b in list)
            {
                if (b is MonoBehaviour mb && !b.m_Started && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    Send(mb, "Start");
                }
            }
            foreach (Behaviour b in list)
            {
                if (b is MonoBehaviour mb && b.m_Started && b.isActiveAndEnabled) Send(mb, "Update");
            }

            RunInvokes();
            RunCoroutines(false);

            Action onFrame = OnFrame;
            if (onFrame != null)
            {
                foreach (Action a in onFrame.GetInvocationList())
                {
                    try { a(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }

            // End of frame.
            RunCoroutines(true);
            foreach (Behaviour b in s_Behaviours.ToArray())
            {
                if (b is MonoBehaviour mb && b.isActiveAndEnabled && !IsNull(b.m_GameObject.GetCameraPlain())) Send(mb, "OnPostRender");
            }
            RunDestroys();
            if (s_PendingScene != null) LoadPendingScene();
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
        }

        private static bool IsNull(Object o)
        {
            return Object.IsNull(o);
        }

        // ---- roots and behaviours ----

        internal static List<GameObject> RootList()
        {
            s_Roots.RemoveAll(g => g.m_Destroyed);
            return s_Roots;
        }

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go)) s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_Roots.Remove(go);
        }

        internal static void MoveRoot(GameObject go, int index)
        {
            if (!s_Roots.Remove(go)) return;
            s_Roots.Insert(Mathf.Clamp(index, 0, s_Roots.Count), go);
        }

        internal static void Register(Behaviour b)
        {
            s_Behaviours.Add(b);
        }

        internal static List<Behaviour> BehaviourList()
        {
            return s_Behaviours;
        }

        // Awake / OnEnable / OnDisable after activity changes in a hierarchy.
        internal static void RefreshActivation(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b) RefreshBehaviour(b);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (!child.m_GameObject.m_Destroyed) RefreshActivation(child.m_GameObject);
            }
        }

        internal static void RefreshBehaviour(Behaviour b)
        {
            if (b.m_Destroyed || !(b is MonoBehaviour mb))
            {
                return;
            }
            if (!b.m_Awoken && b.m_GameObject.activeInHierarchy)
            {
                b.m_Awoken = true;
                Send(mb, "Awake");
            }
            bool on = b.isActiveAndEnabled;
            if (on && !b.m_OnEnableSent)
            {
                b.m_OnEnableSent = true;
                Send(mb, "OnEnable");
            }
            else if (!on && b.m_OnEnableSent)
            {
                b.m_OnEnableSent = false;
                Send(mb, "OnDisable");
            }
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == argCount && !m.ContainsGenericParameters)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                s_Methods[key] = found;
                return found;
            }
        }

        private static void Send(MonoBehaviour target, string message)
        {
            MethodInfo m = FindMethod(target.GetType(), message, 0);
            if (m != null) Call(target, m, null);
        }

        // An exception in a callback is logged and the frame goes on.
        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // ---- invokes ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, At = RealTime + time, Rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            s_Invokes.RemoveAll(i => ReferenceEquals(i.Owner, owner));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(entry)) continue;
                if (entry.Owner.m_Destroyed)
                {
                    s_Invokes.Remove(entry);
                    continue;
                }
                if (s_FrameTime < entry.At) continue;
                if (entry.Rate > 0f) entry.At += entry.Rate;
                else s_Invokes.Remove(entry);
                MethodInfo m = FindMethod(entry.Owner.GetType(), entry.Method, 0);
                if (m != null) Call(entry.Owner, m, null);
                else if (s_MissingInvokes.Add(entry.Owner.GetType().Name + "." + entry.Method))
                {
                    Debug.LogError("Trying to Invoke method: " + entry.Owner.GetType().Name + "." + entry.Method + " couldn't be called.");
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine to its next yield and records what it waits for.
        private static void Advance(Coroutine c)
        {
            c.m_Wait = null;
            while (true)
            {
                if (c.m_Stack.Count == 0)
                {
                    c.m_Done = true;
                    return;
                }
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.m_Done = true;
                    return;
                }
                if (!moved)
                {
                    c.m_Stack.Pop();
                    continue;
                }
                object y = top.Current;
                c.m_Frame = s_FrameCount;
                if (y is WaitForSeconds w)
                {
                    c.m_Wait = w;
                    c.m_ResumeAt = RealTime + w.m_Seconds;
                    return;
                }
                if (y is WaitForEndOfFrame || y is CustomYieldInstruction || y is Coroutine)
                {
                    c.m_Wait = y;
                    return;
                }
                if (y is IEnumerator nested)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                return;
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy)
                {
                    c.m_Done = true;
                    continue;
                }
                if (CanResume(c, endOfFrame)) Advance(c);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        private static bool CanResume(Coroutine c, bool endOfFrame)
        {
            object wait = c.m_Wait;
            if (wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || c.m_Frame >= s_FrameCount) return false;
            if (wait == null) return true;
            if (wait is WaitForSeconds) return s_FrameTime >= c.m_ResumeAt;
            if (wait is CustomYieldInstruction y) return !y.keepWaiting;
            if (wait is Coroutine other) return other.m_Done;
            return true;
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, delay > 0f ? RealTime + delay : 0f));
        }

        private static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = new List<Object>();
                for (int i = s_Destroys.Count - 1; i >= 0; i--)
                {
                    if (s_Destroys[i].Value <= s_FrameTime || s_Destroys[i].Key.m_Destroyed)
                    {
                        due.Insert(0, s_Destroys[i].Key);
                        s_Destroys.RemoveAt(i);
                    }
                }
                if (due.Count == 0) return;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                Transform t = go.transform;
                if (ReferenceEquals(t.m_Parent, null)) s_Roots.Remove(go);
                else t.m_Parent.m_Children.Remove(t);
                DestroyTree(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            go.m_Destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.m_OnEnableSent)
                {
                    mb.m_OnEnableSent = false;
                    Send(mb, "OnDisable");
                }
                if (mb.m_Awoken) Send(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
        }

        // ---- scenes ----

        private static void LoadPendingScene()
        {
            string scene = s_PendingScene;
            s_PendingScene = null;
            foreach (GameObject root in RootList().ToArray())
            {
                if (!root.m_KeepOnLoad) DestroyNow(root);
            }
            s_ActiveScene = scene;
            Action build = SceneManager.Builder(scene);
            try
            {
                build?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public static class Time
    {
        public static float time
        {
            get { return Engine.s_FrameTime; }
        }

        public static float deltaTime
        {
            get { return Engine.s_DeltaTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return Engine.RealTime; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        private static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();

        // Stand-in only: the player registers what each scene holds.
        public static void RegisterScene(string name, Action build)
        {
            lock (s_Builders) s_Builders[name] = build;
        }

        internal static Action Builder(string name)
        {
            lock (s_Builders) return s_Builders.TryGetValue(name, out Action a) ? a : null;
        }

        // At the end of the frame: destroys the roots not kept by DontDestroyOnLoad, then builds the scene.
        public static void LoadScene(string sceneName)
        {
            if (Builder(sceneName) == null)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Engine.s_PendingScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.s_ActiveScene);
        }
    }

    public struct Scene
    {
        private readonly string m_Name;

        internal Scene(string name)
        {
            m_Name = name;
        }

        public string name
        {
            get { return m_Name; }
        }
    }
}
