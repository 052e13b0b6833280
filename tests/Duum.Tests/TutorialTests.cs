/*
 * Drives the game's tutorials end to end through the LevelTest helpers, then checks their effects
 * on scene, time scale, gold, inventory, PlayerPrefs and saved tutorial files. Each test starts
 * with a launch, usually through PastTheTutorialLevel, before it steps through tutorial prefabs.
 * OnlyTutorials narrows which tutorials can still trigger, Step advances a shown step, and Next
 * wins a level and reloads the menu so the next phase can appear. State is shared through
 * singletons such as PlayerDataHandler.Instance, GameController.Instance and GoldHelper, so
 * assertions read live game data rather than return values.
 */
using System.IO;
using GlobalData;
using Host;
using PlayerData;
using UnityEngine;
using Xunit;

namespace Duum.Tests
{
    /// <summary>Issue 11: the tutorials, from a first launch, one phase after another as their messages come.</summary>
    public class TutorialTests : LevelTest
    {
        /// <summary>
        /// Ends in a slash so child paths such as "Background/Continue" can be appended directly.
        /// </summary>
        private const string Popup = "UIGroup/Canvas/TutorialPopup/";

        /// <summary>A first launch whose tutorial level is won; the menu opens on level 101.</summary>
        private void PastTheTutorialLevel()
        {
            Launch(8, true);
            Win(0, 1);
            TapToPlay();
        }

        /// <summary>A player who has done every tutorial but these.</summary>
        private static void OnlyTutorials(params string[] names)
        {
            // Uses the first TutorialController found. Each registered tutorial whose exact name
            // is not listed is deactivated and marked completed. An empty list completes them all.
            foreach (Tutorial tutorial in Object.FindObjectOfType<TutorialController>().registerTutorials)
            {
                if (System.Array.IndexOf(names, tutorial.name) < 0)
                {
                    tutorial.Deactive();
                    tutorial.isCompleted = true;
                }
            }
        }

        /// <summary>
        /// Tutorial prefabs spawn as clones, so the mask path is built from the name plus
        /// "(Clone)". Three frames pass so the next step or scene can appear before the caller
        /// asserts.
        /// </summary>
        private static void Step(string tutorial)
        {
            Click(tutorial + "(Clone)/Panel/Mask");
            GameHost.Frames(3);
        }

        /// <summary>
        /// Winning alone does not refresh the menu. Reloading MenuScreen and waiting four frames
        /// lets the menu show whatever tutorial the new progress unlocks.
        /// </summary>
        private static void Next(int levelId)
        {
            Win(levelId, 1);
            SceneTools.LoadScene("MenuScreen");
            GameHost.Frames(4);
        }

        [Fact]
        public void TheTutorialLevelOpensPausedWithItsSpeechAndContinueResumes()
        {
            Launch(tutorials: true);
            Click("SplashScreen/TapToPlay");
            GameHost.Wait(3.5f);

            // Time scale 0 with the gameplay UI hidden means the level stays paused until Continue
            // is pressed.
            Assert.Equal((0f, false), (Time.timeScale, Shown("UIGroup/Canvas/GameplayUI")));
            GameHost.Wait(2.2f);
            Assert.Equal("Drag to aim and press Fire to shoot.\nKill all the monsters!", At<UnityEngine.UI.Text>(Popup + "Background/Speech").text);
            Assert.True(Shown(Popup + "Background/Tutorials/0"));

            Click(Popup + "Background/Continue");
            Assert.Equal((1f, true), (Time.timeScale, Shown("UIGroup/Canvas/GameplayUI")));
            Assert.False(Shown(Popup));
        }

        [Fact]
        public void TheFirstPlayStepsFromTheMenuIntoTheLevelOnceWithItsGoldWhileLockedButtonsStayHidden()
        {
            PastTheTutorialLevel();
            Assert.True(Shown("TutorialPhase2_0(Clone)"));
            // These buttons stay hidden at this stage, and Back must not dismiss the tutorial
            // step.
            Assert.False(Shown("MenuScene/BtnShop") || Shown("MenuScene/BtnArmory") || Shown("MenuScene/BtnLuckyDraw"));
            GameHost.Back();
            Assert.True(Shown("TutorialPhase2_0(Clone)"));

            Step("TutorialPhase2_0");
            Assert.True(Shown("MenuScene/ChapterView/LevelContainer"));
            Step("TutorialPhase2_1");
            GameHost.Frames(3);
            // After the second step the level scene is loaded and the player holds exactly 5000
            // gold.
            Assert.Equal(("C1Terrain0", 5000), (ActiveScene, GoldHelper.GetCurrentGold()));

            Assert.Equal(0f, Time.timeScale);
            Step("TutorialPhase7_0");
            GameHost.Wait(0.7f);
            Assert.True(Shown("Player/Camera/Guns/Gun212(Clone)/Hands"));
            // Quitting writes the tutorial state, and the saved phase file must record it as
            // completed.
            GameHost.Quit();
            Assert.Contains("\"isCompleted\": true", File.ReadAllText(Path.Combine(DataDir, "TUTORIALS", "TutorialPhase2.tut")));

            Launch(8, true);
            // Gold is reset to zero, so a regrant on relaunch would show up as a nonzero balance.
            GoldHelper.AddGold(-GoldHelper.GetCurrentGold());
            TapToPlay();
            GameHost.Frames(3);
            Assert.False(Shown("TutorialPhase2_0(Clone)"));
            Assert.Equal(0, GoldHelper.GetCurrentGold());
        }

