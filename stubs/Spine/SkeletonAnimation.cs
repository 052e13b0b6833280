// Stand-in for spine-unity's SkeletonAnimation (Spine.Unity): a component with its skeleton (the skin) and its
// animation state; updated each frame as the real one is, or by the game's own Update(delta) while time is
// paused. The host prints its skin and animation.
using System;
using UnityEngine;
using UnityEngine.StandIn;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour, IDescribed
    {
        [NonSerialized] public Skeleton skeleton = new Skeleton();
        [NonSerialized] public Spine.AnimationState state = new Spine.AnimationState();

        public Spine.AnimationState AnimationState
        {
            get { return state; }
        }

        private void Update()
        {
            Update(Time.deltaTime);
        }

        public void Update(float deltaTime)
        {
            state.Update(deltaTime);
        }

        /// <summary>"{spine skin box2: animation}", the parts not set left out.</summary>
        public string Describe()
        {
            string animation = state.Describe();
            string text = "{spine";
            if (!string.IsNullOrEmpty(skeleton.skinName))
            {
                text += " skin " + skeleton.skinName;
            }
            if (animation.Length > 0)
            {
                text += ": " + animation;
            }
            return text + "}";
        }
    }
}
