/*
 * One objective star: Init formats its localized text with a threshold, and CollectStar fires its
 * collect animation.
 */
using UnityEngine;

public class ObjectiveStarView : MonoBehaviour
{
	[SerializeField]
	Animator	anim;
	[SerializeField]
	tk2dTextMesh	description;
	[SerializeField]
	string			key;

	const string	TRIGGER = "collectStar";

	public void	Init(int threshold)
	{
		// The localized text for key is used as a format string, with the threshold as argument 0.
		description.text = string.Format(LanguageManager.GetText(key), threshold);
	}

	public void	CollectStar()
	{
		anim.SetTrigger(TRIGGER);
	}
}
