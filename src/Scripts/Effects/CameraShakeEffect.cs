/*
 * Applies one set of serialized shake settings to the CameraShaker on the main camera. The shaker
 * is fetched in Start and again on each enable. SetCamShakeInfluences copies the position and
 * rotation influences into the shaker's defaults, and ShakeCamera starts a single shake with the
 * stored magnitude, roughness and fade times.
 */
using UnityEngine;
using EZCameraShake;

namespace Effects
{
    public class CameraShakeEffect : MonoBehaviour
    {
        [HideInInspector] public CameraShaker camShaker;

        [SerializeField] private Vector3 posInfluence;
        [SerializeField] private Vector3 rotInfluence;
        [SerializeField] private float magnitude;
        [SerializeField] private float roughNess;
        [SerializeField] private float fadeInTime;
        [SerializeField] private float fadeOutTime;

        void Start()
        {
            camShaker = Camera.main.gameObject.GetComponent<CameraShaker>();
        }

        void OnEnable()
        {
            camShaker = Camera.main.gameObject.GetComponent<CameraShaker>();
        }

        public void SetCamShakeInfluences()
        {
            // Continues only when a shaker was already found, fetching it again before setting the
            // defaults; with no shaker, nothing changes.
            if (camShaker)
            {
                camShaker = Camera.main.gameObject.GetComponent<CameraShaker>();
            }
            else
            {
                return;
            }
            camShaker.DefaultPosInfluence = this.posInfluence;
            camShaker.DefaultRotInfluence = this.rotInfluence;
        }

        public void ShakeCamera()
        {
            // With no shaker found, the shake request is dropped without an error.
            if (camShaker != null)
            {
                camShaker.ShakeOnce(this.magnitude, this.roughNess, this.fadeInTime, this.fadeOutTime);
            }
            
        }
    }
}
