// Stand-in for the engine's renderers, text meshes, audio and legacy Animation. Nothing is drawn
// or heard: each keeps the state the scripts set and read (enabled, texture offset, text, play and
// pause, clip time and speed) and animation clips send their events as messages.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Material : Object
    {
        // Nothing is drawn, so the offset goes nowhere.
        public void SetTextureOffset(string propertyName, Vector2 offset) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        public Material material { get { return shared ?? (shared = new Material()); } }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    public sealed class AudioSource : Behaviour
    {
        public bool loop;
        /// <summary>Seconds a clip lasts; one that does not loop stops after it.</summary>
        const float length = 1;
        bool playing, paused;
        float played, startedAt;

        // Play resumes a paused clip, and restarts one that plays or has ended.
        public void Play()
        {
            if (isPlaying || !paused) played = 0;
            paused = false;
            playing = true;
            startedAt = Time.realTime;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            played += Time.realTime - startedAt;
            playing = false;
            paused = true;
        }

        public bool isPlaying
        {
            get
            {
                if (playing && !loop && played + Time.realTime - startedAt >= length) playing = false;
                return playing;
            }
        }
    }

    public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public sealed class AnimationState
    {
        internal AnimationClip clip;
        internal bool playing, fresh;
        public string name { get; internal set; }
        public float time;
        public float speed = 1;
        public WrapMode wrapMode;
        public float length { get { return clip.length; } }
        public bool enabled { get { return playing; } }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically;
        List<AnimationState> states = new List<AnimationState>();
        WrapMode mode;

        public WrapMode wrapMode
        {
            get { return mode; }
            set { mode = value; foreach (AnimationState s in states) s.wrapMode = value; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            State(newName, clip);
            if (this.clip == null) this.clip = clip;
        }

        AnimationState State(string name, AnimationClip withClip)
        {
            AnimationState s = states.Find(x => x.name == name);
            if (s == null)
            {
                s = new AnimationState { name = name, clip = withClip ?? new AnimationClip { name = name }, wrapMode = mode };
                states.Add(s);
            }
            else if (withClip != null) s.clip = withClip;
            return s;
        }

        // A name never given gets a blank clip of length 0.
        public AnimationState this[string name] { get { return State(name, null); } }

        public bool Play()
        {
            if (clip == null) return false;
            AnimationState s = states.Find(x => x.clip == clip);
            return Play(s == null ? clip.name : s.name);
        }

        public bool Play(string name)
        {
            AnimationState target = this[name];
            foreach (AnimationState s in states) s.playing = false;
            target.playing = true;
            target.fresh = true;
            // Returns true even for a name never added, after making a blank state for it; Unity
            // returns false for an unknown name and plays nothing.
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states) { s.playing = false; s.time = 0; }
        }

        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

        internal override void OnBecameEnabled()
        {
            if (playAutomatically && clip != null) Play();
        }

        internal override void CopyStateFrom(Component source)
        {
            Animation from = (Animation)source;
            mode = from.mode;
            foreach (AnimationState s in from.states)
            {
                AnimationState copy = State(s.name, s.clip);
                copy.time = s.time; copy.speed = s.speed; copy.wrapMode = s.wrapMode;
            }
        }

        internal void Tick(float deltaTime)
        {
            foreach (AnimationState s in states.ToArray())
                if (s.playing) Advance(s, deltaTime);
        }

        void Advance(AnimationState s, float deltaTime)
        {
            float length = s.clip.length, from = s.time, to = s.time + s.speed * deltaTime;
            WrapMode wrap = s.wrapMode == WrapMode.Default ? s.clip.wrapMode : s.wrapMode;
            bool fresh = s.fresh;
            s.fresh = false;
            if (wrap == WrapMode.PingPong || wrap == WrapMode.ClampForever || (wrap == WrapMode.Loop && length > 0))
            {
                if (wrap == WrapMode.Loop && to >= length) { Fire(s, from, length, fresh); from = 0; to -= length; fresh = true; }
                if (wrap == WrapMode.Loop && to < 0) { Fire(s, from, 0, fresh); from = length; to += length; fresh = true; }
                Fire(s, from, to, fresh);
                s.time = to;
                return;
            }
            bool ended = s.speed >= 0 ? to >= length : to <= 0;
            if (ended) to = s.speed >= 0 ? length : 0;
            Fire(s, from, to, fresh);
            s.time = to;
            if (ended) { s.playing = false; s.time = 0; }
        }

        // Sends the events passed between two times, in the direction of play.
        void Fire(AnimationState s, float from, float to, bool includeStart)
        {
            foreach (AnimationEvent e in s.clip.events.ToArray())
            {
                bool passed = to >= from
                    ? (e.time > from || (includeStart && e.time == from)) && e.time <= to
                    : (e.time < from || (includeStart && e.time == from)) && e.time >= to;
                if (passed && !destroyed) gameObject.SendMessage(e.functionName, e);
            }
        }
    }
}
