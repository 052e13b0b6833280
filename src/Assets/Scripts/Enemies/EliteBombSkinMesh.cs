/*
 * Holds a reference to a skinned mesh renderer and exposes EnableBomb and DisableBomb, whose
 * bodies are empty.
 */
using UnityEngine;

namespace Enemies
{
    public class EliteBombSkinMesh : MonoBehaviour
    {
        [SerializeField]
        private SkinnedMeshRenderer bombSkinMesh;

        public void EnableBomb()
        {

        }

        public void DisableBomb()
        {

        }
    }
}
