// Stand-in for UnityEngine.AudioListener: the global volume is kept; nothing is played.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