        [Fact]
        public void TheHealStepGivesAHealPausesTheFightAndHealsOnTheTap()
        {
            PastTheTutorialLevel();
            Next(101);
            Step("TutorialPhase3_0");
            Step("TutorialPhase3_1");
            Click("MenuScene/ChapterView/LevelContainer/LevelView/Level2");
            Click("MenuScene/ChapterView/LevelContainer/BtnPlay");
            GameHost.Frames(4);
            Click(Popup + "Background/Continue");
            AttackTarget player = Object.FindObjectOfType<AttackTarget>();
            // Harm is 100 plus half of Progress.PlayerHP. For example, a PlayerHP of 200 deals 200
            // harm.
            player.TakeHarm(100 + Progress.PlayerHP / 2, HarmEffects.Blood);

            // After this wait a heal has been granted, and the game is still running for one more
            // second before the heal step pauses it.
            GameHost.Wait(7.5f);
            Assert.Equal(1, PlayerDataHandler.Instance.Data.ItemInventory.GetItemByType(ItemType.Heal).Quantity);
            Assert.Equal(1f, Time.timeScale);
            GameHost.Wait(1f);
            Assert.Equal(0f, Time.timeScale);
            float health = player.HealthPercent;
            Step("TutorialPhase4_0");
            Assert.Equal(1f, Time.timeScale);
            // Compared to two decimal places and capped at full health. For example, 0.3 becomes
            // 0.8, and 0.7 becomes 1.0.
            Assert.Equal(System.Math.Min(1f, health + 0.5f), player.HealthPercent, 2);
        }

        [Fact]
        public void TheShopStepOpensTheShopWhereTheUpgradeStepBuysTheGunForGold()
        {
            PastTheTutorialLevel();
            Next(101);
            Next(102);
            // Extra gold lets the upgrade step complete its purchase. The balance is expected to
            // be zero afterwards.
            GoldHelper.AddGold(5000);
            Assert.True(Shown("MenuScene/BtnShop"));

            Step("TutorialPhase5_0");
            GameHost.Frames(3);
            // The "phaseTut5" key records shop progress: 1 once the shop opens, 2 after the gun is
            // bought.
            Assert.Equal(("Shop", 1), (ActiveScene, PlayerPrefs.GetInt("phaseTut5")));
            Step("TutorialUpgradeGun_0");

            Assert.NotNull(PlayerDataHandler.Instance.Data.GunInventory.GetGunById(121));
            Assert.Equal((0, 2), (GoldHelper.GetCurrentGold(), PlayerPrefs.GetInt("phaseTut5")));
            SceneTools.LoadScene("MenuScreen");
            GameHost.Frames(4);
            Assert.Equal("MenuScreen", ActiveScene);
            Assert.True(Shown("MenuScene/BtnShop"));
        }

        [Fact]
        public void TheArmoryStepsEquipTheGoldenCallInTheFirstSlot()
        {
            PastTheTutorialLevel();
            OnlyTutorials("TutorialPhase10", "TutorialEquipItem");
            // Default items plus one GoldenCall give the equip step an item to place.
            PlayerDataHandler.Instance.Data.ItemInventory.CreateDefaultItems();
            PlayerDataHandler.Instance.Data.ItemInventory.AddItem(ItemType.GoldenCall, 1);
            for (int level = 101; level <= 105; level++)
            {
                Win(level, 1);
            }
            // Levels 101 to 105 are already won, and Next wins 105 again before reloading the menu
            // so phase 10 can show.
            Next(105);
            Step("TutorialPhase10_0");
            Step("TutorialPhase10_1");
            Step("TutorialPhase10_2");
            GameHost.Frames(3);
            Assert.Equal("InventoryScreen", ActiveScene);

            Step("TutorialEquipItem_0");
            Step("TutorialEquipItem_1");
            Step("TutorialEquipItem_2");

            Assert.Equal(ItemType.GoldenCall, PlayerDataHandler.Instance.Data.ItemInventory.GetEquippedItemBySlot(ItemSlot.Slot1));
            Assert.Equal(2, PlayerPrefs.GetInt("phaseTut10"));
        }

        [Fact]
        public void TheBoostStepComesWithTheBossWeakSpotAndBoostsTheGunsOnTheTap()
        {
            PastTheTutorialLevel();
            OnlyTutorials("TutorialPhase9");
            Click("MenuScene/ChapterView/ChapterContainer/Worlds/World1/Unlocked/BtnExplore");
            // Replaces the level's waves with a single wave built from one tuple before Play
            // starts the level.
            LevelDataHandler.Instance.CurrentLevel.ListInfoWave = new[] { Wave((301, 1, 0, 0f, 1f, 1f, 1f)) };
            Click("MenuScene/ChapterView/LevelContainer/BtnPlay");
            GameHost.Frames(4);
            Click(Popup + "Background/Continue");
            // Zero enemy damage keeps the player alive for up to 30 seconds of waiting for the
            // boost step.
            GameController.Instance.Enemies[0].Damage = 0;

            WaitUntil(() => Shown("TutorialPhase9_0(Clone)/Panel"), 30f);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(1, PlayerDataHandler.Instance.Data.ItemInventory.GetItemByType(ItemType.AttackBooster).Quantity);
            Step("TutorialPhase9_0");

            Assert.Equal(1f, Time.timeScale);
            // After the tap, the first gun's attack power reads 40.
            Assert.Equal(40f, Object.FindObjectOfType<Guns.GunList>().weaponLists[0].AttackPower);
        }
    }
}
