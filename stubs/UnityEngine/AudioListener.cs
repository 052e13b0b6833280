// Stand-in for UnityEngine.AudioListener: the global volume is kept (1 again when the engine starts afresh); nothing is played.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        static AudioListener()
        {
            Engine.ResetHooks.Add(() => volume = 1f);
        }

        public static float volume { get; set; } = 1f;
    }
}
