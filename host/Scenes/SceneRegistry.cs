/*
 * Maps the names the game loads scenes and assets by to the builder delegates that make them.
 * Scenes and prefab paths are registered in the same way, and the four terrain names all share
 * GameplayBuilder.BuildTerrain. Inventory gun models, gameplay and fight prefabs, and the reward
 * assets (the recharge row and the daily missions) register themselves through their own builders'
 * calls at the end.
 */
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
            Engine.RegisterScene("Shop", ShopBuilder.Build);
            Engine.RegisterAsset("UiGame/Shop/ShopRow", ShopBuilder.ShopRow);
            Engine.RegisterAsset("UiGame/Popups/ConfirmPopup", Popups.ConfirmPopup);
            Engine.RegisterAsset("UiGame/Popups/ErrorPopup", Popups.ErrorPopup);
            Engine.RegisterAsset("UiGame/Popups/OpenBoxPopup", Popups.OpenBoxPopup);
            Engine.RegisterScene("InventoryScreen", InventoryScreenBuilder.Build);
            Engine.RegisterAsset("UiGame/Inventory/GunInventoryRow", InventoryScreenBuilder.GunInventoryRow);
            Engine.RegisterAsset("UiGame/Inventory/ItemInventoryRow", InventoryScreenBuilder.ItemInventoryRow);
            InventoryScreenBuilder.RegisterGunModels();
            Engine.RegisterScene("GameplayLogic", GameplayBuilder.Build);
            // Each terrain name is registered separately, but all of them are built by the same
            // method.
            foreach (string terrain in new[] { "Level0", "C1Terrain0", "C2Terrain0", "C3Terrain0" })
            {
                Engine.RegisterScene(terrain, GameplayBuilder.BuildTerrain);
            }
            GameplayPrefabs.Register();
            FightPrefabs.Register();
            // Registers the recharge reward row and the five daily mission assets.
            RewardsBuilder.RegisterAssets();
        }
    }
}
