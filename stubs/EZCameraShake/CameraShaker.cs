// Stand-in for EZ Camera Shake's shaker (EZCameraShake.CameraShaker): records each shake it is asked for, with
// the default influences at that moment; it moves nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public Vector3 DefaultPosInfluence = new Vector3(0.15f, 0.15f, 0.15f);
        public Vector3 DefaultRotInfluence = new Vector3(1f, 1f, 1f);

        [NonSerialized] private List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();

        /// <summary>Every shake started on this shaker, oldest first.</summary>
        public List<CameraShakeInstance> ShakeInstances
        {
            get { return new List<CameraShakeInstance>(shakes); }
        }

        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            CameraShakeInstance shake = new CameraShakeInstance(magnitude, roughness, fadeInTime, fadeOutTime);
            shake.PositionInfluence = DefaultPosInfluence;
            shake.RotationInfluence = DefaultRotInfluence;
            shakes.Add(shake);
            return shake;
        }
    }
}
