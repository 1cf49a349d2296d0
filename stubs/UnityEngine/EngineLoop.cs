// Stand-in for the Unity engine (UnityEngine): the player loop, Unity messages, coroutines, invokes, destroy,
// and the screen dump (stand-in only: EngineLoop, IScreenText). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Stand-in only: a component that shows something on screen says what, for EngineLoop.Dump.</summary>
    public interface IScreenText { string ScreenText { get; } }

    /// <summary>Engine components with per-frame work of their own (audio time, animation time, particles).</summary>
    internal interface IEngineTick { void Tick(float dt); }

    /// <summary>Stand-in only: drives frames in Unity's order; the host calls Frame/Run.</summary>
    public static class EngineLoop
    {
        public static float FixedStep = 0.02f;
        public static bool QuitRequested;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> ticking = new List<Component>();
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> delayedDestroy = new List<KeyValuePair<Object, float>>();
        internal static bool inFrame;
        internal static event Action AfterFrame;   // pending scene loads

        sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float due, repeat; }

        // ---------------------------------------------------------------- frames
        public static void Frame()
        {
            if (inFrame) return;
            inFrame = true;
            try
            {
                Time.BeginFrame(FixedStep);
                Input.BeginFrame();
                RunStarts();
                // Exactly one FixedUpdate and one physics step run per frame whenever timeScale is
                // above zero, unlike Unity, which runs zero, one or several fixed steps per frame,
                // as many as the elapsed time calls for.
                if (Time.timeScale > 0f)
                {
                    Phase("FixedUpdate");
                    try { Physics.Simulate(Time.fixedDeltaTime); } catch (Exception e) { Debug.LogException(e); }
                }
                RunStarts();
                Phase("Update");
                RunCoroutines();
                RunInvokes();
                foreach (Component c in ticking.ToArray())
                    if (!c.destroyed && c.go.IsLive && (!(c is Behaviour b) || b.enabled))
                        try { ((IEngineTick)c).Tick(Time.deltaTime); } catch (Exception e) { Debug.LogException(e); }
                Phase("LateUpdate");
                // OnGUI is sent once per frame with no GUI events, unlike Unity, which can call it
                // several times a frame, once per event such as layout and repaint.
                Phase("OnGUI");
                EndOfFrameDestroys();
            }
            finally { inFrame = false; }
            AfterFrame?.Invoke();
        }

        public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }

        public static void Reset()
        {
            inFrame = false;
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.transform.parentT == null) DestroyGameObject(go);
            objects.Clear(); behaviours.Clear(); ticking.Clear(); startQueue.Clear();
            coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); delayedDestroy.Clear();
            QuitRequested = false;
            Time.ResetState(); Input.ResetState(); PlayerPrefs.ResetState(); Random.ResetState();
            SceneManagement.SceneManager.ResetState(); Physics.ResetState(); Resources.ResetState(); RemoteSettings.ResetState();
        }

        static void Phase(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.enabled && mb.go.IsLive) Message(mb, message);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 16 && startQueue.Count > 0; pass++)
            {
                startQueue.RemoveAll(m => m.destroyed || m.started);
                var ready = startQueue.Where(m => m.enabled && m.go.IsLive).ToList();
                if (ready.Count == 0) return;
                foreach (MonoBehaviour mb in ready)
                {
                    if (mb.destroyed || mb.started || !mb.enabled || !mb.go.IsLive) continue;
                    startQueue.Remove(mb);
                    mb.started = true;
                    Message(mb, "Start");
                }
            }
        }

        // ---------------------------------------------------------------- lifecycle
        internal static void RegisterComponent(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is IEngineTick) ticking.Add(c);
        }

        static void Unregister(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                startQueue.Remove(mb);
                foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
                invokes.RemoveAll(e => e.owner == mb);
            }
            if (c is IEngineTick) ticking.Remove(c);
        }

        /// <summary>First activation of a component on a live object: Awake, then OnEnable.</summary>
        internal static void Awaken(Component c)
        {
            if (c.awoken) { Enable(c); return; }
            c.awoken = true;
            try { c.EngineAwake(); } catch (Exception e) { Debug.LogException(e); }
            if (c is MonoBehaviour mb)
            {
                startQueue.Add(mb);
                Message(mb, "Awake");
            }
            if (!c.destroyed && c.go.IsLive) Enable(c);
        }

        static void Enable(Component c)
        {
            if (c is Behaviour b && b.enabled && !b.enableSent && !b.destroyed)
            {
                b.enableSent = true;
                if (b is MonoBehaviour mb) Message(mb, "OnEnable");
                else try { b.EngineEnable(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        static void Disable(Component c)
        {
            if (c is Behaviour b && b.enableSent)
            {
                b.enableSent = false;
                if (b is MonoBehaviour mb) Message(mb, "OnDisable");
                else try { b.EngineDisable(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform k in go.transform.kids.ToArray())
                if (k.gameObject.activeField)
                    foreach (GameObject g in Subtree(k.gameObject)) yield return g;
        }

        internal static int holdActivation;   // while Instantiate/placeholders assemble a hierarchy
        internal static void ActivationChanged(GameObject go, bool nowLive)
        {
            if (holdActivation > 0) return;
            foreach (GameObject g in Subtree(go).ToList())
                foreach (Component c in g.comps.ToArray())
                {
                    if (c.destroyed) continue;
                    if (nowLive) { if (g.IsLive) Awaken(c); }
                    else
                    {
                        Disable(c);
                        if (c is MonoBehaviour mb) foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
                    }
                }
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (value) Enable(b); else Disable(b);
        }

        // ---------------------------------------------------------------- destroy
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f) delayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void EndOfFrameDestroys()
        {
            foreach (var kv in delayedDestroy.ToArray())
                if (Time.time >= kv.Value) { delayedDestroy.Remove(kv); if (!destroyQueue.Contains(kv.Key)) destroyQueue.Add(kv.Key); }
            for (int guard = 0; destroyQueue.Count > 0 && guard < 100; guard++)
            {
                var batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform t) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject '" + t.name + "' instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            Disable(c);
            if (c.awoken && c is MonoBehaviour mb) Message(mb, "OnDestroy");
            try { c.EngineDestroy(); } catch (Exception e) { Debug.LogException(e); }
            c.destroyed = true;
            c.go.comps.Remove(c);
            Unregister(c);
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            var tree = go.Tree(true).ToList();
            foreach (GameObject g in tree) foreach (Component c in g.comps.ToArray()) Disable(c);
            foreach (GameObject g in tree)
                foreach (Component c in g.comps.ToArray())
                {
                    if (c.awoken && c is MonoBehaviour mb && !c.destroyed) Message(mb, "OnDestroy");
                    try { c.EngineDestroy(); } catch (Exception e) { Debug.LogException(e); }
                }
            go.transform.parentT?.kids.Remove(go.transform);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (Component c in g.comps) { c.destroyed = true; Unregister(c); }
            }
        }

        /// <summary>Ends the scene's objects (not DontDestroyOnLoad ones, not prefab assets).</summary>
        internal static void DestroyScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && !go.dontDestroy && !go.isPrefabAsset) DestroyGameObject(go);
        }

        // ---------------------------------------------------------------- messages
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methodCache.TryGetValue(type, out var byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
            if (byName.TryGetValue(name, out var found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
                if (list.Count > 0) break;
            }
            return byName[name] = list.ToArray();
        }

        /// <summary>Calls a Unity message by reflection; false when the type has no such method.</summary>
        internal static bool Message(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            CallMethod(mb, name, arg, hasArg, out bool found);
            return found;
        }

        internal static object CallMethod(MonoBehaviour mb, string name, object arg, bool hasArg, out bool found)
        {
            MethodInfo[] ms = Methods(mb.GetType(), name);
            found = ms.Length > 0;
            if (!found) return null;
            MethodInfo m = null;
            if (hasArg && arg != null) m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
            if (m == null) m = ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? ms[0];
            object[] args = null;
            var ps = m.GetParameters();
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                object a = arg;
                if (a != null && !pt.IsInstanceOfType(a))
                    try { a = Convert.ChangeType(a, pt, System.Globalization.CultureInfo.InvariantCulture); } catch { a = null; }
                if (a == null && pt.IsValueType) a = Activator.CreateInstance(pt);
                args = new[] { a };
            }
            object result;
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); return null; }
            if (result is IEnumerator routine && !(result is CustomYieldInstruction) && !mb.destroyed && name != null && m.ReturnType == typeof(IEnumerator) && IsEngineMessage(name))
                StartCoroutine(mb, routine, name);
            return result;
        }

        /// <summary>
        /// Awake is in this set, so an Awake that returns IEnumerator is started as a coroutine by
        /// CallMethod here, whereas Unity does not run Awake as a coroutine.
        /// </summary>
        static readonly HashSet<string> engineMessages = new HashSet<string> {
            "Awake", "Start", "OnEnable", "OnDisable", "OnDestroy", "OnTriggerEnter", "OnTriggerExit", "OnTriggerStay",
            "OnCollisionEnter", "OnCollisionExit", "OnCollisionStay", "OnApplicationPause", "OnApplicationFocus", "OnApplicationQuit",
            "OnBecameVisible", "OnBecameInvisible", "OnLevelWasLoaded" };
        static bool IsEngineMessage(string name) => engineMessages.Contains(name);

        /// <summary>Sends a message to every live MonoBehaviour (OnApplicationPause and the like).</summary>
        public static void SendToAll(string message, object arg = null)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.go.IsLive) Message(mb, message, arg, arg != null);
        }

        // ---------------------------------------------------------------- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (owner.destroyed || !owner.go.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = name };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { co.done = true; Debug.LogException(e, co.owner); return; }
            object y = co.routine.Current;
            co.waitOn = y;
            co.child = null;
            co.resumeFrame = Time.frameCount + 1;
            if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
            else if (y is Coroutine c) co.child = c;
            else if (y is IEnumerator e && !(y is CustomYieldInstruction))
            {
                co.child = new Coroutine { owner = co.owner, routine = e };
                coroutines.Add(co.child);
                Advance(co.child);
            }
        }

        static bool Ready(Coroutine co)
        {
            if (Time.frameCount < co.resumeFrame) return false;
            switch (co.waitOn)
            {
                case WaitForSeconds _: return Time.time >= co.waitUntil - 1e-5f;
                case CustomYieldInstruction c:
                    try { return !c.keepWaiting; } catch (Exception e) { Debug.LogException(e); return true; }
                case AsyncOperation a: return a.isDone;
                // WaitForEndOfFrame falls to this case, so, like yield null, it resumes in the
                // next frame's coroutine pass after Update; Unity resumes it at the end of the
                // same frame, after rendering.
                default: return co.child == null || co.child.done;
            }
        }

        static void RunCoroutines()
        {
            // newest first: a nested routine that ends lets the routine waiting on it go on in the same frame, as Unity does
            foreach (Coroutine co in coroutines.ToArray().Reverse())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.IsLive) { co.done = true; continue; }
                if (Ready(co)) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines) if (co.owner == owner && which(co)) co.done = true;
        }

        // ---------------------------------------------------------------- invokes
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + Math.Max(0f, time), repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(e => e.owner == owner && (method == null || e.method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (!e.owner.go.IsLive || Time.time < e.due - 1e-5f) continue;
                if (e.repeat >= 0f) e.due = e.repeat > 0f ? e.due + e.repeat : Time.time + 1e-4f;
                else invokes.Remove(e);
                if (!Message(e.owner, e.method))
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
            }
        }

        // ---------------------------------------------------------------- types and dump
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        internal static Type FindType(string name, Type baseType = null)
        {
            string key = name + "|" + baseType;
            if (typeCache.TryGetValue(key, out Type t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                t = types.FirstOrDefault(x => x.Name == name && (baseType == null || baseType.IsAssignableFrom(x)) && !x.IsAbstract);
                if (t != null) break;
            }
            return typeCache[key] = t;
        }

        /// <summary>The renderer's stand-in: every active scene object, indented by depth, with what it shows.</summary>
        public static void Dump(TextWriter w)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && go.IsLive) DumpObject(w, go, 0);
            w.Flush();
        }

        static void DumpObject(TextWriter w, GameObject go, int depth)
        {
            var texts = new List<string>();
            foreach (Component c in go.comps)
            {
                if (!(c is IScreenText st) || c.destroyed || (c is Behaviour b && !b.enabled)) continue;
                string s;
                try { s = st.ScreenText; } catch (Exception e) { s = "<" + e.GetType().Name + ">"; }
                if (!string.IsNullOrEmpty(s)) texts.Add(s.Replace("\r", "").Replace("\n", "\\n"));
            }
            w.WriteLine(new string(' ', depth * 2) + go.name + (texts.Count > 0 ? ": " + string.Join(" | ", texts) : ""));
            foreach (Transform k in go.transform.kids.ToArray())
                if (k.gameObject.activeField && !k.destroyed) DumpObject(w, k.gameObject, depth + 1);
        }
    }
}
