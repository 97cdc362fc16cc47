// Stand-in for the HOTween tween library (not the real HOTween).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
        public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
    }

    public class TweenEvent
    {
        public object[] parms { get; private set; }
        internal TweenEvent(object[] p) { parms = p; }
    }

    /// <summary>Something HOTween advances each frame once it plays.</summary>
    public abstract class ABSTweenComponent
    {
        internal float elapsed;
        bool mPlaying;

        public void Play()
        {
            if (mPlaying) return;
            mPlaying = true;
            HOTween.Add(this);
        }

        internal abstract void Advance(float dt);

        internal void Finish(HOTweenCall onComplete)
        {
            HOTween.Remove(this);
            mPlaying = false;
            if (onComplete != null) onComplete.Call();
        }
    }

    internal class HOTweenCall
    {
        internal TweenDelegate.TweenCallback plain;
        internal TweenDelegate.TweenCallbackWParms withParms;
        internal object[] parms;

        internal void Call()
        {
            if (plain != null) plain();
            if (withParms != null) withParms(new TweenEvent(parms));
        }
    }
}

namespace Holoville.HOTween
{
    public enum EaseType { Linear, EaseOutSine, EaseOutQuad }

    public enum LoopType { Restart, Yoyo, YoyoInverse }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal EaseType ease = EaseType.EaseOutQuad;
        internal HOTweenCall onComplete, onStart, onPlay;

