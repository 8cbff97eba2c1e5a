// Stand-in for the Unity engine's GameObject (the engine itself is not rebuilt).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>Holder of components; activation wakes them, deactivation disables them.</summary>
    public sealed class GameObject : Object
    {
        /// <summary>Objects not destroyed, prefabs included, in creation order (All: the non-prefab ones).</summary>
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, prefabRoot, keep;
        readonly Transform mTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.go = this;
            components.Add(mTransform);
            live.Add(this);
        }

        internal static IEnumerable<GameObject> All
        {
            get
            {
                foreach (GameObject g in live.ToArray())
                {
                    if (!g.destroyed && !g.IsPrefab) yield return g;
                }
            }
        }

        /// <summary>True for a template made by EngineHost.Prefab and everything under it.</summary>
        internal bool IsPrefab { get { return mTransform.parentT != null ? mTransform.parentT.go.IsPrefab : prefabRoot; } }

        public Transform transform { get { return mTransform; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        internal bool ActiveChain { get { return activeSelfFlag && (mTransform.parentT == null || mTransform.parentT.go.ActiveChain); } }
        public bool activeInHierarchy { get { return !destroyed && ActiveChain && !IsPrefab; } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            Changed(was);
        }

        internal void Changed(bool wasActive)
        {
            if (wasActive && !activeInHierarchy) Sleep();
            else if (!wasActive && activeInHierarchy) Wake();
        }

        /// <summary>Awake/OnEnable where due, components in order, then the children.</summary>
        internal void Wake()
        {
            foreach (Component c in components.ToArray()) c.Wake();
            foreach (Transform child in mTransform.children.ToArray())
            {
                if (activeInHierarchy) child.go.Wake();
            }
        }

        internal void Sleep()
        {
            foreach (Component c in components.ToArray()) c.Sleep();
            MonoBehaviour.StopRoutines(this, null, null);
            foreach (Transform child in mTransform.children.ToArray()) child.go.Sleep();
        }

        internal override void DestroyNow()
        {
            if (activeInHierarchy) Sleep();
            Kill();
            if (mTransform.parentT != null) mTransform.parentT.children.Remove(mTransform);
        }

        void Kill()
        {
            foreach (Component c in components.ToArray()) c.Kill();
            foreach (Transform child in mTransform.children.ToArray()) child.go.Kill();
            destroyed = true;
            live.Remove(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds the RequireComponent types first; wakes the component if the object is active.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in r.types)
                {
                    if (!components.Any(t.IsInstanceOfType)) AddComponent(t);
                }
            }
            Component c = AddRaw(type);
            c.Wake();
            return c;
        }

        internal Component AddRaw(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        /// <summary>This object's and its active children's, depth first (none when inactive).</summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!ActiveChain) return new T[0];
            return components.OfType<T>().Concat(mTransform.children.SelectMany(c => c.go.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>Messages.Send by name; a null value sends no argument.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored here; in Unity, RequireReceiver logs an error when
            // no component on the object has the method.
            Messages.Send(this, methodName, value, value != null);
        }

        /// <summary>An active object by name.</summary>
        public static GameObject Find(string name) { return All.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
        /// <summary>
        /// A tag that is not defined gives null here, and an empty array from
        /// FindGameObjectsWithTag, unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return All.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
    }
}
