/*
 * Drives the game through the shop, the offer popups, the back key and the treasure and endless
 * levels, and checks that each path ends on the expected screen without a logged exception. The
 * tests use LevelTest's Menu, Play, FireAt and WaitUntil, and GameTest's Launch, Win and TapToPlay
 * in that order: Launch first, then any wins, then TapToPlay to reach the menu. Two private
 * helpers build the setups that recur: a save won up to a given level, and a level started from a
 * play button, lost, and left with the back key.
 */
using System.IO;
using Host;
using PlayerData;
using SpecialOffer;
using Xunit;

namespace Duum.Tests
{
    /// <summary>Issue 15: the menu, the shop and the back key, as a player met their faults.</summary>
    public class MenuFaultTests : LevelTest
    {
        /// <summary>
        /// Prefix of the full special offer popup; the offer's time text and buy button are
        /// appended to it.
        /// </summary>
        private const string Offer = "MenuScene/SpecialOfferPopup/Full/";
        /// <summary>
        /// The popup offering a paid revive; the tests take its appearance as the sign that the
        /// player has died.
        /// </summary>
        private const string Revive = "UIGroup/Tk2dBundle/RevivePopUp/BuyRevivePopup";

        /// <summary>A save past the tutorial whose levels are won up to (not including) a level; then the menu.</summary>
        private void MenuAfterWinning(int firstOpenLevel)
        {
            Launch();
            Win(0, 1);
            // Level ids go 101 to 110 and then 201 on, so at a level ending in 10 the step adds
            // 91. For example, 203 wins 101 to 110, then 201 and 202, and stops.
            for (int level = 101; level < firstOpenLevel; level = level % 100 == 10 ? level + 91 : level + 1)
            {
                Win(level, 1);
            }
            TapToPlay();
        }

        /// <summary>Plays a level from its play button: it starts without its popup or an exception; the player dies and presses back.</summary>
        private static void PlayDieAndPressBack(string playButton)
        {
            Click(playButton);
            GameHost.Frames(4);
            // The level must open straight into play, without its tutorial popup.
            Assert.False(Shown("UIGroup/Canvas/TutorialPopup"));
            NoExceptions();
            // Nothing here fires, so the enemies are relied on to bring up the revive popup. At
            // WaitUntil's 30 frames a second, 180 seconds is at most 5400 frames.
            WaitUntil(() => Shown(Revive), 180f);
            // Back on the revive popup declines the revive; each caller then checks which end
            // popup follows.
            GameHost.Back();
        }

        [Fact]
        public void APurchaseAnsweredAfterLeavingTheShopEndsWithoutAnException()
        {
            // Entering and leaving the shop first means the store answer below arrives after the
            // shop has closed.
            Menu();
            Click("MenuScene/BtnShop");
            GameHost.Frames(3);
            Click("Shop/BtnBack");
            GameHost.Frames(3);

            Click("MenuScene/SpecialOfferPopup/Simple/BtnOpen");
            Click(Offer + "BtnBuy");
            Click("MenuScene/SubcriptionButton2");
            Click("MenuScene/SubcriptionPopup/Container/BtnBuy");
            Store.AnswerPaidForTest("special.offer.starter");
            Click(Offer + "BtnBuy");
            // After the late answer and a second buy click, gold is expected to be exactly 5000.
            Assert.Equal(5000, GoldHelper.GetCurrentGold());
            NoExceptions();
        }

        [Fact]
        public void BackClosesTheTwoDayOfferWithItsButtonThenEachPanelUnderIt()
        {
            Launch();
            Win(0, 1);
            OpenLevelsTo(104, 1);
            // Activating pack 2 before TapToPlay lets the menu show the offer as soon as it opens.
            SpecialOfferController.Instance.ActivatePack(SpecialOfferController.Instance.GetPackById(2));
            TapToPlay();
            GameHost.Frames(2);
            Click("MenuScene/SpecialOfferPopup/Simple/BtnOpen");
            // A newly activated two-day offer shows 47 full hours left.
            Assert.StartsWith("47:", TextAt(Offer + "Time"));

            // Back closes the offer first and leaves the daily alert under it. A second Back
            // closes the alert, which is given a second of game time to go.
            GameHost.Back();
            Assert.False(Shown(Offer + "BtnBuy"));
            Assert.True(Shown("MenuScene/DailyAlert"));
            GameHost.Back();
            GameHost.Wait(1f);
            Assert.False(Shown("MenuScene/DailyAlert"));
        }

        [Fact]
        public void OnALevelWhosePopupStaysClosedBackLeavesTheEndPopupAndWorksInTheMenu()
        {
            // Winning through level 110 keeps level 101's popup closed, which the test checks
            // before the fight.
            MenuAfterWinning(201);
            // A single enemy and no later wave, so killing it wins the level.
            Play(Wave((101, 1, 0, 0f, 1f, 1f, 1f)));
            Assert.False(Shown("UIGroup/Canvas/TutorialPopup"));
            FireAt(Enemy(0), 10f);
            WaitUntil(() => Shown("UIGroup/Tk2dBundle/WinPopup"), 10f);

            // Back on the win popup returns to the menu, and Back must still close the settings
            // there.
            GameHost.Back();
            GameHost.Frames(4);
            Assert.Equal("MenuScreen", ActiveScene);
            Click("MenuScene/BtnSetting");
            GameHost.Back();
            Assert.False(Shown("MenuScene/SettingPanel"));
        }

        [Fact]
        public void TheTreasureLevelStartsWithoutAnExceptionAndBackGivesUpItsRevive()
        {
            Launch();
            Win(0, 1);
            // Opening chapter 1 to level 110 meets the treasure requirement checked in
            // MenuRulesTests.
            OpenLevelsTo(110, 1);
            TapToPlay();
            Click("MenuScene/BtnTreasure");
            PlayDieAndPressBack("MenuScene/TreasurePopup/Playable/BtnPlay");
            // Declining the revive on the treasure level leads to the lose popup.
            Assert.True(Shown("UIGroup/Tk2dBundle/LosePopup"));
        }

        [Fact]
        public void EndlessOpensForAPlayerOnHardAndStartsWithoutAnExceptionAndBackGivesUpItsRevive()
        {
            // Winning through 202 opens the endless level, as MenuTests requires.
            MenuAfterWinning(203);
            Click("MenuScene/BtnEndless");
            Assert.True(Shown("MenuScene/EndlessPopup"));
            PlayDieAndPressBack("MenuScene/EndlessPopup/BtnPlay");
            // On the endless level, declining the revive is expected to show the win popup, not
            // the lose popup.
            Assert.True(Shown("UIGroup/Tk2dBundle/WinPopup"));
        }

        [Fact]
        public void RefusingTheStoragePermissionQuitsAndLeavesTheSaveAsItWas()
        {
            Launch();
            GoldHelper.AddGold(4321);
            // Quitting writes the save, so the text read next is the state to compare against.
            GameHost.Quit();
            string save = File.ReadAllText(Path.Combine(DataDir, "Save.duum"));

            UniAndroidPermission.StorageGranted = false;
            Launch();
            // The deny click is expected to make Execute return false, as the game quits. The save
            // file must be left byte for byte as it was.
            Assert.False(GameHost.Execute("click thongbaoxinquyen(Clone)/BtnDeny", TextWriter.Null));
            Assert.Equal(save, File.ReadAllText(Path.Combine(DataDir, "Save.duum")));
            NoExceptions();
        }
    }
}
