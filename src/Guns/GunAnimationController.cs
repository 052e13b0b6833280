/*
 * Drives a gun's Animator through triggers. On enable it subscribes Shoot to the GunController's
 * onFire, and GunList uses SwitchIn, SwitchOut and GetAnimLength to time weapon switches.
 */
using UnityEngine;

namespace Guns
{
	public class GunAnimationController : MonoBehaviour
	{
		private const string SWITCH_IN = "switchIn";

		private const string SWITCH_OUT = "switchOut";

		private const string SHOOT = "shoot";

		private const string IDLE = "idle";

		private Animator anim;

		private void OnEnable()
		{
			anim = GetComponentInChildren<Animator>();
			GetComponent<GunController>().onFire.AddListener(Shoot);
		}

		public void SwitchIn()
		{
			anim.Rebind();
		}

		public void SwitchOut()
		{
			anim.SetTrigger(SWITCH_OUT);
		}

		public void Idle()
		{
			// Clears a pending shoot trigger so a queued shot does not play after the fire button
			// is released.
			anim.ResetTrigger(SHOOT);
			anim.SetTrigger(IDLE);
		}

		public void Shoot()
		{
			anim.SetTrigger(SHOOT);
		}

		public float GetAnimLength(string name)
		{
			AnimationClip[] animationClips = anim.runtimeAnimatorController.animationClips;
			foreach (AnimationClip animationClip in animationClips)
			{
				if (animationClip.name == name)
				{
					return animationClip.length;
				}
			}
			return -1f;
		}
	}
}
