/*
 * Keeps the registered tutorials' completion state in JSON and registers the unfinished ones at
 * start. On the first run it marks all as not completed and saves before anything is loaded, so
 * old saved files are overwritten. A frame later it loads each file, waits 0.1 s, clears the
 * active list and registers each tutorial still not completed. It saves again on quit and on
 * pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
	public List<Tutorial> registerTutorials;
	public List<Tutorial> activeTutorials = new List<Tutorial>();

	private ShowOpenBoxParameters openBoxParam;

	IEnumerator Start()
	{
		if(PlayerPrefs.GetInt("FirstTimeRunTutorial",0) == 0)
		{
			for (int i = 0; i < registerTutorials.Count; i++)
			{
				registerTutorials[i].isCompleted = false;
			}
			SaveToJson();
			PlayerPrefs.SetInt("FirstTimeRunTutorial", 1);
		}

		yield return null;
		StartCoroutine(RegisterAllTutorials());
	}

	private void OnApplicationQuit()
	{
		SaveToJson();
	}

	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus == true)
		{
			SaveToJson();
		}
	}

	public IEnumerator RegisterAllTutorials()
	{
		LoadFromJson();
		yield return new WaitForSeconds(0.1f);
		activeTutorials.Clear();

		foreach (var tut in registerTutorials)
		{
			if (tut.isCompleted == false)
				tut.Register();
		}
	}

	public void SaveToJson()
	{
		var folderPath = Application.persistentDataPath + Tutorial.SAVE_FOLDER;

		// Makes sure the save folder exists before each tutorial writes its own file.
		if (System.IO.File.Exists(Application.persistentDataPath + Tutorial.SAVE_FOLDER) == false)
			System.IO.Directory.CreateDirectory(folderPath);

		for (int i = 0; i < registerTutorials.Count; ++i)
		{
			registerTutorials[i].SaveToJson();
		}
	}

	void LoadFromJson()
	{
		for (int i = 0; i < registerTutorials.Count; ++i)
		{
			registerTutorials[i].LoadFromJson();
		}
	}
}
