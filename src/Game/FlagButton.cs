/*
 * A language flag that moves the shared highlight onto itself on enable when its language is
 * current. A tap passes its language to the language button.
 */
using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;

public class FlagButton : MonoBehaviour
{
	[SerializeField] private Language language;
	[SerializeField] private tk2dSprite       highlight;
	[SerializeField] private LanguageButtonController languageButton;

	private void OnEnable()
	{
		if (language == SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage)
			highlight.transform.position = transform.position;
	}

	public void OnClickFlag()
	{
		languageButton.OnChangeFlag(language);
		highlight.transform.position = transform.position;
	}
}
