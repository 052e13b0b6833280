/*
 * Shows the level-specific tutorial popup and closes it on Continue. ShowTutorial hides the popup
 * unless the level is the tutorial or its group's newest state is NORMAL_DIFFICULTY_UNLOCKED.
 * Otherwise it registers with QuanLyScene, swaps the gameplay UI for the popup, types the matching
 * tutorial's localized speech and freezes time. Continue undoes each of these steps.
 */
using System;
using ApplicationCore.Singletons;
using GlobalData;
using PlayerData;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPopupController : MonoBehaviour
{
	[SerializeField] private LevelSpecificTutorial[]                  levelSpecificTutorials;
	[SerializeField] private SpeechText                                               speechText;
	[SerializeField] private UiGameplayController                        mainUI;

	private string speech;

	private void Awake()
	{
		speechText.gameObject.SetActive(false);
	}

	public void ShowTutorial()
	{
        var levelID = SingletonMonoBehaviour<LevelDataHandler>.Instance.CurrentLevel.ID;
        // Levels are grouped by ID / 100, e.g. level 205 reads the newest state of group 2.
        var state = SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress
            .GetNewestLevel(levelID / 100).State;
        if(levelID != LevelState.TUTORIAL_ID && state != LevelState.NORMAL_DIFFICULTY_UNLOCKED)
        {
            gameObject.SetActive(false);
            return;
        }

        QuanLyScene.Instance.addInfoAction(this.gameObject, "Continue");

        QuanLyScene.Instance.isTutActive = true;
        
        gameObject.SetActive(true);
		mainUI.gameObject.SetActive(false);

		var id = levelID.ToString();

		// Only the tutorial whose GameObject name equals the level ID is shown and read; with no
		// match, speech keeps its previous value.
		for (var i = 0; i < levelSpecificTutorials.Length; i++)
		{
			if (levelSpecificTutorials[i].gameObject.name == id)
			{
				levelSpecificTutorials[i].gameObject.SetActive(true);
				speech = LanguageManager.GetText(levelSpecificTutorials[i].Key);
				speechText.gameObject.SetActive(true);
				speechText.ShowSpeech(speech);
			}
			else
			{
				levelSpecificTutorials[i].gameObject.SetActive(false);
			}
		}

		// SpeechText waits in real time, so the speech keeps typing while time is frozen.
		Time.timeScale = 0;

        // Label texts are replaced by fixed strings only when these exact hierarchy paths exist.
        GameObject BtnContinue = GameObject.Find("UIGroup/Canvas/TutorialPopup/Background/Continue/Text");
        GameObject TextJoystick = GameObject.Find("UIGroup/Canvas/TutorialPopup/Background/Tutorials/0/HandText");
        GameObject TextFire = GameObject.Find("UIGroup/Canvas/TutorialPopup/Background/Tutorials/0/FireText");

        if (BtnContinue != null)
        {
            BtnContinue.GetComponent<Text>().text = "继续";
        }
        if (TextJoystick != null)
        {
            TextJoystick.GetComponent<Text>().text = "拖动以瞄准";
        }
        if (TextFire != null)
        {
            TextFire.GetComponent<Text>().text = "射击";
        }
    }

	public void Continue()
	{
        QuanLyScene.Instance.removeInfoAction(this.gameObject);

        QuanLyScene.Instance.isTutActive = false;

        Time.timeScale = 1;
		// Shows the whole speech at once in case typing had not finished.
		speechText.ShowFullSpeechAtOnce(speech);
		gameObject.SetActive(false);
		mainUI.gameObject.SetActive(true);
	}
}

[Serializable]
internal class LevelSpecificTutorial
{
	[SerializeField] private GameObject    uiObject;
	/// <summary>
	/// A language key; SpeechText turns a backslash followed by n into a line break while typing.
	/// </summary>
	[SerializeField, Tooltip("Use '\\n' character to represent an Enter.")]
	private string key;

	public GameObject gameObject
	{
		get { return uiObject; }
	}

	public string Key
	{
		get { return key; }
	}
}
