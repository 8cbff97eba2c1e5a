// Stand-in for the Unity engine's Component and Behaviour (the engine itself is not rebuilt).
namespace UnityEngine
{
    /// <summary>A part of a GameObject. The Engine* hooks let built-in stand-ins follow the lifecycle.</summary>
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, live;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        /// <summary>Once, when the object first becomes active in hierarchy.</summary>
        internal virtual void EngineAwake() {}
        /// <summary>Each time the component becomes active and enabled.</summary>
        internal virtual void EngineEnable() {}
        /// <summary>Each time it stops being active and enabled, and before destroy.</summary>
        internal virtual void EngineDisable() {}
        /// <summary>Each frame after the scripts' Update, while active and enabled; dt is Time.deltaTime.</summary>
        internal virtual void EngineUpdate(float dt) {}
        /// <summary>The component's own enabled flag (Behaviour.enabled); true for plain components.</summary>
        internal virtual bool EngineEnabled { get { return true; } }

        internal bool Running { get { return live && !destroyed && go.activeInHierarchy; } }

        internal void Wake()
        {
            if (destroyed || EngineHost.suspend > 0 || !go.activeInHierarchy) return;
            MonoBehaviour mb = this as MonoBehaviour;
            if (!awoken)
            {
                awoken = true;
                EngineAwake();
                if (mb != null) Messages.Call(mb, "Awake", null, false);
            }
            if (!live && !destroyed && EngineEnabled && go.activeInHierarchy)
            {
                live = true;
                EngineEnable();
                if (mb != null) Messages.Call(mb, "OnEnable", null, false);
            }
        }

        internal void Sleep()
        {
            if (!live) return;
            live = false;
            if (this is MonoBehaviour) Messages.Call((MonoBehaviour)this, "OnDisable", null, false);
            EngineDisable();
        }

        internal virtual void Kill() { destroyed = true; }

        internal override void DestroyNow()
        {
            if (this is Transform) return;
            Sleep();
            Kill();
            go.components.Remove(this);
        }

        public bool CompareTag(string tag) { return go.tag == tag; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (value) Wake();
                else Sleep();
            }
        }

        internal override bool EngineEnabled { get { return enabledFlag; } }
    }
}
