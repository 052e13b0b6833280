/*
 * Keeps one LockScene instance and delegates scene loads to ControlScene, tracking the screen to
 * return to. On Awake it instantiates the MenuScene prefab from Resources, unloads unused assets
 * and deactivates itself.
 */
using UnityEngine;


public class LockScene : MonoBehaviour {
    public static string currentScreen = "LoginScreen";
    public static string lastScreen;
    public static GameObject currentScreenObject;
    private static LockScene instance;
    public static LockScene Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        // A later copy deactivates the existing instance's GameObject and destroys itself, yet the
        // lines after this if still run for it.
        if(instance != null)
        {
            instance.gameObject.SetActive(false);
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
        currentScreenObject = Instantiate(Resources.Load("Screen/MenuScene"))as GameObject;
        Resources.UnloadUnusedAssets();
        this.gameObject.SetActive(false);

    }

    public void LoadScene(string nameScene)
    {
        ControlScene.Instance.LoadScene(nameScene);
    }

     public void LoadLevelWithOption(string levelName, int option)
    {
    }   

    public void LoadLevelBack()
    {
        // Reactivates this object, loads lastScreen and then sets lastScreen to "MainMenuScreen",
        // so a further back goes there.
        this.gameObject.SetActive(true);
        ControlScene.Instance.LoadScene(lastScreen);
        lastScreen = "MainMenuScreen";
    }
    public void LoadLevel(string nameScene, string lastScene)
    {
        // Records where a later LoadLevelBack returns to.
        lastScreen = lastScene;
        ControlScene.Instance.LoadScene(nameScene);
    }
}
