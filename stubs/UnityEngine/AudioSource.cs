// Stand-in for UnityEngine.AudioSource, AudioClip and AudioType: nothing is heard, but every sound that starts
// is recorded (AudioSource.PlayedSounds: the clip's name and the volume it played at, the listener's volume
// included unless the source ignores it) so that the host and the tests can read what was played.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private static readonly List<PlayedSound> played = new List<PlayedSound>();

        private AudioClip clipValue;
        private float volumeValue = 1f;
        private bool loopValue;
        private bool playOnAwakeValue = true;
        private bool ignoreListenerVolumeValue;

        static AudioSource()
        {
            Engine.ResetHooks.Add(played.Clear);
        }

        /// <summary>For the host and tests: every sound played since the engine started, in order.</summary>
        public static List<PlayedSound> PlayedSounds { get { return played; } }

        public AudioClip clip
        {
            set { clipValue = value; }
        }

        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            set { loopValue = value; }
        }

        public bool playOnAwake
        {
            set { playOnAwakeValue = value; }
        }

        public bool ignoreListenerVolume
        {
            set { ignoreListenerVolumeValue = value; }
        }

        public void Play()
        {
            if (clipValue == null) return;
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            Record(clipValue, 1f, false);
        }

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
            Record(clip, volumeScale, true);
        }

        private void Record(AudioClip c, float volumeScale, bool oneShot)
        {
            float v = volumeValue * volumeScale * (ignoreListenerVolumeValue ? 1f : AudioListener.volume);
            played.Add(new PlayedSound(c.name, v, oneShot, loopValue && !oneShot));
        }

        internal override void EngineEnable()
        {
            if (playOnAwakeValue && clipValue != null) Play();
        }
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

        public PlayedSound(string clipName, float volume, bool oneShot, bool loop)
        {
            this.clipName = clipName;
            this.volume = volume;
            this.oneShot = oneShot;
            this.loop = loop;
        }

        public override string ToString()
        {
            return clipName + " @" + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + (oneShot ? " (one shot)" : string.Empty);
        }
    }
}
