// Stand-in for the Unity engine (UnityEngine): what a scene or prefab would have filled in - serialized references get
// blank placeholder objects, whose parts are made on first ask (the scenes and prefabs are missing) - and Instantiate's
// deep copy. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        const int MaxDepth = 4;
        static readonly List<Type> chain = new List<Type>();   // component types being filled, outermost first
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>A type AddComponent can make: the type itself, or a plain engine choice for an abstract engine type.</summary>
        internal static Type Concrete(Type t)
        {
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (t == typeof(Renderer)) return typeof(MeshRenderer);
            if (t.IsAbstract || t.IsInterface || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
            return t;
        }

        // [NonSerialized] and [Serializable] as the metadata flags they compile to
        internal static bool NotSerialized(FieldInfo f) => ((int)f.Attributes & 0x80) != 0;
        internal static bool Serializable(Type t) => ((int)t.Attributes & 0x2000) != 0;

        /// <summary>Public or [SerializeField] instance fields, as Unity serializes them (base classes included).</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral && !NotSerialized(f) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        list.Add(f);
            return fieldCache[type] = list.ToArray();
        }

        /// <summary>Fills the null serialized fields of a component being added (before its Awake), as its scene would.</summary>
        internal static void Fill(MonoBehaviour mb)
        {
            chain.Add(mb.GetType());
            try
            {
                foreach (FieldInfo f in SerializedFields(mb.GetType()))
                {
                    if (f.GetValue(mb) is Array a) FillEntries(a, f.Name);
                    if (f.GetValue(mb) != null) continue;
                    // Unity's AddComponent leaves an unassigned object reference field null. This
                    // stub fills it instead: it makes a placeholder child GameObject carrying the
                    // needed component, or a blank texture, audio clip or material named after the
                    // field. Plain data classes get their default instance.
                    object v = Blank(f.FieldType, f.Name, mb.gameObject, 0);
                    if (v != null) f.SetValue(mb, v);
                }
            }
            catch (Exception e) { Debug.LogException(e); }
            finally { chain.RemoveAt(chain.Count - 1); }
        }

        /// <summary>Entries a class declares in a data array are filled as deserialized data is; their clips, textures and materials are named by their place (field[i].name).</summary>
        static void FillEntries(Array a, string path)
        {
            for (int i = 0; i < a.Length; i++)
                if (a.GetValue(i) is object o && o.GetType().IsClass && Serializable(o.GetType()) && !(o.GetType().Namespace ?? "").StartsWith("System"))
                    foreach (FieldInfo f in SerializedFields(o.GetType()))
                        if (f.GetValue(o) == null) f.SetValue(o, Blank(f.FieldType, path + "[" + i + "]." + f.Name, null, 1));
        }

        static GameObject Child(GameObject owner, string name)
        {
            var g = new GameObject(name) { placeholder = true };
            EngineLoop.holdActivation++;
            try { g.transform.SetParent(owner.transform, false); } finally { EngineLoop.holdActivation--; }
            return g;
        }

        static object Blank(Type ft, string name, GameObject owner, int nested)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return ft.GetArrayRank() == 1 ? Array.CreateInstance(ft.GetElementType(), 0) : null;
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (ft == typeof(Texture) || ft == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
            if (ft == typeof(AudioClip)) return AudioClip.Blank(name);
            if (ft == typeof(Material)) return new Material((Shader)null) { name = name };
            if (nested > 0 || owner == null) return BlankData(ft, nested);
            if (ft == typeof(GameObject)) return chain.Count <= MaxDepth ? Child(owner, name) : null;
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (chain.Count > MaxDepth || chain.Any(c => ft.IsAssignableFrom(c))) return null;
                Type ct = Concrete(ft);
                if (ct == null) return null;
                GameObject child = Child(owner, name);
                return ft == typeof(Transform) ? child.transform : child.AddComponent(ct);
            }
            return BlankData(ft, nested);
        }

        /// <summary>A [Serializable] plain class is never null in a deserialized object; its own lists and strings start empty.</summary>
        static object BlankData(Type ft, int nested)
        {
            if (nested > 3 || !ft.IsClass || ft.IsAbstract || typeof(Object).IsAssignableFrom(ft) || !Serializable(ft)
                || ft.Namespace != null && ft.Namespace.StartsWith("System") || ft.GetConstructor(Type.EmptyTypes) == null) return null;
            object o = Activator.CreateInstance(ft);
            foreach (FieldInfo f in SerializedFields(ft))
            {
                if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType == ft) continue;
                object v = Blank(f.FieldType, f.Name, null, nested + 1);
                if (v != null) f.SetValue(o, v);
            }
            return o;
        }
    }

    internal static class Cloner
    {
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool worldPositionStays)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.CloneAsset();
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<GameObject, GameObject>>();
            GameObject root;
            EngineLoop.holdActivation++;
            try
            {
                root = CopyTree(src, null, map, pairs);
                root.name = src.name + "(Clone)";
                foreach (var p in pairs)
                    foreach (Component c in p.Key.comps)
                        if (!(c is Transform) && !c.destroyed) map[c] = p.Value.AddComponentRaw(c.GetType());
                foreach (var kv in map.ToArray())
                    if (kv.Key is Component sc && !(sc is Transform)) CopyComponent(sc, (Component)kv.Value, map);
                Transform t = root.transform, st = src.transform;
                t.localPosition = st.position; t.localRotation = st.rotation; t.localScale = st.lossyScale;
                if (parent != null)
                {
                    if (position.HasValue) { t.SetParent(parent, true); t.position = position.Value; t.rotation = rotation.Value; }
                    else if (worldPositionStays) t.SetParent(parent, true);
                    else { t.SetParent(parent, false); t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale; }
                }
                else if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            }
            finally { EngineLoop.holdActivation--; }
            if (root.IsLive) EngineLoop.ActivationChanged(root, true);
            return original is GameObject ? root : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<GameObject, GameObject>> pairs)
        {
            var g = new GameObject(src.name) { placeholder = src.placeholder, activeField = src.activeField, tag = src.tag, layer = src.layer };
            map[src] = g; map[src.transform] = g.transform;
            pairs.Add(new KeyValuePair<GameObject, GameObject>(src, g));
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Transform k in src.transform.kids) if (!k.destroyed) CopyTree(k.gameObject, g.transform, map, pairs);
            return g;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
            bool engine = src.GetType().Namespace == "UnityEngine";
            Type stop = src is MonoBehaviour ? typeof(MonoBehaviour) : src is Behaviour ? typeof(Behaviour) : typeof(Component);
            for (Type t = src.GetType(); t != null && t != stop; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || f.IsInitOnly) continue;
                    if (!engine && (Placeholders.NotSerialized(f) || !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map, 0));
                }
            dst.OnCloned();
        }

        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a:
                    // Multi-dimensional arrays are copied here as a shallow clone. Unity does not
                    // serialize them, so its Instantiate would not carry their contents into the
                    // copy.
                    if (a.Rank != 1) return a.Clone();
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                    return na;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(Remap(e, map, depth + 1));
                return nl;
            }
            if (t.IsClass && Placeholders.Serializable(t) && depth < 5 && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t))
            {
                object c = memberwise.Invoke(v, null);
                foreach (FieldInfo f in Placeholders.SerializedFields(t))
                    if (!f.IsInitOnly) f.SetValue(c, Remap(f.GetValue(v), map, depth + 1));
                return c;
            }
            return v;
        }
    }
}
