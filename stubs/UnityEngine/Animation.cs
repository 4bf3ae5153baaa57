// Stand-in for the Unity engine (UnityEngine): Animation, AnimationState, AnimationClip, AnimationEvent, WrapMode,
// PlayMode. Nothing is posed; states only keep their time, which advances with game time, and send a clip's
// events to their GameObject as that time passes them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        internal readonly List<AnimationEvent> _events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt) { _events.Add(evt); }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public WrapMode wrapMode = WrapMode.Default;
        public bool enabled;

        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        // Like Unity's TrackedReference: a missing state tests false.
        public static implicit operator bool(AnimationState state) { return state != null; }

        internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

        // Returns the clip's events that the time passed, playing forwards.
        internal List<AnimationEvent> Advance(float deltaTime)
        {
            float from = time;
            time += deltaTime * speed;
            List<AnimationEvent> passed = clip != null ? clip._events.FindAll(evt => evt.time > from && evt.time <= time) : new List<AnimationEvent>();
            if (wrapMode == WrapMode.Loop)
            {
                if (length > 0f) time = ((time % length) + length) % length;
            }
            else if ((speed > 0f && time >= length) || (speed < 0f && time <= 0f))
            {
                // Once (and Default): stops at the end, or at the beginning when reversed, and rewinds.
                enabled = false;
                time = 0f;
            }
            return passed;
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name] { get { return states.Find(state => state.name == name); } }

        public bool isPlaying { get { return states.Exists(state => state.enabled); } }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(states).GetEnumerator(); }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(state => state.name == newName);
            states.Add(new AnimationState { name = newName, clip = clip });
        }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }

        // Play keeps the state's current time (set time, then Play, to start elsewhere); Stop rewinds.
        public bool Play(string name, PlayMode mode)
        {
            AnimationState played = this[name];
            if (played == null && clip != null && clip.name == name)
            {
                AddClip(clip, name);
                played = this[name];
            }
            if (played == null) return false;
            foreach (AnimationState state in states)
            {
                if (state != played) StopState(state);
            }
            played.enabled = true;
            return true;
        }

        public void CrossFade(string name) { Play(name); }

        public void Stop() { foreach (AnimationState state in states) StopState(state); }

        public void Stop(string name) { AnimationState state = this[name]; if (state != null) StopState(state); }

        public bool IsPlaying(string name) { AnimationState state = this[name]; return state != null && state.enabled; }

        public void Sample() { }

        static void StopState(AnimationState state) { state.enabled = false; state.time = 0f; }

        // Events are sent once every state has advanced, so a function that plays a clip again keeps it playing.
        internal override void EngineTick()
        {
            List<AnimationEvent> passed = new List<AnimationEvent>();
            foreach (AnimationState state in states)
            {
                if (state.enabled) passed.AddRange(state.Advance(Time.deltaTime));
            }
            foreach (AnimationEvent evt in passed) gameObject.SendMessage(evt.functionName, null);
        }

        internal override void AfterClone(Component original)
        {
            states = states.ConvertAll(state => state.Copy());
        }
    }
}
