// Stand-in for UnityEngine.ParticleSystem: nothing is emitted; it keeps whether it plays (Play and Stop, with its
// child systems as in Unity), its duration, loop and start size, and the time Simulate sets.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private float durationValue = 5f;
        private bool loopValue = true;
        private float startSizeValue = 1f;
        [NonSerialized] private bool playing;
        [NonSerialized] private float playStart;

        public float duration
        {
            get { return durationValue; }
            set { durationValue = value; }
        }

        public bool loop
        {
            get { return loopValue; }
            set { loopValue = value; }
        }

        public float startSize
        {
            get { return startSizeValue; }
            set { startSizeValue = value; }
        }

        /// <summary>Playing since Play, until Stop, or until its duration has passed when it does not loop.</summary>
        public bool isPlaying
        {
            get { return playing && gameObject.activeInHierarchy && (loopValue || Time.time - playStart < durationValue); }
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.playing = true;
                ps.playStart = Time.time;
            }
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) ps.playing = false;
        }

        /// <summary>Moves the system to time t (from its start when restart), and leaves it paused there.</summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                float at = restart || !ps.playing ? t : Time.time - ps.playStart + t;
                ps.playing = false;
                ps.playStart = Time.time - at;
            }
        }

        private ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }
}
