using GlobalData;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes through the loading scene, remembering the scene left so that a screen can go back to it and
/// the menu can tell it is coming back from a level.
/// </summary>
public static class SceneTools
{
    private const string LOADING_SCENE = "LoadingScene";
    private const string GAMEPLAY_SCENE = "GameplayLogic";

    private static string previousScene = string.Empty;
    private static bool previousWasGameplay;

    public static void LoadScene(string sceneName)
    {
        if (sceneName != SceneManager.GetActiveScene().name)
        {
            RememberCurrentScene();
        }
        LoadingScene.nameNextScene = sceneName;
        SceneManager.LoadScene(LOADING_SCENE);
    }

    public static void LoadGameplayScene()
    {
        RememberCurrentScene();
        LoadingScene.nameNextScene = LevelDataHandler.Instance.CurrentLevel.UsedUnityScene;
        LoadingScene.isGameplayScene = true;
        SceneManager.LoadScene(LOADING_SCENE);
    }

    public static void LoadPreviouScene()
    {
        if (previousWasGameplay)
        {
            LoadGameplayScene();
        }
        else
        {
            LoadScene(previousScene);
        }
    }

    public static bool IsReturnFromPlayScene()
    {
        return previousWasGameplay;
    }

    private static void RememberCurrentScene()
    {
        previousScene = SceneManager.GetActiveScene().name;
        previousWasGameplay = SceneManager.GetSceneByName(GAMEPLAY_SCENE).IsValid();
    }
}
