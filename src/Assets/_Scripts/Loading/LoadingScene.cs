/*
 * Loading screen that loads the next scene asynchronously and, for gameplay, an extra scene
 * additively alongside it. The target and back-navigation flags are static, so they carry over
 * between loads. setBackScreen records the current target; the next load arms isActiveBack, and
 * the load after that is redirected to the recorded scene and the flags are cleared.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;


public class LoadingScene : MonoBehaviour {
	const string GAMEPLAY_SCENE = "GameplayLogic";

	public static string nameNextScene {
		get {
			return _nameNextScene;
		}

		set {
			_nameNextScene = value;
			// Setting a new target turns the gameplay load off, so isGameplayScene must be set
			// after nameNextScene.
			isGameplayScene = false;
		}
	}


	static string _nameNextScene = string.Empty;
	public static string nameBackScene = string.Empty;
	public static bool isBack;
	public static bool isActiveBack;
	public static bool isGameplayScene;
	public tk2dTextMesh textInfo;
	public static bool isMode;

	//------------------------------------------------------------------------------------


	void Start () {
		// Must run before setupLoading, which may arm the redirect for the following load.
		backScreen();
		StartCoroutine("setupLoading");
	}


	IEnumerator setupLoading () {
		activeBack();

		AsyncOperation mainSceneLoading = SceneManager.LoadSceneAsync(nameNextScene);
		// The gameplay logic scene is loaded additively only when isGameplayScene is set.
		AsyncOperation gameplaySceneLoading = isGameplayScene? SceneManager.LoadSceneAsync(GAMEPLAY_SCENE, LoadSceneMode.Additive): null;

		// Waits until both operations are done, or only the main one when there is no additive
		// load.
		while( !LoadSceneProcessFinished(mainSceneLoading, gameplaySceneLoading) )
			yield return null;

		mainSceneLoading.allowSceneActivation = true;
		isMode = false;
	}


	bool LoadSceneProcessFinished (AsyncOperation mainProcess, AsyncOperation additiveProcess) {
		if( additiveProcess != null )
			return mainProcess.isDone && additiveProcess.isDone;

		return mainProcess.isDone;
	}


	public static void setBackScreen () {
		isBack = true;
		// Stores the scene that is currently the load target.
		nameBackScene = nameNextScene;
	}

	//------------------------------------------------------------------------------------


	void activeBack () {
		if (isBack) {
			isActiveBack = true;
		}
	}


	void backScreen () {
		if (isActiveBack) {
			// Uses the setter, which also clears isGameplayScene.
			nameNextScene = nameBackScene;
			isBack = false;
			isActiveBack = false;
		}
	}
}
