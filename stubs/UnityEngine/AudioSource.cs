// Stand-in for UnityEngine.AudioSource, AudioClip and AudioType: nothing is heard, but every sound that starts
// is recorded (AudioSource.PlayedSounds: the clip's name and the volume it played at, the listener's volume
// included unless the source ignores it) so that the host and the tests can read what was played. A source is
// playing until its clip's length has passed (in real time, as audio does not follow Time.timeScale).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private static readonly List<PlayedSound> played = new List<PlayedSound>();

        private AudioClip clipValue;
        private float volumeValue = 1f;
        private float pitchValue = 1f;
        private bool loopValue;
        private bool playOnAwakeValue = true;
        private bool ignoreListenerVolumeValue;
        private bool muteValue;
        [NonSerialized] private bool playingFlag;
        [NonSerialized] private bool paused;
        [NonSerialized] private float playStart;
        [NonSerialized] private float oneShotEnd = float.NegativeInfinity;

        static AudioSource()
        {
            Engine.ResetHooks.Add(played.Clear);
        }

        /// <summary>For the host and tests: every sound played since the engine started, in order.</summary>
        public static List<PlayedSound> PlayedSounds { get { return played; } }

        public AudioClip clip
        {
            get { return clipValue; }
            set { clipValue = value; }
        }

        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return pitchValue; }
            set { pitchValue = value; }
        }

        public bool loop
        {
            get { return loopValue; }
            set { loopValue = value; }
        }

        public bool playOnAwake
        {
            get { return playOnAwakeValue; }
            set { playOnAwakeValue = value; }
        }

        public bool ignoreListenerVolume
        {
            get { return ignoreListenerVolumeValue; }
            set { ignoreListenerVolumeValue = value; }
        }

        public bool mute
        {
            get { return muteValue; }
            set { muteValue = value; }
        }

        public bool isPlaying
        {
            get
            {
                if (!isActiveAndEnabled) return false;
                float now = Time.unscaledTime;
                if (now < oneShotEnd) return true;
                if (!playingFlag || paused || clipValue == null) return false;
                return loopValue || now - playStart < Duration(clipValue);
            }
        }

        public void Play()
        {
            if (clipValue == null) return;
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playingFlag = true;
            paused = false;
            playStart = Time.unscaledTime;
            Record(clipValue, 1f, false);
        }

        public void Stop()
        {
            playingFlag = false;
            paused = false;
            oneShotEnd = float.NegativeInfinity;
        }

        public void Pause() { paused = true; }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            oneShotEnd = Math.Max(oneShotEnd, Time.unscaledTime + Duration(clip));
            Record(clip, volumeScale, true);
        }

        private float Duration(AudioClip c) { return c.length / Math.Max(0.01f, Math.Abs(pitchValue)); }

        private void Record(AudioClip c, float volumeScale, bool oneShot)
        {
            float v = muteValue ? 0f : volumeValue * volumeScale * (ignoreListenerVolumeValue ? 1f : AudioListener.volume);
            played.Add(new PlayedSound(c.name, v, oneShot, loopValue && !oneShot, name, Time.unscaledTime));
        }

        internal override void EngineEnable()
        {
            if (playOnAwakeValue && clipValue != null) Play();
        }

        internal override void EngineDisable() { Stop(); }
    }

    public sealed class AudioClip : Object
    {
        private float lengthValue;

        private AudioClip() { }

        /// <summary>The clip's length in seconds.</summary>
        public float length { get { return lengthValue; } }

        /// <summary>For the host: a clip with a name and a length in seconds (there is no sound data).</summary>
        public static AudioClip Create(string name, float lengthSeconds)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.lengthValue = lengthSeconds;
            return c;
        }
    }

    public enum AudioType
    {
        UNKNOWN = 0,
        ACC = 1,
        AIFF = 2,
        IT = 10,
        MOD = 12,
        MPEG = 13,
        OGGVORBIS = 14,
        S3M = 17,
        WAV = 20,
        XM = 21,
        XMA = 22,
        VAG = 23,
        AUDIOQUEUE = 24
    }
}

namespace UnityEngine.StandIn
{
    /// <summary>One sound that an AudioSource played: the clip's name, the volume heard, and how it played.</summary>
    public sealed class PlayedSound
    {
        public readonly string clipName;
        public readonly float volume;
        public readonly bool oneShot;
        public readonly bool loop;
        public readonly string sourceName;
        public readonly float time;

        public PlayedSound(string clipName, float volume, bool oneShot, bool loop, string sourceName, float time)
        {
            this.clipName = clipName;
            this.volume = volume;
            this.oneShot = oneShot;
            this.loop = loop;
            this.sourceName = sourceName;
            this.time = time;
        }

        public override string ToString()
        {
            return clipName + " @" + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + (oneShot ? " (one shot)" : string.Empty);
        }
    }
}
