using UnityEngine.StandIn;

namespace Host.Scenes
{
    /// <summary>The scenes and prefabs the host can build, by the names the game loads them with.</summary>
    public static class SceneRegistry
    {
        public static void RegisterAll()
        {
            Engine.RegisterScene("FirstScreen", FirstScreen.Build);
            Engine.RegisterScene("LoadingScene", LoadingSceneBuilder.Build);
            Engine.RegisterScene("SplashScreen", SplashScreenBuilder.Build);
            Engine.RegisterScene("MenuScreen", MenuScreenBuilder.Build);
            Engine.RegisterAsset("UiGame/Popups/ReceiveRewardPopup", Popups.ReceiveRewardPopup);
            Engine.RegisterAsset("UiGame/thongbaoxinquyen", Popups.PermissionPrompt);
        }
    }
}
