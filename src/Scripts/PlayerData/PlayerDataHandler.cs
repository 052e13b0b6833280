using System;
using System.IO;
using UnityEngine;
using ApplicationCore.Singletons;
using GlobalData;

namespace PlayerData
{
public class PlayerDataHandler : SingletonMonoBehaviour<PlayerDataHandler>
{
	[SerializeField]
	private PlayerData playerData;

	private const string SAVE_FILE_NAME = "Save.duum";
	private string GetSaveFileName()
	{
		return Application.persistentDataPath + "/" + SAVE_FILE_NAME;
	}

	//game version & reset data
	private const int curentResetData = 134;

	public PlayerData Data { get { return playerData; } }

    private System.Action OnAllow, OnDeny;
	private bool isDataLoaded;
	public void SaveData()
	{
		if (!isDataLoaded)
		{
			return;
		}
		GlobalData.Serializer.Serialize(playerData, GetSaveFileName());

		Debug.Log("PlayerDataHandler: Current data is saved into file " + GetSaveFileName());
	}

	public void LoadData()
	{
		// if the file still doesn't exist.
		if (PlayerPrefs.GetInt("FirstDuumRunTime", 9) == 9 || !File.Exists(GetSaveFileName()))
		{
			PlayerPrefs.SetInt("FirstDuumRunTime", 10);
			Debug.Log("PlayerDataHandler: There is no existing player data, creating one.");

			playerData = new PlayerData();
		}
		else
		{
			playerData = (PlayerData)GlobalData.Serializer.Deserialize(GetSaveFileName(), typeof(PlayerData));

			CheckAddNewData();

            ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress.CheckLockMapChoMayBanCu(210,1);

			Debug.Log("PlayerDataHandler: Current data is loaded from file " + GetSaveFileName() + " into memory");
		}
	}
	private void CheckAddNewData()
	{
		if (playerData.PlayerProgress.chapters.Length < Progress.NUM_CHAP) {
			ChapterState[] chapterStates = new ChapterState[Progress.NUM_CHAP];
			for (int i = 0; i < playerData.PlayerProgress.chapters.Length; i++) {
				chapterStates [i] = playerData.PlayerProgress.chapters[i];
			}
			int missingChapters = Progress.NUM_CHAP - playerData.PlayerProgress.chapters.Length;
			for (int j = 0; j < missingChapters; j++) {
				chapterStates[playerData.PlayerProgress.chapters.Length+j] = new ChapterState(Progress.NUM_LEVELS_IN_CHAP);

				for (int k = 0; k < Progress.NUM_LEVELS_IN_CHAP; k++) {
					int LevelID = LevelState.GetLevelID(playerData.PlayerProgress.chapters.Length + j+1, k);
					chapterStates [playerData.PlayerProgress.chapters.Length + j].SetLevel (k, new LevelState (LevelID, LevelState.LOCKED));
				}
			}
			playerData.PlayerProgress.chapters = chapterStates;
		}
	}

    public void ResetPlayerData()
    {
        this.playerData = new PlayerData();
    }

	void Awake ()
	{
#if UNITY_IOS
        setupLoadData();
#endif

    #if UNITY_ANDROID
			if(UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
			{
				setupLoadData();
			}
			else
			{
			Language result = Language.English;
			if (Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				result = Language.Vietnamese;
			}
			else if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
			{
				result = Language.TQ_GianThe;
			}
			else if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				result = Language.TQ_PhonThe;
			}
			else if (Application.systemLanguage == SystemLanguage.Thai)
			{
				result = Language.Thai;
			}
			else if (Application.systemLanguage == SystemLanguage.Indonesian)
			{
				result = Language.Indo;
			}
			else if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				result = Language.Japanese;
			}
			else if (Application.systemLanguage == SystemLanguage.Korean)
			{
				result = Language.Korea;
			}
			else
			{
				result = Language.English;
			}

			LanguageControl.defaultLanguage = result;


			LanguageManager.LoadLanguageFile(result);

			//tạo thông báo xin quyền android
			GameObject popupObject = Instantiate(Resources.Load("UiGame/thongbaoxinquyen") as GameObject);

				popupObject.transform.position = new Vector3(240, 140, -10);
				PopupXinQuyen popup = popupObject.GetComponent<PopupXinQuyen>();


				popup.actionAllow += clickAllowQuyen;
				popup.actionDeny += clickDenyQuyen;
			}
	#endif



	}

	void OnDestroy()
	{

		SaveData();
	}

	void OnApplicationQuit()
	{
		SaveData();
	}

	void setupLoadData()
	{



		LoadData();
		isDataLoaded = true;
		AudioListener.volume = this.playerData.Config.SfxVolume;
		this.GetComponent<GlobalData.DataLoadingTracker>().SetDataLoadedSuccessfully();
	}

	void clickAllowQuyen()
	{
		OnAllow += setupLoadData;
		OnDeny+= clickDenyQuyen;

		UniAndroidPermission.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE, OnAllow, OnDeny);
	}
	void clickDenyQuyen()
	{
		Application.Quit();
	}
}
}
