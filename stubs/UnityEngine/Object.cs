// Stand-in for the Unity engine's Object base class, with Destroy and Instantiate (the engine itself is not rebuilt).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Base of what the engine owns; a destroyed object compares equal to null.</summary>
    public class Object
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        string mName = "";
        internal bool destroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o == null ? destroyed : ReferenceEquals(this, o); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroys at the end of the frame (at once outside a frame).</summary>
        public static void Destroy(Object obj)
        {
            if (Dead(obj)) return;
            if (EngineHost.inFrame) EngineHost.pendingDestroys.Add(obj);
            else obj.DestroyNow();
        }

        internal virtual void DestroyNow() { destroyed = true; }

        /// <summary>Keeps the object through scene loads (with its children, when it is a root).</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // A target that is not a root still just gets the flag here, while Unity logs a
            // warning that DontDestroyOnLoad only works for root objects.
            Component c = target as Component;
            GameObject go = c != null ? c.gameObject : target as GameObject;
            if (go != null) go.keep = true;
        }

        /// <summary>Every component of type T on an active object.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are gathered, so FindObjectsOfType<GameObject>() gives an empty
            // array here, where Unity returns the active GameObjects.
            return GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        public static Object Instantiate(Object original) { return Clone(original, false, Vector3.zero, Quaternion.identity); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        /// <summary>Copies the hierarchy (serialized fields, inner references pointed at the copies), then wakes it.</summary>
        static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Component comp = original as Component;
            GameObject src = comp != null ? comp.gameObject : (GameObject)original;
            GameObject root;
            EngineHost.suspend++;
            try
            {
                root = CopyTree(src, null, map);
                root.name = src.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> p in map)
                {
                    if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map, 0);
                    if (p.Key is Behaviour) ((Behaviour)p.Value).enabledFlag = ((Behaviour)p.Key).enabledFlag;
                }
                root.transform.position = place ? position : src.transform.position;
                root.transform.rotation = place ? rotation : src.transform.rotation;
            }
            finally
            {
                EngineHost.suspend--;
            }
            root.Wake();
            return comp != null ? map[comp] : root;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject d = new GameObject(src.name);
            d.tag = src.tag;
            d.layer = src.layer;
            d.activeSelfFlag = src.activeSelf;
            Transform s = src.transform, t = d.transform;
            map[src] = d;
            map[s] = t;
            t.lp = s.lp;
            t.lr = s.lr;
            t.ls = s.ls;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            foreach (Component c in src.components)
            {
                if (!(c is Transform)) map[c] = d.AddRaw(c.GetType());
            }
            foreach (Transform child in s.children) CopyTree(child.gameObject, t, map);
            return d;
        }

        /// <summary>Stand-in types copy every field; the scripts' types what Unity serializes.</summary>
        static void CopyFields(object s, object d, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(object); t = t.BaseType)
            {
                bool all = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (all || (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))))
                    {
                        f.SetValue(d, Dup(f.GetValue(s), map, depth));
                    }
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.Assembly != typeof(object).Assembly && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
                && (t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Assembly == typeof(Object).Assembly));
        }

        /// <summary>A field value's copy: lists, arrays and data classes are new; references into the hierarchy re-pointed.</summary>
        static object Dup(object v, Dictionary<Object, Object> map, int depth)
        {
            Object o = v as Object;
            Object copy;
            if (!ReferenceEquals(o, null))
            {
                if (map.TryGetValue(o, out copy)) return copy;
                RuntimeAnimatorController rc = o as RuntimeAnimatorController;
                return rc != null ? rc.CopyFor(map) : o;
            }
            // A null field of a serializable data class stays null in the copy, whereas Unity's
            // serializer would give the clone a new default instance there.
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType || depth > 8) return v;
            Type t = v.GetType();
            Array a = v as Array;
            if (a != null)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Dup(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (t.IsGenericType && v is IList)
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(Dup(e, map, depth + 1));
                return n;
            }
            if (t.IsGenericType && v is IDictionary)
            {
                IDictionary n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)v) n[Dup(e.Key, map, depth + 1)] = Dup(e.Value, map, depth + 1);
                return n;
            }
            if (t.Assembly == typeof(object).Assembly
                || !(t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(Object).Assembly)) return v;
            // The copy takes the value's runtime type, so a derived instance held in a field of a
            // base type stays derived; Unity serializes such a field by its declared type and
            // gives the clone an instance of that base type.
            object c = t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, c, map, depth + 1);
            return c;
        }
    }
}
