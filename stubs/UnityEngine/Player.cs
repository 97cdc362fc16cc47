// Stand-in for the Unity engine's player: life cycle, frame loop, scene stand-in and typed commands (not the real engine).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine's player for a console host. Scripts get Awake, OnEnable, OnDisable,
    /// Start, the per-frame messages and OnDestroy through reflection. Frame steps a single frame,
    /// and Run paces frames in real time at Application.targetFrameRate, or 30 when that is unset,
    /// applying typed commands between frames. Unlike Unity, no scene file is loaded: objects come
    /// only from code, from Instantiate and from the field filling done before Awake.
    /// </summary>
    public static class Player
    {
        internal sealed class Pending { public MonoBehaviour mb; public string method; public float at, rate; public bool dead; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> all = new List<Component>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        /// <summary>Messages from the phone's native side (UnitySendMessage), delivered at the next frame.</summary>
        internal static readonly List<Action> messages = new List<Action>();
        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static GameObject hover, pressed;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static double nextTick;
        static bool paused;

        /// <summary>Set by `quit` and Application.Quit; Run returns once it is set.</summary>
        public static volatile bool quitRequested;

        // ---- life cycle ----

        /// <summary>Brings a component in line with its object: Awake once when first active, then OnEnable/OnDisable.</summary>
        internal static void Life(Component c)
        {
            GameObject g = c.go;
            if (c.destroyed || g == null) return;
            bool act = g.activeInHierarchy;
            if (act && !c.awoken)
            {
                c.awoken = true;
                Fill(c);
                Send(c, "Awake");
                act = g.activeInHierarchy && !c.destroyed;
            }
            bool on = act && (!(c is Behaviour b) || b.enabledFlag);
            if (on == c.on) return;
            c.on = on;
            Send(c, on ? "OnEnable" : "OnDisable");
        }

        /// <summary>After an object's activity may have changed: fills its tree's fields first, then wakes or sleeps each component.</summary>
        internal static void Refresh(GameObject g)
        {
            if (g.activeInHierarchy) Prepare(g);
            Wake(g);
        }

        static void Prepare(GameObject g)
        {
            foreach (Component c in g.comps.ToArray()) Fill(c);
            foreach (Transform t in g.transform.children.ToArray()) Prepare(t.go);
        }

        static void Wake(GameObject g)
        {
            foreach (Component c in g.comps.ToArray()) Life(c);
            foreach (Transform t in g.transform.children.ToArray()) Wake(t.go);
        }

        /// <summary>
        /// The scene stand-in, once per component before its Awake (or at the next frame for one in the scene
        /// but asleep): null public or [SerializeField] fields of an object type get a new child named after
        /// the field. Made objects are at most four levels deep.
        /// </summary>
        static void Fill(Component c)
        {
            // Unity never creates objects for null fields; it leaves them as the scene or prefab
            // serialized them.
            if (c.filled) return;
            c.filled = true;
            if (c.go.level >= 4) return;
            Type own = c.GetType();
            for (Type t = own; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Inst))
                {
                    Type ft = f.FieldType;
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly || ft == own) continue;
                    bool comp = typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !ft.ContainsGenericParameters
                        && ft != typeof(Component) && ft != typeof(Behaviour) && ft != typeof(MonoBehaviour);
                    if (!(comp || ft == typeof(GameObject)) || f.GetValue(c) != null) continue;
                    GameObject child = new GameObject(f.Name) { level = c.go.level + 1 };
                    child.transform.SetParent(c.transform);
                    f.SetValue(c, ft == typeof(GameObject) ? child : ft == typeof(Transform) ? child.transform : child.AddComponent(ft));
                }
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(Inst).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        internal static bool Send(object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m != null) Call(target, m, args);
            return m != null;
        }

        /// <summary>Calls a script method; an exception is logged, as the engine does, and the frame goes on.</summary>
        static void Call(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }

        /// <summary>SendMessage: each component's method of that name (with the value, or no parameter).</summary>
        internal static bool Message(GameObject g, string name, object value)
        {
            if (!g.activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in g.comps.ToArray())
            {
                MethodInfo m = (value != null ? Find(c.GetType(), name, 1) : null) ?? Find(c.GetType(), name, 0) ?? Find(c.GetType(), name, 1);
                if (m == null || c.destroyed) continue;
                found = true;
                Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            return found;
        }

        internal static void Kill(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                Bury(g);
                g.transform.Attach(null);
                roots.Remove(g);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored here, whereas Unity refuses it and
                // logs an error.
                if (c is Transform) return;
                End(c);
                c.go.comps.Remove(c);
                all.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Bury(GameObject g)
        {
            foreach (Transform t in g.transform.children.ToArray()) Bury(t.go);
            foreach (Component c in g.comps.ToArray()) End(c);
            g.destroyed = true;
        }

        static void End(Component c)
        {
            if (c.on) { c.on = false; Send(c, "OnDisable"); }
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
        }

        /// <summary>Instantiate: copies the object tree and its components' fields (references inside the tree go to the copies).</summary>
        internal static Object Clone(Object o)
        {
            if (!(o is GameObject) && !(o is Component)) { Object x = o.Copy(); x.name = o.name + "(Clone)"; return x; }
            GameObject src = o as GameObject ?? ((Component)o).go;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> pairs = new List<Component>();
            GameObject root = Copy(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (Component s in pairs)
            {
                Component d = (Component)map[s];
                if (s is Behaviour sb) ((Behaviour)d).enabledFlag = sb.enabledFlag;
                // Every field that is not readonly or const is copied, private unserialized ones
                // included. Unity's Instantiate copies only serialized fields and gives the others
                // their defaults.
                for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Inst))
                    {
                        if (f.IsInitOnly || f.IsLiteral) continue;
                        object v = f.GetValue(s);
                        // An array's type is not generic, so an array field stays shared with the
                        // source object, where Unity would give the copy its own array.
                        if (v is IList l && v.GetType().IsGenericType)
                        {
                            // A list is copied as Unity serializes it, its items pointing into the copy.
                            IList n = (IList)Activator.CreateInstance(v.GetType());
                            foreach (object e in l) n.Add(e != null && map.TryGetValue(e, out object m) ? m : e);
                            v = n;
                        }
                        f.SetValue(d, v != null && map.TryGetValue(v, out object r) ? r : v);
                    }
            }
            Refresh(root);
            return (Object)map[o];
        }

        static GameObject Copy(GameObject s, Transform parent, Dictionary<object, object> map, List<Component> pairs)
        {
            GameObject d = new GameObject(s.name) { activeFlag = s.activeFlag, tag = s.tag, layer = s.layer, hideFlags = s.hideFlags };
            Transform st = s.transform, dt = d.transform;
            if (parent != null) dt.Attach(parent);
            dt.localPosition = st.localPosition; dt.localScale = st.localScale; dt.localEulerAngles = st.localEulerAngles;
            map[s] = d; map[st] = dt;
            foreach (Component c in s.comps)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = d;
                d.comps.Add(n);
                all.Add(n);
                map[c] = n;
                pairs.Add(c);
            }
            foreach (Transform t in st.children) Copy(t.go, dt, map, pairs);
            return d;
        }

        // ---- frames ----

        /// <summary>One frame: native messages, Start, FixedUpdate, Update, coroutines, Invokes, LateUpdate, then the destroys; none while paused.</summary>
        public static void Frame()
        {
            if (paused) return;
            float now = (float)clock.Elapsed.TotalSeconds;
            Time.deltaTime = Time.frameCount == 0 ? 0f : now - Time.time;
            Time.time = now;
            Time.frameCount++;
            for (int i = 0; i < all.Count; i++) if (!all[i].filled && all[i].go.inScene) Fill(all[i]);
            Action[] sent = messages.ToArray();
            messages.Clear();
            foreach (Action m in sent) m();
            // Unity runs FixedUpdate on a fixed timestep, zero or several times per frame. Here it
            // runs exactly once per frame, just before Update.
            Tick("FixedUpdate");
            Tick("Update");
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (co.Ready) co.Step();
            }
            routines.RemoveAll(c => c.done);
            foreach (Pending p in invokes.ToArray())
            {
                if (p.dead || Time.time < p.at) continue;
                if (!p.mb) { p.dead = true; continue; }
                if (p.rate < 0f) p.dead = true; else p.at += Math.Max(p.rate, 0.001f);
                if (!Send(p.mb, p.method)) Debug.LogError("Trying to Invoke method: " + p.mb.GetType().Name + "." + p.method + " couldn't be called.");
            }
            invokes.RemoveAll(p => p.dead);
            Tick("LateUpdate");
            while (doomed.Count > 0)
            {
                Object[] list = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in list) Kill(o);
            }
            all.RemoveAll(c => c.destroyed);
            Input.EndFrame();
        }

        static void Tick(string message)
        {
            foreach (Component c in all.ToArray())
            {
                if (!c.on || c.destroyed) continue;
                if (!c.started) { c.started = true; Send(c, "Start"); if (!c.on) continue; }
                Send(c, message);
            }
        }

        static void Pace()
        {
            double now = clock.Elapsed.TotalMilliseconds;
            nextTick = Math.Max(nextTick + 1000.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30), now);
            if (nextTick > now) Thread.Sleep((int)(nextTick - now));
        }

        /// <summary>The player loop: frames in real time, typed commands from input between them; returns the exit code.</summary>
        public static int Run(TextReader input)
        {
            ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
            new Thread(() => { string l; while ((l = input.ReadLine()) != null) lines.Enqueue(l); }) { IsBackground = true }.Start();
            while (!quitRequested)
            {
                Frame();
                while (!quitRequested && lines.TryDequeue(out string line)) Console.Write(Command(line));
                if (!quitRequested) Pace();
            }
            return 0;
        }

        // ---- typed commands ----

        internal static GameObject At(string path)
        {
            string[] names = path.Split('/');
            GameObject g = Pick(roots, names[0]);
            for (int i = 1; i < names.Length && g != null; i++) g = Pick(g.transform.children.Select(t => t.go), names[i]);
            return g;
        }

        static GameObject Pick(IEnumerable<GameObject> list, string name)
        {
            GameObject first = null;
            foreach (GameObject g in list.ToArray())
                if (g.name == name) { if (g.activeInHierarchy) return g; first = first ?? g; }
            return first;
        }

        /// <summary>The longest run of words from `from` that names an object, leaving at least `rest` words; its end goes to `end`.</summary>
        static GameObject Path(string[] w, int from, int rest, out int end)
        {
            for (end = w.Length - rest; end > from; end--)
            {
                GameObject g = At(string.Join(" ", w, from, end - from));
                if (g != null) return g;
            }
            return null;
        }

        static string Rest(string[] w, int from) { return string.Join(" ", w, from, w.Length - from); }

        /// <summary>Runs one typed command (show, call, click, press, release, drag, type, key, pause, wait, quit) and returns what it prints.</summary>
        public static string Command(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line[0] == '#') return "";
            string[] w = line.Split(' ');
            StringBuilder sb = new StringBuilder();
            try { Do(w, sb); }
            catch (Exception e) { sb.Append("error: ").Append(e.Message).Append('\n'); }
            return sb.ToString();
        }

        static void Do(string[] w, StringBuilder sb)
        {
            int end;
            GameObject g;
            switch (w[0])
            {
                case "show":
                    if (w.Length == 1) { foreach (GameObject r in roots.ToArray()) Show(sb, r, 0); return; }
                    g = Need(w, 1, 0, out end);
                    Show(sb, g, 0);
                    return;
                case "call":
                    g = Need(w, 1, 1, out end);
                    string arg = end + 1 < w.Length ? Rest(w, end + 1) : null;
                    bool any = false;
                    foreach (Component c in g.comps.ToArray())
                    {
                        MethodInfo m = Find(c.GetType(), w[end], arg == null ? 0 : 1);
                        if (m == null || (arg != null && m.GetParameters()[0].ParameterType != typeof(string))) continue;
                        any = true;
                        Call(c, m, arg == null ? null : new object[] { arg });
                    }
                    if (!any) sb.Append("error: no method ").Append(w[end]).Append(" on ").Append(g.name).Append('\n');
                    return;
                case "click":
                    g = Need(w, 1, 0, out end);
                    if (!Message(g, "OnClick", null)) sb.Append("error: nothing on ").Append(g.name).Append(" takes OnClick\n");
                    return;
                case "press":
                    Press(Need(w, 1, 0, out end));
                    return;
                case "release":
                    Release();
                    return;
                case "drag":
                    g = Need(w, 1, 0, out end);
                    List<GameObject> over = new List<GameObject>();
                    for (int i = end; i < w.Length; i = end) over.Add(Need(w, i, 0, out end));
                    Press(g);
                    foreach (GameObject o in over)
                    {
                        Frame();
                        Point(o);
                        if (pressed) Message(pressed, "OnDrag", null);
                    }
                    Frame();
                    Release();
                    Frame(); // the swipe's end is handled in the next frame, as a finger's lift is
                    return;
                case "type":
                    g = Need(w, 1, 0, out end);
                    string text = end < w.Length ? Rest(w, end) : "";
                    bool set = false;
                    foreach (Component c in g.comps.ToArray())
                    {
                        PropertyInfo p = c.GetType().GetProperty("value", BindingFlags.Instance | BindingFlags.Public);
                        if (p == null || p.PropertyType != typeof(string) || !p.CanWrite) continue;
                        p.SetValue(c, text);
                        set = true;
                    }
                    if (!set) sb.Append("error: no text value on ").Append(g.name).Append('\n');
                    return;
                case "key":
                    Input.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                    return;
                case "pause":
                    // The app goes to the background (true) or comes back (false); no frames run while it is away.
                    bool away = bool.Parse(w[1]);
                    foreach (Component c in all.ToArray()) if (c && c.on) Send(c, "OnApplicationPause", away);
                    paused = away;
                    return;
                case "wait":
                    double stop = clock.Elapsed.TotalMilliseconds + double.Parse(w[1], CultureInfo.InvariantCulture);
                    while (clock.Elapsed.TotalMilliseconds < stop && !quitRequested) { Pace(); Frame(); }
                    return;
                case "quit":
                    Application.Quit();
                    return;
            }
            sb.Append("error: unknown command ").Append(w[0]).Append('\n');
        }

        static GameObject Need(string[] w, int from, int rest, out int end)
        {
            GameObject g = Path(w, from, rest, out end);
            if (g == null) throw new ArgumentException("no object " + (from < w.Length ? Rest(w, from) : ""));
            return g;
        }

        static void Point(GameObject g)
        {
            hover = g;
            Input.mousePosition = g.transform.position;
        }

        static void Press(GameObject g)
        {
            Point(g);
            pressed = g;
            Input.held = Input.down = true;
            Message(g, "OnPress", true);
        }

        static void Release()
        {
            if (pressed) Message(pressed, "OnPress", false);
            pressed = null;
            Input.held = false;
            Input.up = true;
        }

        static readonly string[] shown = { "text", "value", "spriteName", "mainTexture", "fillAmount" };

        static void Show(StringBuilder sb, GameObject g, int level)
        {
            if (!g.activeInHierarchy || (g.hideFlags & HideFlags.HideInHierarchy) != 0) return;
            sb.Append(' ', level * 2).Append(g.name);
            // A raised or lowered object (a selected card) shows its height.
            if (g.transform.localPosition.y != 0) sb.Append(FormattableString.Invariant($" (y={g.transform.localPosition.y:0.#})"));
            foreach (Component c in g.comps.ToArray())
            {
                StringBuilder part = new StringBuilder();
                foreach (string n in shown)
                {
                    MemberInfo m = (MemberInfo)c.GetType().GetProperty(n, BindingFlags.Instance | BindingFlags.Public) ?? c.GetType().GetField(n, BindingFlags.Instance | BindingFlags.Public);
                    if (m == null) continue;
                    object v;
                    try { v = m is PropertyInfo p ? p.GetValue(c) : ((FieldInfo)m).GetValue(c); }
                    catch (Exception) { continue; }
                    if (n == "fillAmount" && v is float f && f == 1f) continue; // a full bar (or a plain sprite) shows no fill
                    part.Append(' ').Append(n).Append('=').Append(Format(v));
                }
                if (part.Length > 0) sb.Append(" [").Append(c.GetType().Name).Append(part).Append(']');
            }
            sb.Append('\n');
            foreach (Transform t in g.transform.children.ToArray()) Show(sb, t.go, level + 1);
        }

        static string Format(object v)
        {
            if (v is Object o) v = o ? o.name : null;
            if (v == null) return "null";
            if (v is string s) return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
            if (v is bool b) return b ? "true" : "false";
            return v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v.ToString();
        }
    }
}
