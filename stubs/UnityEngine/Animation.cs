// Stand-in for the Unity engine's animation: the legacy Animation component with named states and their clips' events,
// the Animator's parameters and AnimationCurve. Nothing is drawn; play state and time run as in the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A message sent to the animated object when its state's time passes this time.</summary>
    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    /// <summary>A clip holds only its events here; its length is its state's.</summary>
    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    /// <summary>The play state of one named clip on an Animation.</summary>
    public class AnimationState
    {
        internal string name;
        internal bool playing;
        /// <summary>Played and not yet stepped: an event at its time fires on the first step.</summary>
        internal bool fresh;
        internal Animation owner;
        /// <summary>The clip; a copied object's state shares it.</summary>
        public AnimationClip clip { get; internal set; } = new AnimationClip();
        public float time;
        public float speed = 1;
        /// <summary>The clip's length in seconds: a scene sets it, 1 unless set.</summary>
        public float length = 1;
        public float normalizedTime { get { return length == 0 ? 0 : time / length; } set { time = value * length; } }

        internal AnimationState CopyFor(Animation animation)
        {
            return new AnimationState { name = name, playing = playing, owner = animation, time = time, speed = speed, length = length, clip = clip };
        }
    }

    /// <summary>
    /// Legacy animation. A state is had by name; a name not seen before gets a new state. Play starts a state from its
    /// time (it doesn't rewind) and stops the others. Each frame after Update the playing state runs on by
    /// Time.deltaTime * speed, and each event of its clip that it passes (one at its time too on the first step after
    /// Play) is sent as a message to this object; when it passes its end (its start when the speed is negative) it
    /// stops and rewinds, as a clip that doesn't loop does. Stop stops and rewinds every state.
    /// </summary>
    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();

        /// <summary>The states; a copy of an object gets states of its own.</summary>
        List<AnimationState> States
        {
            get
            {
                if (states.Any(s => s.owner != this)) states = states.Select(s => s.CopyFor(this)).ToList();
                return states;
            }
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = States.FirstOrDefault(x => x.name == name);
                if (s == null) states.Add(s = new AnimationState { name = name, owner = this });
                return s;
            }
        }

        public bool isPlaying { get { return States.Any(s => s.playing); } }

        /// <summary>Plays the default clip: the first state, or a new one-second state when there is none.</summary>
        public bool Play() { return Play(States.Count > 0 ? states[0].name : ""); }
        public bool Play(string animation)
        {
            AnimationState played = this[animation];
            foreach (AnimationState s in States)
            {
                if (s == played && !s.playing) s.fresh = true;
                s.playing = s == played;
            }
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in States) { s.playing = false; s.time = 0; }
        }

        internal void Advance(float dt)
        {
            foreach (AnimationState s in States.Where(x => x.playing).ToList())
            {
                float from = s.time;
                bool first = s.fresh;
                s.fresh = false;
                s.time += dt * s.speed;
                bool ended = s.speed >= 0 ? s.time >= s.length : s.time <= 0;
                float to = Mathf.Clamp(s.time, 0, s.length);
                foreach (AnimationEvent e in s.clip.events.Where(e => Passes(e.time, from, to, first)).OrderBy(e => from <= to ? e.time : -e.time).ToList())
                {
                    if (!s.playing || !gameObject.activeInHierarchy) break;
                    gameObject.SendMessage(e.functionName);
                }
                if (ended && s.playing) { s.playing = false; s.time = 0; }
            }
        }

        /// <summary>Whether a step from one time to another passes the time (reaches it, or starts on it).</summary>
        static bool Passes(float time, float from, float to, bool first)
        {
            if (time == from) return first;
            return from <= to ? from < time && time <= to : to <= time && time < from;
        }
    }

    /// <summary>Holds the parameters the game sets; it plays nothing.</summary>
    public class Animator : Behaviour
    {
        List<KeyValuePair<string, bool>> bools = new List<KeyValuePair<string, bool>>();

        public void SetBool(string name, bool value)
        {
            bools.RemoveAll(p => p.Key == name);
            bools.Add(new KeyValuePair<string, bool>(name, value));
        }
    }

    /// <summary>A curve through keys, straight between them; before the first key and after the last it keeps their values.</summary>
    public class AnimationCurve
    {
        readonly float[] times, values;

        AnimationCurve(float[] times, float[] values) { this.times = times; this.values = values; }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new[] { timeStart, timeEnd }, new[] { valueStart, valueEnd });
        }

        public float Evaluate(float time)
        {
            if (time <= times[0]) return values[0];
            for (int i = 1; i < times.Length; i++)
                if (time < times[i]) return values[i - 1] + (values[i] - values[i - 1]) * (time - times[i - 1]) / (times[i] - times[i - 1]);
            return values[values.Length - 1];
        }
    }
}
