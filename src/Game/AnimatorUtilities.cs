using UnityEngine;

public static class AnimatorUtilities
{
	public static void SetUpdateMode(Animator anim, AnimatorUpdateMode mode)
	{
		anim.updateMode = mode;
	}

	public static AnimationClip GetAnimationClipFromAnimatorByName(Animator animator, string name)
	{
		if (animator == null)
			return null;
		
		var clips = animator.runtimeAnimatorController.animationClips;
		for (int i = 0; i < clips.Length; i++)
		{
			if (clips[i].name == name)
				return animator.runtimeAnimatorController.animationClips[i];
		}
		return null;
	}

	public static float GetClipTime(Animator animator, string name)
	{
		var clip = GetAnimationClipFromAnimatorByName(animator, name);
		if (null != clip)
			return clip.length;
		
		return 0;
	}

	public static float GetCurrentClipTime(Animator anim)
	{
		return anim.GetCurrentAnimatorStateInfo(0).length;
	}

	public static float GetAnimationClipDuration(Animator anim, string animNameKeyword)
	{
		if (anim == null)
			return 0;

		float duration = 0f;
		AnimationClip[] clips = anim.runtimeAnimatorController.animationClips;
		for(int i = 0; i < clips.Length; i ++)
		{
			string clipName = clips[i].name;
			if (clipName.Contains(animNameKeyword) && clips[i].length > duration)
			{
				duration = clips[i].length;
			}
		}
		return duration;
	}

	public static bool HasParameter(Animator animator, string param)
	{
		foreach (var p in animator.parameters)
		{
			if (p.name == param)
				return true;
		}
		return false;
	}
}