        public TweenParms Prop(string p_propName, object p_endVal) { props.Add(new KeyValuePair<string, object>(p_propName, p_endVal)); return this; }
        public TweenParms Delay(float p_delay) { delay = p_delay; return this; }
        public TweenParms Ease(EaseType p_easeType) { ease = p_easeType; return this; }
        public TweenParms Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return this; }

        public TweenParms OnComplete(TweenDelegate.TweenCallback p_function)
        {
            onComplete = new HOTweenCall { plain = p_function };
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, object[] p_funcParms)
        {
            onComplete = new HOTweenCall { withParms = p_function, parms = p_funcParms };
            return this;
        }

        public TweenParms OnStart(TweenDelegate.TweenCallbackWParms p_function, object[] p_funcParms)
        {
            onStart = new HOTweenCall { withParms = p_function, parms = p_funcParms };
            return this;
        }

        public TweenParms OnPlay(TweenDelegate.TweenCallbackWParms p_function, object[] p_funcParms)
        {
            onPlay = new HOTweenCall { withParms = p_function, parms = p_funcParms };
            return this;
        }
    }

    /// <summary>Moves the named members of its target (Vector3, Color, float or int; public property or field)
    /// from their values when it starts (after the delay) to the end values.</summary>
    public class Tweener : ABSTweenComponent
    {
        readonly object target;
        readonly float duration;
        readonly TweenParms p;
        readonly List<MemberInfo> members = new List<MemberInfo>();
        readonly List<object> starts = new List<object>();
        readonly List<object> ends = new List<object>();
        bool started;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = Math.Max(duration, 0.0001f);
            p = parms;
        }

        internal override void Advance(float dt)
        {
            if (target == null || target is UnityEngine.Object o && o == null) { Finish(null); return; }
            elapsed += dt;
            float t = elapsed - p.delay;
            if (t < 0f) return;
            if (!started)
            {
                started = true;
                foreach (KeyValuePair<string, object> kv in p.props)
                {
                    MemberInfo m = (MemberInfo)target.GetType().GetProperty(kv.Key, BindingFlags.Public | BindingFlags.Instance)
                        ?? target.GetType().GetField(kv.Key, BindingFlags.Public | BindingFlags.Instance);
                    if (m == null) { Debug.LogWarning("HOTween: no member " + kv.Key + " on " + target.GetType().Name); continue; }
                    members.Add(m);
                    starts.Add(Get(m));
                    ends.Add(kv.Value);
                }
                if (p.onStart != null) p.onStart.Call();
                if (p.onPlay != null) p.onPlay.Call();
            }
            bool done = p.loops >= 0 && t >= duration * Math.Max(p.loops, 1);
            int cycle = done ? Math.Max(p.loops, 1) - 1 : (int)(t / duration);
            float f = done ? 1f : (t - cycle * duration) / duration;
            float e = Ease(f);
            if ((cycle & 1) == 1 && p.loopType == LoopType.Yoyo) e = Ease(1f - f);
            else if ((cycle & 1) == 1 && p.loopType == LoopType.YoyoInverse) e = 1f - Ease(f);
            for (int i = 0; i < members.Count; i++) Set(members[i], Lerp(starts[i], ends[i], e));
            if (done) Finish(p.onComplete);
        }

        float Ease(float f)
        {
            if (p.ease == EaseType.EaseOutSine) return (float)Math.Sin(f * Math.PI / 2);
            if (p.ease == EaseType.EaseOutQuad) return f * (2f - f);
            return f;
        }

        /// <summary>
        /// Only Vector3, Color and numbers are blended. A Vector2, Quaternion or other struct
        /// throws in Convert.ToSingle, whereas HOTween can also tween such types.
        /// </summary>
        static object Lerp(object a, object b, float t)
        {
            if (a is Vector3 va && b is Vector3 vb)
                return new Vector3(va.x + (vb.x - va.x) * t, va.y + (vb.y - va.y) * t, va.z + (vb.z - va.z) * t);
            if (a is Color ca && b is Color cb)
                return new Color(ca.r + (cb.r - ca.r) * t, ca.g + (cb.g - ca.g) * t, ca.b + (cb.b - ca.b) * t, ca.a + (cb.a - ca.a) * t);
            float fa = Convert.ToSingle(a), fb = Convert.ToSingle(b), v = fa + (fb - fa) * t;
            return a is int ? (object)(int)Math.Round(v) : v;
        }

        object Get(MemberInfo m)
        {
            return m is PropertyInfo pi ? pi.GetValue(target) : ((FieldInfo)m).GetValue(target);
        }

        void Set(MemberInfo m, object v)
        {
            if (m is PropertyInfo pi) pi.SetValue(target, v);
            else ((FieldInfo)m).SetValue(target, v);
        }
    }

    /// <summary>Intervals and callbacks run one after the other once played.</summary>
    public class Sequence : ABSTweenComponent
    {
        /// <summary>
        /// Only intervals and callbacks can be appended to this stub's Sequence, while HOTween's
        /// Sequence can also append and insert tweens.
        /// </summary>
        readonly List<KeyValuePair<float, TweenDelegate.TweenCallback>> calls = new List<KeyValuePair<float, TweenDelegate.TweenCallback>>();
        float length;
        int next;

        public float AppendInterval(float p_duration) { length += p_duration; return length; }

        public float AppendCallback(TweenDelegate.TweenCallback p_callback)
        {
            calls.Add(new KeyValuePair<float, TweenDelegate.TweenCallback>(length, p_callback));
            return length;
        }

        internal override void Advance(float dt)
        {
            elapsed += dt;
            while (next < calls.Count && calls[next].Key <= elapsed) calls[next++].Value();
            if (next >= calls.Count && elapsed >= length) Finish(null);
        }
    }

    /// <summary>Runs the playing tweens each frame from a hidden object.</summary>
    public class HOTween
    {
        static readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();
        static GameObject driver;

        public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
        {
            Tweener t = new Tweener(p_target, p_duration, p_parms);
            t.Play();
            return t;
        }

        /// <summary>Stops every tween and sequence; returns how many.</summary>
        public static int Kill()
        {
            int n = tweens.Count;
            tweens.Clear();
            return n;
        }

        internal static void Add(ABSTweenComponent t)
        {
            tweens.Add(t);
            if (driver != null) return;
            driver = new GameObject("HOTween");
            driver.hideFlags = HideFlags.HideInHierarchy;
            driver.AddComponent<HOTweenDriver>();
        }

        internal static void Remove(ABSTweenComponent t) { tweens.Remove(t); }

        internal static void Update(float dt)
        {
            foreach (ABSTweenComponent t in tweens.ToArray())
                if (tweens.Contains(t)) t.Advance(dt);
        }
    }

    internal class HOTweenDriver : MonoBehaviour
    {
        void Update() { HOTween.Update(Time.deltaTime); }
    }
}
