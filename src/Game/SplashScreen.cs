/*
 * Splash screen that calls AdsCtr.loadAd(0) on Start and offers an Android toast helper. Its
 * tap-to-play leads to the menu once the tutorial level is finished, and otherwise to the story
 * followed by the tutorial level. Both scene changes go through LoadingScene, which is handed the
 * next scene through its static fields.
 */
using ApplicationCore.Singletons;
using GlobalData;
using PlayerData;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
	[SerializeField] private Story.StoryPopup     storyPopup;

    private float backBtnTimeCount = 0f;
    void Start()
    {
        AdsCtr.loadAd(0);
    }

    void Update()
    {
        
    }

    public static void ShowToast(string message)
    {
        // The toast is built inside runOnUiThread because Android toasts must be made on the UI
        // thread; duration 0 is Toast.LENGTH_SHORT.
        AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
            AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", message);
            AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
            toast.CallStatic<AndroidJavaObject>("makeText",
            currentActivity.Call<AndroidJavaObject>("getApplicationContext"),
                            javaString,
                            0).Call("show");
        }));
    }

	private void clickTapToPlay()
	{
        if (SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress.FinishedTutorialLevel == true)
        {
            GoToMenuScreen();
        }
        else
        {
            // The story plays first and calls GoToTutorialLevel when it ends.
            storyPopup.Play(GoToTutorialLevel);
        }
    }

	private void GoToMenuScreen()
	{
		LoadingScene.nameNextScene = "MenuScreen";
		SceneManager.LoadScene("LoadingScene");
	}

	private void GoToTutorialLevel()
	{
		// Stores the tutorial level's data as the current level before its scene name is read from
		// it.
		SingletonMonoBehaviour<LevelDataHandler>.Instance.CurrentLevel = LevelDataHandler.LoadLevelDataFromFirebase(0, 1);
		LoadingScene.nameNextScene = SingletonMonoBehaviour<LevelDataHandler>.Instance.CurrentLevel.UsedUnityScene;
		LoadingScene.isGameplayScene = true;
		SceneManager.LoadScene("LoadingScene");
	}
}
