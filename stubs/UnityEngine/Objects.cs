// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform (not the real engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    /// <summary>Base of engine objects: a destroyed one compares equal to null and converts to false.</summary>
    public class Object
    {
        string mName = "";
        internal bool destroyed;
        public HideFlags hideFlags;
        public virtual string name { get { return mName; } set { mName = value; } }
        internal virtual bool alive { get { return !destroyed; } }
        internal Object Copy() { return (Object)MemberwiseClone(); }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.alive; }
        public static bool operator ==(Object a, Object b) { bool x = !a, y = !b; return x || y ? x && y : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Destroyed at the end of the current frame.</summary>
        public static void Destroy(Object o) { if (o) Player.doomed.Add(o); }
        public static void DestroyImmediate(Object o) { Player.Kill(o); }
        /// <summary>
        /// Does nothing here, whereas Unity keeps the object and its hierarchy alive when a new
        /// scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }
        public static Object Instantiate(Object original) { return Player.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Player.Clone(original); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool offScene, activeFlag = true;
        internal int level;
        readonly Transform mTransform;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool off)
        {
            this.name = name;
            offScene = off;
            mTransform = new Transform { go = this };
            comps.Add(mTransform);
            if (!off) Player.roots.Add(this);
        }

        public Transform transform { get { return mTransform; } }
        public bool activeSelf { get { return activeFlag; } }
        internal bool inScene
        {
            get { Transform t = mTransform; while (t.parentT != null) t = t.parentT; return !t.go.offScene && !destroyed; }
        }
        public bool activeInHierarchy
        {
            get { return activeFlag && !destroyed && (mTransform.parentT != null ? mTransform.parentT.go.activeInHierarchy : !offScene); }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value || destroyed) return;
            activeFlag = value;
            Player.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t) { return Add(t, !(activeInHierarchy && inScene)); }

        /// <summary>
        /// A component added to a live object, as code does at run time, keeps its fields as they are; the scene
        /// stand-in fills only what a scene or prefab would hold (Fill).
        /// </summary>
        Component Add(Type t, bool fill)
        {
            if (t == typeof(Transform)) return mTransform;
            Component c = (Component)Activator.CreateInstance(t, true);
            c.filled = !fill;
            c.go = this;
            comps.Add(c);
            Player.all.Add(c);
            Player.Life(c);
            return c;
        }

        /// <summary>The first component of that type; a missing one is added (Collider adds a BoxCollider).</summary>
        public Component GetComponent(Type t)
        {
            foreach (Component c in comps) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
            if (t == typeof(Collider)) t = typeof(BoxCollider);
            if (destroyed || t.IsAbstract || t.IsInterface || !typeof(Component).IsAssignableFrom(t)) return null;
            // Unity returns null when no component of the type is attached; here one is added and
            // returned instead.
            return Add(t, true);
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy) return null;
            foreach (Component c in comps) if (c is T x && !c.destroyed) return x;
            foreach (Transform t in mTransform.children.ToArray()) { T x = t.go.GetComponentInChildren<T>(); if (x != null) return x; }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> l = new List<T>();
            foreach (Component c in comps) if (c is T x && !c.destroyed) l.Add(x);
            return l.ToArray();
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Player.Message(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>An active object by name, or by path "Root/Child" from a scene root; null when absent.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/')) { GameObject g = Player.At(name.TrimStart('/')); return g && g.activeInHierarchy ? g : null; }
            foreach (GameObject r in Player.roots.ToArray()) { GameObject g = Search(r, name); if (g) return g; }
            return null;
        }

        static GameObject Search(GameObject g, string name)
        {
            if (!g.activeInHierarchy) return null;
            if (g.name == name) return g;
            foreach (Transform t in g.mTransform.children.ToArray()) { GameObject x = Search(t.go, name); if (x) return x; }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, on, filled;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
        internal override bool alive { get { return !destroyed && (go == null || !go.destroyed); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
        public T[] GetComponents<T>() where T : class { return go.GetComponents<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            go.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        /// <summary>Switching it on or off sends OnEnable/OnDisable while the object is active.</summary>
        public bool enabled
        {
            get { return enabledFlag; }
            set { if (enabledFlag == value) return; enabledFlag = value; Player.Life(this); }
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;

        internal bool Ready
        {
            get
            {
                if (Time.frameCount <= frame) return false;
                if (wait is WaitForSeconds) return Time.time >= until;
                if (wait is WWW w) return w.isDone;
                if (wait is Coroutine c) return c.done;
                return true;
            }
        }

        internal void Step()
        {
            while (stack.Count > 0)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Debug.LogException(x); break; }
                if (!more) { stack.Pop(); continue; }
                wait = e.Current;
                if (wait is IEnumerator sub) { stack.Push(sub); continue; }
                frame = Time.frameCount;
                if (wait is WaitForSeconds s) until = Time.time + s.seconds;
                return;
            }
            done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; it then resumes each frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this };
            if (routine == null) { co.done = true; return co; }
            co.stack.Push(routine);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                co.done = true;
                return co;
            }
            co.Step();
            if (!co.done) Player.routines.Add(co);
            return co;
        }

        public void StopAllCoroutines() { foreach (Coroutine c in Player.routines) if (c.owner == (object)this) c.done = true; }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.invokes.Add(new Player.Pending { mb = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { CancelInvoke(null); }
        public void CancelInvoke(string methodName)
        {
            foreach (Player.Pending p in Player.invokes)
                if (p.mb == (object)this && (methodName == null || p.method == methodName)) p.dead = true;
        }
        public bool IsInvoking(string methodName)
        {
            return Player.invokes.Exists(p => !p.dead && p.mb == (object)this && p.method == methodName);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }
        public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }
        /// <summary>The sum of the local positions up the parents (no rotation or scale).</summary>
        public Vector3 position
        {
            // Unity's world position also applies each parent's rotation and scale, so this sum
            // agrees with it only under parents that are neither rotated nor scaled.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }
        public Vector3 eulerAngles
        {
            // Unity combines parent and local rotations as quaternions, not by adding Euler
            // angles.
            get { return parentT == null ? localEulerAngles : parentT.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parentT == null ? value : value - parentT.eulerAngles; }
        }

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>Moves this object under p (local values kept); it wakes or sleeps with its new parent.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            // worldPositionStays is ignored here, whereas Unity, given true (the one-argument
            // default), changes the local values so the world position, rotation and scale stay.
            if (p == (object)parentT) return;
            Attach(p);
            Player.Refresh(go);
        }

        internal void Attach(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this); else Player.roots.Remove(go);
            parentT = p;
            if (p != null) p.children.Add(this); else if (!go.offScene) Player.roots.Add(go);
        }

        public int childCount { get { return children.Count; } }

        /// <summary>Child i; children missing up to i are made (named by index).</summary>
        public Transform GetChild(int index)
        {
            while (children.Count <= index) new GameObject(children.Count.ToString()).transform.SetParent(this);
            // Unity throws for an index past the last child instead of creating children.
            return children[index];
        }

        /// <summary>The child by name or path "a/b"; a missing one is made.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform c = t.children.Find(x => x.name == part);
                // Unity's Transform.Find returns null for a missing child; here one is created
                // under t.
                if (c == null) { c = new GameObject(part).transform; c.SetParent(t); }
                t = c;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
