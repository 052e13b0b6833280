/*
 * A language picker: the flag button opens a panel of flags, a flag click only records the pending
 * choice, and OK saves it to the player's config, shows its flag and reapplies every listed text.
 * At start the saved language is applied and three children of BtnLanguage, found by path, are
 * hidden; the back key closes the panel without saving.
 */
using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;

public class LanguageButtonController : MonoBehaviour
{
	int currentLanguage;
	[SerializeField] tk2dSprite flagSprite;
	[SerializeField] tk2dTextMesh[] tkTexts;
	[SerializeField] GameObject flagCollectionPanel;
	LanguageControl languageControl;

	private void Start()
	{
		languageControl = FindObjectOfType<LanguageControl>();
		languageControl.ChangeLanguage(SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage);
		flagSprite.SetSprite(SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage.ToString());

        foreach (var item in tkTexts)
		{
            item.ChangeLanguage();
		}

		GameObject.Find("BtnLanguage/ButtonGraphic").SetActive(false);
		GameObject.Find("BtnLanguage/AnimatedSprite").SetActive(false);
		GameObject.Find("BtnLanguage/IconText").SetActive(false);
	}

	public void OnClickOk()
	{
		flagCollectionPanel.SetActive(false);
		QuanLyScene.Instance.removeInfoAction(this.gameObject);
		// The choice is held as an int and cast back to Language here, so it must be a valid
		// Language value.
		SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage = (Language)currentLanguage;
		flagSprite.SetSprite(((Language)currentLanguage).ToString());
		languageControl.ChangeLanguage((Language)currentLanguage);

		foreach (var item in tkTexts)
		{
            item.ChangeLanguage();
        }
	}

	public void OnChangeFlag(Language language)
	{
		currentLanguage = (int)language;
	}

	public void OnClickFlag()
	{
		flagCollectionPanel.SetActive(true);
		// Seeds the pending choice with the saved language, so OK without a flag click keeps it.
		currentLanguage = (int)SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.CurrentLanguage;

        // QuanLyScene calls this method by name through SendMessage, so renaming ClickBackAndroid
        // breaks the back key.
        QuanLyScene.Instance.addInfoAction(this.gameObject, "ClickBackAndroid");
    }

    private void ClickBackAndroid()
    {
        flagCollectionPanel.SetActive(false);

        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }
}
