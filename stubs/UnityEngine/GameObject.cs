// Stand-in for the Unity engine (UnityEngine): GameObject (components, activation, messages, find). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeField = true;
        internal bool isPrefabAsset;   // root of a prefab asset: not in the scene
        internal bool placeholder;     // blank stand-in for missing scene/prefab content: its parts are made on first ask
        internal bool dontDestroy;
        string tagField = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { this.name = name; AddComponentRaw(typeof(Transform)); EngineLoop.objects.Add(this); }

        public GameObject gameObject => this;
        public Transform transform => (Transform)comps[0];
        public string tag { get { return tagField; } set { tagField = value ?? "Untagged"; } }
        public int layer { get; set; }
        public bool activeSelf => activeField;
        public bool activeInHierarchy => ActiveChain;
        internal bool ActiveChain => !destroyed && activeField && (transform.parentT == null || transform.parentT.gameObject.ActiveChain);
        internal bool InScene => !transform.root.gameObject.isPrefabAsset;
        /// <summary>Active in the running scene (prefab assets never are).</summary>
        internal bool IsLive => ActiveChain && InScene;

        public void SetActive(bool value)
        {
            if (activeField == value || destroyed) return;
            bool was = IsLive;
            activeField = value;
            if (was != IsLive) EngineLoop.ActivationChanged(this, !was);
        }

        // ---- components
        internal Component AddComponentRaw(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            comps.Add(c);
            EngineLoop.RegisterComponent(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (destroyed) return null;
            if (t == null || !typeof(Component).IsAssignableFrom(t) || t == typeof(Transform)) { Debug.LogError("AddComponent: invalid type " + t); return null; }
            t = Placeholders.Concrete(t);
            if (t == null) { Debug.LogError("AddComponent: cannot add an abstract component"); return null; }
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type r in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (r != null && GetComponent(r) == null) AddComponent(r);
            Component c = AddComponentRaw(t);
            if (placeholder) c.PlaceholderDefaults();
            if (c is MonoBehaviour mb) Placeholders.Fill(mb);
            if (IsLive && !c.destroyed) EngineLoop.Awaken(c);
            return c;
        }

        internal Component Find(Type t, bool make)
        {
            foreach (Component c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
            // On a placeholder object, a missing concrete component that is asked for is added on
            // the spot and returned. Unity's GetComponent never adds a component and gives null
            // instead.
            if (make && placeholder && typeof(Component).IsAssignableFrom(t) && Placeholders.Concrete(t) != null) return AddComponent(t);
            return null;
        }
        public T GetComponent<T>() => (T)(object)Find(typeof(T), true);
        public Component GetComponent(Type t) => Find(t, true);
        public Component GetComponent(string type) => comps.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        public bool TryGetComponent<T>(out T c) { c = (T)(object)Find(typeof(T), false); return c != null; }
        public T[] GetComponents<T>() => comps.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeField) yield break;
            yield return this;
            foreach (Transform ch in transform.kids.ToArray())
                foreach (GameObject g in ch.gameObject.Tree(includeInactive)) yield return g;
        }
        internal Component FindInChildren(Type t, bool includeInactive)
        {
            if (includeInactive || ActiveChain)
                foreach (GameObject g in Tree(includeInactive)) { Component c = g.Find(t, false); if (c != null) return c; }
            // When nothing turns up in the tree, the lookup falls back to this object's own Find,
            // which adds the part on a placeholder. Unity's GetComponentInChildren never adds a
            // component.
            return Find(t, true);
        }
        public T GetComponentInChildren<T>() => (T)(object)FindInChildren(typeof(T), false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)FindInChildren(typeof(T), includeInactive);
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            T[] found = Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
            // A missing prefab's part is made on first ask, for the plural as for the singular.
            if (found.Length == 0 && placeholder && FindInChildren(typeof(T), includeInactive) is T made) found = new[] { made };
            return found;
        }
        internal IEnumerable<GameObject> Ancestry()
        {
            for (Transform p = transform; p != null; p = p.parentT) yield return p.gameObject;
        }
        /// <summary>
        /// Every ancestor is searched, whether it is active or not. Unity's GetComponentInParent
        /// skips inactive objects unless told to include them.
        /// </summary>
        public T GetComponentInParent<T>() { foreach (GameObject g in Ancestry()) { Component c = g.Find(typeof(T), false); if (c != null) return (T)(object)c; } return default(T); }

        // ---- messages
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        internal bool Deliver(string methodName, object value)
        {
            if (!IsLive) return false;
            bool any = false;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed && EngineLoop.Message(mb, methodName, value, true)) any = true;
            return any;
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = false;
            foreach (GameObject g in Tree(false).ToArray()) any |= g.Deliver(methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            foreach (GameObject g in Ancestry().ToArray()) any |= g.Deliver(methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
        }

        // ---- find
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            // A leading slash is only dropped, so "/Name" also matches a child called Name. In
            // Unity, a leading slash limits the search to root objects.
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (!go.IsLive) continue;
                if (slash < 0) { if (go.name == path) return go; continue; }
                if (go.transform.parentT != null || go.name != path.Substring(0, slash)) continue;
                Transform t = go.transform.FindPath(path.Substring(slash + 1), false);
                if (t != null && t.gameObject.IsLive) return t.gameObject;
            }
            return null;
        }
    }
}
