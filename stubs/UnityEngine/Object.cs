// Stand-in for the Unity engine (UnityEngine): Object (identity, destroy, instantiate, find). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int instanceId = ++lastId;
        internal bool destroyed;
        string objName;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() => objName ?? "";
        internal virtual void SetName(string value) { objName = value; }
        /// <summary>Copy of an asset (material, texture, clip...) for Instantiate.</summary>
        internal virtual Object CloneAsset()
        {
            var o = (Object)MemberwiseClone();
            o.instanceId = ++lastId;
            o.objName = name + "(Clone)";
            return o;
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => instanceId;
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Any object or component marks its whole root to survive loads. Unity accepts only
            // root objects, or components on them, and warns for any other.
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (go.destroyed || !go.IsLive) continue;
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (Component c in go.comps) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
            }
            return list.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null, false);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, position, rotation, null, true);
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null, null, false);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation, null, true);
    }
}
