/*
 * Plays three end-of-level and tutorial scenarios through the host, using the helpers inherited
 * from LevelTest to launch, open levels, fire and read the screen. It then checks the win popup,
 * the in-memory progress and the save file on disk. Items and Saved read fresh state on every
 * access, so each assertion sees the values after the play.
 */
using System.Linq;
using GlobalData;
using Host;
using PlayerData;
using UnityEngine;
using Xunit;

namespace Duum.Tests
{
    /// <summary>Issue 17: the end of the endless level, the box of the video's extra points, the boost step of the tutorials.</summary>
    public class EndOfLevelFaultTests : LevelTest
    {
        /// <summary>
        /// Prefix of the win popup; the reward, level-up and button paths are built on it.
        /// </summary>
        private const string Won = "UIGroup/Tk2dBundle/WinPopup";

        /// <summary>
        /// Goes through the PlayerDataHandler singleton on every read, so it always sees the
        /// current inventory.
        /// </summary>
        private static ItemInventory Items { get { return PlayerDataHandler.Instance.Data.ItemInventory; } }

        /// <summary>
        /// Parses Save.duum from DataDir with JsonUtility on every read, so it shows only what the
        /// game last wrote to disk, not the live data.
        /// </summary>
        private PlayerData.PlayerData Saved
        {
            get { return JsonUtility.FromJson<PlayerData.PlayerData>(System.IO.File.ReadAllText(System.IO.Path.Combine(DataDir, "Save.duum"))); }
        }

        [Fact]
        public void TheEndlessEndGivesTheGoldenCallsBoxMarksTheLevelUpAndSaves()
        {
            Launch();
            Win(0, 1);
            OpenLevelsTo(110, 1);
            OpenLevelsTo(202, 1);
            Items.AddItem(ItemType.GoldenCall, 1);
            Items.EquipItem(ItemType.GoldenCall, ItemSlot.Slot1);
            // One XP short of the level-1 requirement, so any XP from the endless run brings the
            // level-up that is asserted below.
            Progress.CurrentXP = Progress.GetLevelUpRequiredXP(1) - 1;
            TapToPlay();
            Click("MenuScene/BtnEndless");
            Click("MenuScene/EndlessPopup/BtnPlay");
            GameHost.Frames(4);
            // The golden call is used during the fight; its box shows up later as the first
            // reward.
            Click(Hud + "ItemOverlay/Slot1/GoldenCall(Clone)");
            WaitUntil(() => GameController.Instance.Enemies.Count > 0, 10f);
            FireAt(Enemy(0), 10f);

            // The endless level ends only at death, so the wait is for the revive offer, allowing
            // up to 120 seconds.
            WaitUntil(() => Shown("UIGroup/Tk2dBundle/RevivePopUp/BuyRevivePopup"), 120f);
            Click("UIGroup/Tk2dBundle/RevivePopUp/BuyRevivePopup/bg/ContinueButton");
            // Declining the revive leads to the win popup; 150 frames leave time for it to open.
            GameHost.Frames(150);

            Assert.Equal("500", TextAt(Won + "/Foreground/Reward0/Quantity"));
            Assert.True(Shown(Won + "/Foreground/LevelUp"));
            // Saved gold equal to live gold shows that the save was written after the reward was
            // added.
            Assert.Equal(GoldHelper.GetCurrentGold(), Saved.ItemInventory.GetItemByType(ItemType.Gold).Quantity);
            NoExceptions();
        }

        [Fact]
        public void ABoxThatTheVideosExtraPointsEarnOpensBeforeTheNextScene()
        {
            Menu();
            PlayerPrefs.SetInt("firstTangGold", 1);
            // The win's points stay under the first box; the video's extra points reach it.
            Progress.UpdateMasteryPoint(700);
            // One enemy 101; its fifth item is the hp scale, as in FightTests.One.
            Play(Wave((101, 1, 0, 0f, 1f, 1f, 1f)));
            FireAt(Enemy(0), 10f);
            GameHost.Frames(60);
            // No box may open before the video is watched.
            Assert.False(Shown("OpenBoxPopup(Clone)"));

            Click(Won + "/Foreground/Buttons/BtnNext");
            Click(Won + "/PopupXEndReward/BtnWatch");
            GameHost.Frames(60);
            // Box 1 is reached and its popup is up while the scene is still not the menu, so the
            // box comes before the scene change.
            Assert.Equal((1, true), (Progress.CurrentBox, Shown("OpenBoxPopup(Clone)")));
            Assert.NotEqual("MenuScreen", ActiveScene);
            Click("OpenBoxPopup(Clone)/Buttons/BtnNext");
            GameHost.Frames(4);

            Assert.Equal(("MenuScreen", true), (ActiveScene, Shown("ReceiveRewardPopup(Clone)")));
            NoExceptions();
        }

        [Fact]
        public void APlayerWhoFollowedTheTutorialsAndHoldsFireStraightMeetsTheBoostStepInLevel105WithTheBoosterInSlot1()
        {
            Launch();
            // Clears the boost tutorial's completion flag and registers it again before the level.
            // The later isCompleted check then shows that this step completed it.
            Tutorial boost = Object.FindObjectOfType<TutorialController>().registerTutorials.Single(t => t.name == "TutorialPhase9");
            boost.isCompleted = false;
            boost.Register();
            Win(0, 1);
            OpenLevelsTo(105, 1);
            TapToPlay();
            Play();

            // Issue 20: the player holds fire straight ahead, at boss 301 from its gate, and never turns.
            Fire(true);
            WaitUntil(() => Shown("TutorialPhase9_0(Clone)/Panel"), 30f);
            // The step pauses the game (timeScale 0) while the booster is equipped in slot 1.
            Assert.Equal((0f, ItemType.AttackBooster), (Time.timeScale, Items.GetEquippedItemBySlot(ItemSlot.Slot1)));
            Click("TutorialPhase9_0(Clone)/Panel/Mask");
            GameHost.Frames(3);

            Assert.Equal((1f, true), (Time.timeScale, boost.isCompleted));
            // 40 is the boosted attack power; FightTests sees 20 once a booster runs out.
            Assert.Equal(40f, Object.FindObjectOfType<Guns.GunList>().weaponLists[0].AttackPower);
            NoExceptions();
        }
    }
}
