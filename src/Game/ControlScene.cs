/// <summary>The old way of changing scenes (LockScene's): it hands on to SceneTools.</summary>
public class ControlScene
{
    private static ControlScene instance;

    public static ControlScene Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ControlScene();
            }
            return instance;
        }
    }

    public void LoadScene(string sceneName)
    {
        SceneTools.LoadScene(sceneName);
    }
}
