// Stand-in for UnityEngine.AudioSource, AudioClip and AudioType: nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private AudioClip clipValue;
        private float volumeValue = 1f;
        private bool playOnAwakeValue = true;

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
            set { }
        }

        public bool playOnAwake
        {
            set { playOnAwakeValue = value; }
        }

        public bool ignoreListenerVolume
        {
            set { }
        }

        public void Play()
        {
            if (clipValue == null) return;
            if (!isActiveAndEnabled) Debug.LogWarning("Can not play a disabled audio source");
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogError("PlayOneShot was called with a null AudioClip.");
                return;
            }
            if (!isActiveAndEnabled) Debug.LogWarning("Can not play a disabled audio source");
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
