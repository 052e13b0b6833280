/*
 * Shows the mesh variant that matches a gun's tier and can spin the model slowly about its y axis.
 */
using UnityEngine;

namespace Guns
{
    public class GunModelController : MonoBehaviour
    {
        public Renderer[] arrRenderer;
        public GameObject[] arrObjMesh;
        public Texture[] arrTexture;
        public Transform[] gunBarrelEnds;
        private bool isAutoRotation;

        // Update is called once per frame
        void Update()
        {
            if (isAutoRotation)
            {
                // Turns 0.5 degrees per frame, so the spin speed depends on frame rate.
                transform.Rotate(0, 0.5f, 0);
            }
        }

        public void Show(GunCollectedData targetData, bool isAutoRotation = false)
        {
            this.isAutoRotation = isAutoRotation;
            // With no meshes, only the rotation flag is applied.
            if (arrObjMesh.Length == 0)
                return;
            for (int i = 0; i < arrObjMesh.Length; i++)
            {
                // Tier is 1-based: tier 1 shows arrObjMesh[0] and hides the rest, and a tier
                // outside the array hides them all.
                arrObjMesh[i].SetActive(i == ((int)targetData.Tier - 1));
            }
        }
        public void SetAutoRotation(bool value)
        {
            isAutoRotation = value;
        }
    }
}
