// Stand-in for EZ Camera Shake's shake instance (EZCameraShake.CameraShakeInstance): what one shake was asked to be.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShakeInstance
    {
        public float Magnitude;
        public float Roughness;
        public Vector3 PositionInfluence;
        public Vector3 RotationInfluence;

        public CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            Magnitude = magnitude;
            Roughness = roughness;
            FadeInDuration = fadeInTime;
            FadeOutDuration = fadeOutTime;
        }

        public float FadeInDuration { get; private set; }
        public float FadeOutDuration { get; private set; }
    }
}
