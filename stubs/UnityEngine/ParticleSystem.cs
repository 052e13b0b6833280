// Stand-in for UnityEngine.ParticleSystem: nothing is emitted; it keeps its duration.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private float durationValue = 5f;

        public float duration
        {
            get { return durationValue; }
        }

        public float startSize
        {
            set { }
        }

        public void Play() { }

        /// <summary>Moves the system to time t: with no particles, nothing changes.</summary>
        public void Simulate(float t, bool withChildren, bool restart) { }
    }
}
