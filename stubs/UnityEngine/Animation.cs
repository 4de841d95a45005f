// Stand-in for Unity's legacy Animation: a clip with a length that plays once (automatically when enabled, if set),
// sending its events' method names to its object as the play time passes them.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public float length { get; set; } = 1f;
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public sealed class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        [System.NonSerialized] private bool playing;
        [System.NonSerialized] private float played;

        public bool isPlaying { get { return playing; } }

        public bool Play()
        {
            if (clip == null || !gameObject.activeInHierarchy) return false;
            if (!playing) played = 0f;
            playing = true;
            return true;
        }

        public void Stop() { playing = false; }

        internal override void OnLive(bool on, bool deactivating)
        {
            if (on && playAutomatically) Play();
            else if (!on) Stop();
        }

        internal void Advance(float deltaTime)
        {
            if (!playing) return;
            float from = played;
            played += deltaTime;
            // The clip always ends after one pass in this stub; Unity can loop a clip according to
            // its wrap mode.
            bool end = played >= clip.length;
            foreach (AnimationEvent e in clip.events.ToArray())
                if (playing && e.time >= from && (e.time < played || end))
                    gameObject.SendMessage(e.functionName);
            if (end) playing = false;
        }
    }
}
