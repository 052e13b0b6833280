using GlobalData;
using PlayerData;
using UnityEngine;

namespace Host.Scenes
{
    /// <summary>
    /// FirstScreen, the scene the game starts in: the data handlers, each with its DataLoadingTracker, under the
    /// GlobalDataLoadingHandler that keeps them across scenes and goes on once all are loaded.
    /// </summary>
    public static class FirstScreen
    {
        /// <summary>
        /// Builds the starting scene under one root object, "GlobalData". Data handlers come first,
        /// most of them on their own child alongside a DataLoadingTracker. GlobalDataLoadingHandler
        /// is added to the root only after those children exist. The services the game keeps across
        /// scenes are then added as further children of that same root, each configured as the
        /// scene sets it.
        /// </summary>
        public static void Build()
        {
            Transform root = Inspector.Child(null, "GlobalData").transform;
            Tracked<ShopDataHandler>(root, "ShopData");
            Tracked<GunDataHandler>(root, "GunData");
            Tracked<LootBoxDataHandler>(root, "LootBoxData");
            Tracked<EventDataHandler>(root, "EventData");
            Tracked<EnemyDataHandler>(root, "EnemyData");
            // Unlike the other handlers, LevelData and GoldRewardData get no DataLoadingTracker.
            Inspector.Child<LevelDataHandler>(root, "LevelData");
            Inspector.Set(Inspector.Child<GoldRewardHandler>(root, "GoldRewardData"), "config", GoldRewards());
            Tracked<PlayerDataHandler>(root, "PlayerData");
            root.gameObject.AddComponent<GlobalDataLoadingHandler>();

            // what the game keeps across scenes, under the same root that GlobalDataLoadingHandler keeps
            Inspector.Child<DuumEventManager>(root, "DuumEventManager");
            Inspector.Child<QuanLyScene>(root, "QuanLyScene");
            Inspector.Child<DataSaveThem>(root, "DataSaveThem");
            Inspector.Child<MoreGame>(root, "MoreGame");
            Inspector.Child<AdsCtr>(root, "AdsCtr");
            Inspector.Child<InAppPurchaseMain>(root, "InAppPurchaseMain");
            Inspector.Set(Inspector.Child<SpecialOffer.SpecialOfferController>(root, "SpecialOfferController"), "config", RewardsBuilder.SpecialOffers());
            Inspector.Child<LuckyDrawTimeHandler>(root, "LuckyDrawTimeHandler");
            // TutorialController's tutorial list comes from TutorialBuilder, and
            // SpecialOfferController's config from RewardsBuilder.
            Inspector.Child<TutorialController>(root, "TutorialController").registerTutorials = TutorialBuilder.Tutorials();
            // The menu music is a 120-unit clip named music_menu, passed as the player's
            // audioClip.
            Inspector.Set(Inspector.Child<AmbientMusicPlayer>(root, "AmbientMusicPlayer"), "audioClip", UnityEngine.AudioClip.Create("music_menu", 120f));
            // SignalManager is added to GameContext's object before GameContext itself.
            GameObject context = Inspector.Child(root, "GameContext");
            context.AddComponent<SignalManager>();
            context.AddComponent<GameContext>();
        }

        private static void Tracked<T>(Transform root, string name) where T : Component
        {
            GameObject go = Inspector.Child(root, name);
            // On each tracked child the tracker is added before the handler itself.
            go.AddComponent<DataLoadingTracker>();
            go.AddComponent<T>();
        }

        /// <summary>The bonus gold of a won level, as the scene sets it on GoldRewardHandler.</summary>
        private static GoldRewardConfig GoldRewards()
        {
            // The time thresholds rise 60, 120, 180 as the bonus falls 30, 15, 5 percent. HP left
            // and each kill add 1 percent apiece.
            return new GoldRewardConfig
            {
                bonusGoldPercentByHpRemain = 1,
                bonusGoldPercentPerKill = 1,
                bonusGoldByTime = new[]
                {
                    new GoldRewardConfig.BonusGoldByTime { timeThreshold = 60, bonusGoldPercent = 30 },
                    new GoldRewardConfig.BonusGoldByTime { timeThreshold = 120, bonusGoldPercent = 15 },
                    new GoldRewardConfig.BonusGoldByTime { timeThreshold = 180, bonusGoldPercent = 5 }
                }
            };
        }
    }
}
