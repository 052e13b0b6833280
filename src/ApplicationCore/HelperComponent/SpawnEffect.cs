using UnityEngine;

namespace ApplicationCore.HelperComponent
{
    /// <summary>Spawns an effect (from its pool) where its object stands.</summary>
    public class SpawnEffect : MonoBehaviour
    {
        [SerializeField]
        private GameObject effectPrefab;

        public void Spawn()
        {
            if (effectPrefab != null)
            {
                effectPrefab.Spawn(transform.position, transform.rotation);
            }
        }
    }
}
