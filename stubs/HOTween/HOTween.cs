// Stand-in for the HOTween tweening library: tweens named fields and properties of a target over the engine's frames.
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Plugins;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Holoville.HOTween
{
    public enum EaseType { Linear, EaseInSine, EaseOutQuad, EaseOutQuint, EaseOutBack }

    public static class HOTween
    {
        public static Tweener To(object target, float duration, string propName, object endValue)
        {
            return To(target, duration, new TweenParms().Prop(propName, endValue));
        }

        /// <summary>Starts from the values the target has now; the tween advances by Time.deltaTime from the next frame.</summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var tweener = new Tweener(target, duration, parms);
            Runner().tweeners.Add(tweener);
            return tweener;
        }

        /// <summary>
        /// The hidden object whose Update advances the tweens, kept across level loads. A reset of the world drops it (and
        /// with it the old world's tweens), so it is looked up in the world and made again when missing.
        /// </summary>
        static HOTweenRunner Runner()
        {
            HOTweenRunner runner = Object.FindObjectOfType<HOTweenRunner>();
            if (runner != null) return runner;
            var go = new GameObject("HOTween");
            Object.DontDestroyOnLoad(go);
            return go.AddComponent<HOTweenRunner>();
        }
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal Action onComplete;

        /// <summary>The end value, or a plug-in such as PlugVector3Y that tweens part of the value.</summary>
        public TweenParms Prop(string propName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propName, endValue));
            return this;
        }

        /// <summary>The ease of the properties whose plug-in names none; EaseOutQuad when not set.</summary>
        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType;
            return this;
        }

        /// <summary>Called once, after the last frame has set the end values.</summary>
        public TweenParms OnComplete(Action callback)
        {
            onComplete = callback;
            return this;
        }
    }

    public class Tweener
    {
        /// <summary>One tweened field or property: its start and end values and how to read and write it.</summary>
        sealed class Channel
        {
            public Func<object> get;
            public Action<object> set;
            public object start, end;
            public EaseType ease;
            public bool yOnly;
        }

        readonly object target;
        readonly float duration;
        readonly Action onComplete;
        readonly List<Channel> channels = new List<Channel>();
        float elapsed;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            onComplete = parms.onComplete;
            foreach (KeyValuePair<string, object> p in parms.props)
            {
                Channel c = Bind(target, p.Key, p.Value, parms.ease);
                if (c != null) channels.Add(c);
            }
        }

        internal bool done { get; private set; }

        /// <summary>Stops the tween where it is; OnComplete is not called.</summary>
        public void Kill() { done = true; }

        static Channel Bind(object target, string name, object endValue, EaseType ease)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            Type type = target == null ? null : target.GetType();
            PropertyInfo property = type == null ? null : type.GetProperty(name, flags);
            FieldInfo field = type == null || property != null ? null : type.GetField(name, flags);
            if (property == null && field == null || property != null && (!property.CanRead || !property.CanWrite))
            {
                Debug.LogWarning("HOTween: " + (type == null ? "null target" : type.Name) + " has no field or property " + name);
                return null;
            }
            var c = new Channel
            {
                get = () => property != null ? property.GetValue(target) : field.GetValue(target),
                set = v => { if (property != null) property.SetValue(target, v); else field.SetValue(target, v); },
                ease = ease
            };
            Type memberType = property != null ? property.PropertyType : field.FieldType;
            c.start = c.get();
            if (endValue is PlugVector3Y plug)
            {
                if (memberType != typeof(Vector3)) { Debug.LogWarning("HOTween: PlugVector3Y on " + name + ", which is no Vector3"); return null; }
                c.yOnly = true;
                c.start = ((Vector3)c.start).y;
                c.end = plug.endValue;
                c.ease = plug.ease;
                return c;
            }
            c.end = endValue is IConvertible && memberType.IsPrimitive ? Convert.ChangeType(endValue, memberType) : endValue;
            if (!(c.end is float || c.end is Vector3 || c.end is Color) || c.end.GetType() != memberType)
            {
                Debug.LogWarning("HOTween: cannot tween " + name + " (" + memberType.Name + ") to " + endValue);
                return null;
            }
            return c;
        }

        /// <summary>Moves the tween on by dt; a tween whose target was destroyed stops.</summary>
        internal void Advance(float dt)
        {
            if (done) return;
            if (target is Object o && o == null) { done = true; return; }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
            foreach (Channel c in channels) Apply(c, t);
            if (t < 1) return;
            done = true;
            if (onComplete != null) onComplete();
        }

        /// <summary>The last frame sets the end value exactly.</summary>
        static void Apply(Channel c, float t)
        {
            float f = Easing.Apply(c.ease, t);
            if (c.yOnly)
            {
                Vector3 v = (Vector3)c.get();
                v.y = t >= 1 ? (float)c.end : Lerp((float)c.start, (float)c.end, f);
                c.set(v);
            }
            else if (t >= 1) c.set(c.end);
            else if (c.end is float e) c.set(Lerp((float)c.start, e, f));
            else if (c.end is Vector3 v3) c.set((Vector3)c.start + (v3 - (Vector3)c.start) * f);
            else
            {
                Color a = (Color)c.start, b = (Color)c.end;
                c.set(new Color(Lerp(a.r, b.r, f), Lerp(a.g, b.g, f), Lerp(a.b, b.b, f), Lerp(a.a, b.a, f)));
            }
        }

        /// <summary>Unclamped, so that eases which overshoot (EaseOutBack) do.</summary>
        static float Lerp(float a, float b, float f) { return a + (b - a) * f; }
    }

    /// <summary>The ease curves: the eased share of the change at time share t, both 0 at the start and 1 at the end.</summary>
    static class Easing
    {
        internal static float Apply(EaseType ease, float t)
        {
            switch (ease)
            {
                case EaseType.EaseInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case EaseType.EaseOutQuad: return t * (2 - t);
                case EaseType.EaseOutQuint: { float u = 1 - t; return 1 - u * u * u * u * u; }
                case EaseType.EaseOutBack: { const float s = 1.70158f; float u = t - 1; return u * u * ((s + 1) * u + s) + 1; }
                default: return t;
            }
        }
    }

    /// <summary>Advances the tweens each frame, in the order they were made.</summary>
    sealed class HOTweenRunner : MonoBehaviour
    {
        internal readonly List<Tweener> tweeners = new List<Tweener>();

        void Update()
        {
            foreach (Tweener t in tweeners.ToArray())
            {
                try { t.Advance(Time.deltaTime); }
                catch (Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); t.Kill(); }
            }
            tweeners.RemoveAll(t => t.done);
        }
    }
}

namespace Holoville.HOTween.Plugins
{
    /// <summary>Tweens only the y of a Vector3 to endValue; x and z keep whatever they are at each frame.</summary>
    public class PlugVector3Y
    {
        internal readonly float endValue;
        internal readonly EaseType ease;

        public PlugVector3Y(float endValue, EaseType easeType)
        {
            this.endValue = endValue;
            ease = easeType;
        }
    }
}
