/*
 * Resume button of the pause popup: it restores time, closes the popup, shows the gameplay UI and
 * saves player data.
 */
using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;

public class ContinueButtonController : MonoBehaviour
{
	UiGameplayController	gameplayUI;

	void	Awake()
	{
		// Looked up once in Awake, so a UiGameplayController must exist in the scene at that
		// point.
		gameplayUI = FindObjectOfType<UiGameplayController> ();
	}

	public void OnClick ()
	{
		Time.timeScale = 1;
		gameplayUI.pausePopup.Close ();
		gameplayUI.gameObject.SetActive (true);

		SavePlayerConfiguration ();
	}

	void 	SavePlayerConfiguration()
	{
        PlayerDataHandler.Instance.SaveData ();
	}
}
