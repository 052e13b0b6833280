/*
 * Plays the splash screen, the menu and level select as a player would, through clicks, swipes,
 * sliders and the back key, and checks the scenes, texts and saved progress they leave behind.
 * Most tests start from MenuWith, which launches, wins the tutorial, opens chapter 1 to a level
 * and taps into the menu. Tests that need another save call Launch and the unlock helpers
 * themselves before TapToPlay. Several tests quit and relaunch to check what was saved, resetting
 * by hand any static state the game would otherwise carry into the next launch in this process.
 */
using System;
using System.IO;
using System.Linq;
using GlobalData;
using Host;
using PlayerData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Duum.Tests
{
    /// <summary>Issue 4: the splash screen, the menu and level select, as a player uses them.</summary>
    public class MenuTests : GameTest
    {
        private const string Galaxy = "MenuScene/ChapterView/ChapterContainer/";
        private const string Levels = "MenuScene/ChapterView/LevelContainer/LevelView/";

        /// <summary>A save whose tutorial is won and whose chapter 1 is open up to a level, then the menu.</summary>
        private void MenuWith(int newestLevel, int state = 1)
        {
            Launch();
            Win(0, 1);
            OpenLevelsTo(newestLevel, state);
            TapToPlay();
            // Failing here separates a broken setup from a broken check later in the test.
            Assert.Equal("MenuScreen", ActiveScene);
        }

        [Fact]
        public void FirstLaunchPlaysTheStoryThenLoadsTheTutorialLevel()
        {
            Launch();
            Click("SplashScreen/TapToPlay");
            Assert.True(Shown("SplashScreen/StoryPopup/StoryContainer"));
            Assert.Equal("SplashScreen", ActiveScene);

            // 3.5 seconds of game time lets the story finish and the tutorial level load.
            GameHost.Wait(3.5f);

            Assert.Equal(0, LevelDataHandler.Instance.CurrentLevel.ID);
            Assert.Equal("Level0", ActiveScene);
            // The gameplay logic scene is loaded alongside the level's own scene.
            Assert.True(SceneManager.GetSceneByName("GameplayLogic").IsValid());
        }

        [Fact]
        public void TheMenuOpensOnTheNewestLevelOfTheCurrentChapter()
        {
            MenuWith(103);

            Assert.Equal(103, LevelDataHandler.Instance.CurrentLevel.ID);
            Assert.Equal("Normal", TextAt(Galaxy + "Worlds/World1/Unlocked/Difficulty"));
            // The progress label shows the newest level's place in the chapter out of ten: newest
            // 103 shows (03/10).
            Assert.Equal("(03/10)", TextAt(Galaxy + "Worlds/World1/Unlocked/Progress"));
            Assert.True(Shown(Galaxy + "Worlds/World2/Locked"));
            Assert.False(Shown(Galaxy + "Worlds/World2/Unlocked"));
            Assert.True(Shown("MenuScene/BtnStart"));
            Assert.Equal("Level: 1", TextAt("MenuScene/CharacterInfo/Level"));
            Assert.Equal("0", TextAt("MenuScene/GoldBar/Amount"));
            GoldHelper.AddGold(1250);
            // The gold label updates without reopening the menu and groups thousands: 1250 shows
            // as 1,250.
            Assert.Equal("1,250", TextAt("MenuScene/GoldBar/Amount"));
            NoExceptions();
        }

        [Fact]
        public void ChaptersAreBrowsedButOnlyAnUnlockedOneBecomesCurrent()
        {
            Launch();
            Win(0, 1);
            // Both chapters are opened, so chapter 2 is unlocked and its newest level is 201.
            OpenLevelsTo(110, 1);
            OpenLevelsTo(201, 1);
            TapToPlay();

            Click(Galaxy + "BtnNext");
            GameHost.Frames(20);
            Assert.Equal(2, Progress.CurrentChapter);
            Assert.Equal(201, LevelDataHandler.Instance.CurrentLevel.ID);
            // On the last unlocked chapter, next neither moves nor stays shown.
            Click(Galaxy + "BtnNext");
            GameHost.Frames(20);
            Assert.Equal(2, Progress.CurrentChapter);
            Assert.False(Shown(Galaxy + "BtnNext"));

            // A negative swipe goes back one chapter, which restores chapter 1's newest level,
            // 110.
            Assert.True(GameHost.Swipe(Galaxy + "Swipe", -1500f));
            GameHost.Frames(20);
            Assert.Equal(1, Progress.CurrentChapter);
            Assert.Equal(110, LevelDataHandler.Instance.CurrentLevel.ID);
            // SetChapter moves to a chapter without a swipe or button.
            MenuController.Instance.SetChapter(2);
            GameHost.Frames(20);
            Assert.Equal(2, Progress.CurrentChapter);

            Click(Galaxy + "Worlds/World2/Unlocked/BtnExplore");
            Assert.False(Shown(Galaxy));
            Assert.Equal("Stage 1", TextAt(Levels + "Title"));
            Click("MenuScene/ChapterView/LevelContainer/BtnBackToGalaxy");
            Assert.True(Shown(Galaxy));
            NoExceptions();
        }

        [Fact]
        public void OnlyUnlockedLevelsAndDifficultiesArePickedAndPlayLoadsTheLevel()
        {
            MenuWith(104);
            // chapters[0].Level(1) is level 102. Conditions true, false, true at hardness 1 give
            // stars 1 and 3 and leave star 2 empty.
            Progress.chapters[0].Level(1).SetConditionArrayState(1, new[] { true, false, true });
            Click(Galaxy + "Worlds/World1/Unlocked/BtnExplore");
            // Level select opens on the newest level, 104, titled Stage 4.
            Assert.Equal("Stage 4", TextAt(Levels + "Title"));

            Click(Levels + "Level2");
            LevelData level = LevelDataHandler.Instance.CurrentLevel;
            Assert.Equal(102, level.ID);
            // Objective texts fill in the loaded level's first time and HP limits.
            Assert.Equal(string.Format("Finish within {0} seconds", level.TimeClearMapCons[0]), TextAt(Levels + "Condition1/Objective"));
            Assert.Equal(string.Format("Keep at least {0}% HP", level.HpRemainCons[0]), TextAt(Levels + "Condition2/Objective"));
            Assert.True(Shown(Levels + "Condition1/Star"));
            Assert.True(Shown(Levels + "Condition2/StarEmpty"));
            Assert.True(Shown(Levels + "Condition3/Star"));

            // Level 7 is still locked and hard is not open, so both clicks leave level 102 and its
            // title unchanged.
            Click(Levels + "Level7");
            Click(Levels + "BtnHard");
            Assert.Equal(102, LevelDataHandler.Instance.CurrentLevel.ID);
            Assert.Equal("Stage 2", TextAt(Levels + "Title"));

            Click("MenuScene/ChapterView/LevelContainer/BtnPlay");
            GameHost.Frames(3);
            // Play goes through the loading scene, which is set to load the terrain scene as
            // gameplay.
            Assert.Equal("C1Terrain0", LoadingScene.nameNextScene);
            Assert.True(LoadingScene.isGameplayScene);
            Assert.Equal("C1Terrain0", ActiveScene);
            Assert.Equal(102, GameController.Instance.CurrentLevelData.ID);
        }

        [Fact]
        public void ACompletedConditionIsCollectedOnceAndItsRewardShown()
        {
            MenuWith(102);
            Win(101, 1, true, true, true);
            GameHost.Frames(1);
            LevelData level = LevelDataHandler.LoadLevelDataFromFirebase(101, 1);
            BoxElement reward = level.ItemRewards[0];
            // The reward's id is read as an item type, and gold is only checked when that type is
            // gold.
            ItemType type = (ItemType)reward.id;
            int before = type == ItemType.Gold ? GoldHelper.GetCurrentGold() : 0;
            Click(Galaxy + "Worlds/World1/Unlocked/BtnExplore");
            Click(Levels + "Level1");
            Assert.True(Shown(Levels + "Condition1/Reward/Completed"));

            Click(Levels + "Condition1/Reward/BtnCollect");

            Assert.True(Shown(Levels + "Condition1/Reward/Collected"));
            Assert.Equal(ConditionState.Collected, Progress.GetLevelConsState(101, 1)[0]);
            Assert.Equal(reward.quantity.ToString(), TextAt("ReceiveRewardPopup(Clone)/Items/Item1/Quantity"));
            // The icon's sprite is expected to carry the type's name; Trim removes the brackets
            // Describe puts around it.
            Assert.Equal(type.ToString(), At<tk2dSprite>("ReceiveRewardPopup(Clone)/Items/Item1/Icon").Describe().Trim('[', ']'));
            if (type == ItemType.Gold)
            {
                Assert.Equal(before + reward.quantity, GoldHelper.GetCurrentGold());
            }
            Click("ReceiveRewardPopup(Clone)/BtnOk");
            GameHost.Frames(1);
            // A second collect on an already collected condition must not open the reward popup
            // again.
            Click(Levels + "Condition1/Reward/BtnCollect");
            Assert.False(Shown("ReceiveRewardPopup(Clone)"));
            NoExceptions();
        }

        [Fact]
        public void AChapterStarRewardOpensAtItsThresholdAndMasteryPointsBuyABox()
        {
            MenuWith(110);
            // All three conditions won on the first three levels earn enough stars for the first
            // chapter box but not the second.
            for (int i = 0; i < 3; i++)
            {
                Progress.chapters[0].Level(i).SetConditionArrayState(1, new[] { true, true, true });
            }
            int threshold = LootBoxDataHandler.Instance.Config.GetLpThreshold(0);
            // UpdateMasteryPoint takes a change, so this leaves the player one point below the
            // first threshold.
            Progress.UpdateMasteryPoint(threshold - 1 - Progress.MasteryPoint);
            Click(Galaxy + "Worlds/World1/Unlocked/BtnExplore");
            Assert.True(Shown(Levels + "ChapterRewards/Box1/Collectable"));
            Assert.False(Shown(Levels + "ChapterRewards/Box2/Collectable"));

            BoxElement reward = LevelDataHandler.Instance.CurrentChapter.GetReward(LevelHardness.Normal, 0);
            int opened = 0;
            SignalManager.Instance.openBoxSignal.AddListener(p => opened += p.boxIds.Length);
            Click(Levels + "ChapterRewards/Box1/BtnCollect");

            Assert.False(Shown(Levels + "ChapterRewards/Box1/Collectable"));
            Assert.Equal(ConditionState.Collected, Progress.GetChapterConditionState(1, LevelHardness.Normal, 0));
            // A reward id below 1000 is a box id, and each box of its quantity reaches the
            // open-box signal.
            if (reward.id < 1000)
            {
                Assert.Equal(reward.quantity, opened);
            }
            // 5 points on threshold minus 1 give threshold plus 4: one box is earned and 4 points
            // remain.
            RewardTools.CollectReward(new BoxElement { id = 10000, quantity = 5 });
            Assert.Equal(1, Progress.CurrentBox);
            Assert.Equal(4, Progress.MasteryPoint);
        }

        [Fact]
        public void TheTreasureLevelUnlocksAfterItsRequirementAndCountsDownAfterPlay()
        {
            MenuWith(110);
            Assert.True(Shown("MenuScene/TreasureAlert"));
            Assert.Equal("Ready", TextAt("MenuScene/BtnTreasure/Countdown"));
            Click("MenuScene/BtnTreasure");

            LevelData treasure = LevelDataHandler.Instance.CurrentLevel;
            // Treasure levels use ids 1001 to 1004, and their waves must be generated, not empty.
            Assert.InRange(treasure.ID, 1001, 1004);
            Assert.NotEmpty(treasure.ListInfoWave);
            Assert.Equal("MODE: " + treasure.Name, TextAt("MenuScene/TreasurePopup/Mode"));
            Assert.Equal("READY", TextAt("MenuScene/TreasurePopup/Countdown"));

            // Finishing the treasure level uses it up, so reopening shows the unplayable side.
            Progress.FinishCurrentLevel(treasure.ID, 1, new[] { true, true, true });
            Click("MenuScene/TreasurePopup/BtnClose");
            Click("MenuScene/BtnTreasure");
            Assert.True(Shown("MenuScene/TreasurePopup/Unplayable"));
            TimeSpan left = Progress.Treasure.GetNextUnlockTimeFrom(DateTime.Now) - DateTime.Now;
            // The countdown is expected to begin with the whole hours left until the next unlock.
            Assert.StartsWith(left.Hours + ":", TextAt("MenuScene/TreasurePopup/Countdown"));
        }

        [Fact]
        public void TheEndlessLevelOpensAfterChapterTwoLevelTwoWithWavesFromPlayedLevels()
        {
            MenuWith(110);
            Assert.False(Shown("MenuScene/BtnEndless"));
            // Levels 202 and 201 are opened after a relaunch and before TapToPlay, so the menu is
            // built with endless available.
            GameHost.Quit();
            Launch();
            Progress.chapters[1].Level(1).UpdateLevelState(1);
            Progress.chapters[1].Level(0).UpdateLevelState(1);
            TapToPlay();

            Assert.True(Shown("MenuScene/EndlessAlert"));
            Click("MenuScene/BtnEndless");
            Assert.True(Shown("MenuScene/EndlessPopup"));
            LevelData endless = LevelDataHandler.Instance.CurrentLevel;
            Assert.Equal(LevelDataHandler.ENDLESS_ID, endless.ID);
            // Every enemy in the endless level must come from levels 101 to 110 at hardness 1.
            int[] played = Enumerable.Range(101, 10).SelectMany(id => LevelDataHandler.LoadLevelDataFromFirebase(id, 1).GetIdAllEnemyInMap()).ToArray();
            Assert.All(endless.GetIdAllEnemyInMap(), id => Assert.Contains(id, played));

            GameHost.Back();
            Assert.False(Shown("MenuScene/EndlessPopup"));
        }

        [Fact]
        public void SettingsChangeVolumesSensitivityAndLanguageAndAreKept()
        {
            MenuWith(101);
            Click("MenuScene/BtnSetting");
            const string Settings = "MenuScene/SettingPanel/bg/";
            Assert.Equal("Music", TextAt(Settings + "MusicLabel"));
            Assert.True(GameHost.Slide(Settings + "MusicSlider", 0.2f));
            Assert.True(GameHost.Slide(Settings + "SfxSlider", 0.3f));
            Assert.True(GameHost.Slide(Settings + "SensitivitySlider", 0.8f));
            // The effects slider drives the global listener volume, and the music slider drives
            // the ambient player's own source.
            Assert.Equal(0.3f, AudioListener.volume);
            Assert.Equal(0.2f, GameObject.Find("GlobalData/AmbientMusicPlayer").GetComponent<AudioSource>().volume);

            Click(Settings + "BtnLanguage");
            Click(Settings + "FlagPanel/FlagVietnamese/Button");
            Click(Settings + "FlagPanel/BtnOk");
            Assert.Equal("Âm nhạc", TextAt(Settings + "MusicLabel"));
            Click(Settings + "CloseBtn");
            Click("MenuScene/BtnSetting");
            Assert.Equal("确定", TextAt(Settings + "CloseBtn/ButtonGraphic/TextMesh1"));
            NoExceptions();
            GameHost.Quit();

            Launch();
            Configuration config = PlayerDataHandler.Instance.Data.Config;
            // After the relaunch, the saved values are compared to three decimal places, and the
            // language must be both saved and active.
            Assert.Equal(0.2f, config.MusicVolume, 3);
            Assert.Equal(0.3f, config.SfxVolume, 3);
            Assert.Equal(0.8f, config.CurrentSensitivityRate, 3);
            Assert.Equal(Language.Vietnamese, config.CurrentLanguage);
            Assert.Equal(Language.Vietnamese, LanguageManager.CurrentLanguage);
            Assert.Equal("Cấp độ", LanguageManager.GetText("level"));

            // OK on the flag panel without a flag chosen keeps the language
            TapToPlay();
            Click("MenuScene/BtnSetting");
            Click(Settings + "BtnLanguage");
            Click(Settings + "FlagPanel/BtnOk");
            Assert.Equal(("Âm nhạc", Language.Vietnamese), (TextAt(Settings + "MusicLabel"), config.CurrentLanguage));
        }

        [Fact]
        public void TheFreeGoldVideoAndTheFanpageGiveTheirRewards()
        {
            MenuWith(101);
            Assert.True(Shown("MenuScene/BtnVideo"));
            Click("MenuScene/BtnVideo/Button");
            Click("MenuScene/FreeAdsPopup/BtnWatch");
            // Watching the video is expected to give 500 gold, hide its button and count exactly
            // one rewarded video.
            Assert.Equal(500, GoldHelper.GetCurrentGold());
            Assert.False(Shown("MenuScene/BtnVideo"));
            Assert.Equal(1, AdService.RewardedVideosShown);

            // the menu hides its fanpage button (CreateUIView); the reward is what OpenFanpage gives
            Assert.False(Shown("MenuScene/BtnFanpage"));
            int mastery = Progress.MasteryPoint;
            // OpenFanpage is called directly because its button is hidden.
            MenuController.Instance.OpenFanpage();
            // 3000 points over a threshold of 1000: one box, and the points past its threshold are kept
            Assert.Equal((mastery + 3000 - LootBoxDataHandler.Instance.Config.GetLpThreshold(0), 1), (Progress.MasteryPoint, Progress.CurrentBox));
        }

        [Fact]
        public void TheMoreGamePopupShowsTheNextGameFromTheLocalListAndPlayMarksIt()
        {
            MenuWith(101);
            Assert.False(Shown("MenuScene/PopupMoreGame"));
            GameHost.Quit();
            MoreGame.isFirstOpenMoreGame = false; // a new process starts with its statics fresh

            Launch();
            TapToPlay();
            Assert.True(Shown("MenuScene/PopupMoreGame"));
            // Launches after the first one show the next game from the local list.
            Assert.Equal("[GalaxyGun]", At<SpriteRenderer>("MenuScene/PopupMoreGame/Image").Describe());
            Click("MenuScene/PopupMoreGame/BtnPlay");
            // Play opens the game's store page and marks the game as shown.
            Assert.Contains("market://details?id=com.galaxy.gun", Engine.OpenedUrls);
            Assert.True(DataSaveThem.GetCheckShowMoreGame("GalaxyGun"));
            Assert.DoesNotContain(Engine.OpenedUrls, url => url.Contains("203.0.113.10"));
            GameHost.Quit();
            MoreGame.isFirstOpenMoreGame = false;

            Launch();
            TapToPlay();
            // Because the first game was marked as shown, the next launch moves on to the
            // following one.
            Assert.Equal("[ZombieStrike]", At<SpriteRenderer>("MenuScene/PopupMoreGame/Image").Describe());
        }

        [Fact]
        public void TheBackKeyClosesTheTopPanelFirst()
        {
            MenuWith(102);
            Win(101, 1, true, true, true);
            Click(Galaxy + "Worlds/World1/Unlocked/BtnExplore");
            Click(Levels + "Level1");
            Click(Levels + "Condition1/Reward/BtnCollect");
            Assert.True(Shown("ReceiveRewardPopup(Clone)"));

            // Back closes only the reward popup, leaving the level view open; the next Back
            // returns to the chapters.
            GameHost.Back();
            GameHost.Frames(1);
            Assert.False(Shown("ReceiveRewardPopup(Clone)"));
            Assert.True(Shown("MenuScene/ChapterView/LevelContainer"));
            GameHost.Back();
            Assert.True(Shown(Galaxy));

            Click("MenuScene/BtnSetting");
            // With the tutorial flag set, Back is ignored and settings stay open; clearing the
            // flag lets it close.
            QuanLyScene.Instance.isTutActive = true;
            GameHost.Back();
            Assert.True(Shown("MenuScene/SettingPanel"));
            QuanLyScene.Instance.isTutActive = false;
            GameHost.Back();
            Assert.False(Shown("MenuScene/SettingPanel"));
        }

        [Fact]
        public void WithoutTheStoragePermissionThePromptAsksAndAllowLoadsTheData()
        {
            UniAndroidPermission.StorageGranted = false;
            Launch();
            Assert.True(Shown("thongbaoxinquyen(Clone)"));
            Assert.Equal("FirstScreen", ActiveScene);

            // Allowing storage moves on to the splash screen and loads the default save, whose
            // equipped guns are 111 and 212.
            Click("thongbaoxinquyen(Clone)/BtnAllow");
            GameHost.Frames(2);
            Assert.Equal("SplashScreen", ActiveScene);
            Assert.Equal(new[] { 111, 212 }, PlayerDataHandler.Instance.Data.GunInventory.GetAllEquippedGunIds());
        }
    }
}
