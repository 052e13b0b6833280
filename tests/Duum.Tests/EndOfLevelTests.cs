/*
 * Plays levels to their end, won or lost, through the host, then checks level states, rewards, the
 * save file and the popups. Menu builds a save that is past the tutorial. Play can replace the
 * current level's waves before clicking play, and Fight and DieAndGiveUp drive input frame by
 * frame until an end popup appears. The last three tests check the rules directly: star conditions
 * through the running level's WinPopupController, difficulty unlocks, and the gold bonus percent.
 */
using System.IO;
using System.Linq;
using Enemies;
using GlobalData;
using Guns;
using Host;
using PlayerData;
using UnityEngine;
using Xunit;

namespace Duum.Tests
{
    /// <summary>Issue 10: the end of a level, won or lost, played through the host; then the rules it rests on.</summary>
    public class EndOfLevelTests : GameTest
    {
        private const string Won = "UIGroup/Tk2dBundle/WinPopup";
        private const string Lost = "UIGroup/Tk2dBundle/LosePopup";

        /// <summary>A save past the tutorial with chapter 1 open up to a level; then the menu.</summary>
        private void Menu(int newestLevel = 101)
        {
            Launch();
            Win(0, 1);
            OpenLevelsTo(newestLevel, 1);
            TapToPlay();
        }

        /// <summary>Plays the chosen level from a play button (null: the level view's), with these waves instead of its own.</summary>
        private static void Play(string button, params WaveInfo[] waves)
        {
            if (button == null)
            {
                // The chapter's level view is opened only when its play button is not already on
                // screen.
                if (!Shown("MenuScene/ChapterView/LevelContainer/BtnPlay"))
                {
                    Click("MenuScene/ChapterView/ChapterContainer/Worlds/World1/Unlocked/BtnExplore");
                }
                button = "MenuScene/ChapterView/LevelContainer/BtnPlay";
            }
            // Waves replace the level's own only when some are given, and they must be set before
            // the click. Play(null) with none keeps the level's waves.
            if (waves.Length > 0)
            {
                LevelDataHandler.Instance.CurrentLevel.ListInfoWave = waves;
            }
            Click(button);
            GameHost.Frames(4);
            ContinueLevelPopup();
        }

        private static WaveInfo Wave(int enemies)
        {
            // Every array has one entry: enemy 101 from gate 0 at time 0, with all scales 1. Only
            // the count changes.
            return new WaveInfo { enemyIDs = new[] { 101 }, numbers = new[] { enemies }, spawningGates = new[] { 0 }, spawnTimeValues = new[] { 0f }, hpScales = new[] { 1f }, speedScales = new[] { 1f }, sizeScales = new[] { 1f } };
        }

        /// <summary>Aims at the first enemy and holds fire on it until the level ends (or this many are killed).</summary>
        private static void Fight(int kills = 1000)
        {
            const string fire = "UIGroup/Canvas/GameplayUI/ActionButtons/BtnFire";
            bool held = false;
            // Capped at 3000 frames. The loop stops at either end popup, or once the private
            // killedEnemies field, read through Inspector, reaches the kill limit.
            for (int i = 0; i < 3000 && !Shown(Won) && !Shown(Lost) && (int)Inspector.Get(GameController.Instance, "killedEnemies") < kills; i++)
            {
                BaseEnemy enemy = GameController.Instance.Enemies.FirstOrDefault();
                if (enemy != null)
                {
                    Transform player = GameObject.Find("Player").transform;
                    // Points the player along the camera's line to one unit above the first enemy.
                    player.rotation = Quaternion.LookRotation(enemy.transform.position + Vector3.up - Camera.main.transform.position);
                }
                // The hold is changed only when it should differ from whether an enemy exists.
                if (held != (enemy != null))
                {
                    // held flips only when Hold succeeds. Starting from false, a true result gives
                    // true != false, so held becomes true. A false result gives false != false, so
                    // held stays false.
                    held = GameHost.Hold(fire, !held) != held;
                }
                GameHost.Frames(1);
            }
            // Fire is released at the end whatever stopped the loop.
            GameHost.Hold(fire, false);
        }

        /// <summary>Waits for the player's death and declines the revive.</summary>
        private static void DieAndGiveUp()
        {
            const string revive = "UIGroup/Tk2dBundle/RevivePopUp/BuyRevivePopup/bg/ContinueButton";
            // Waits at most 3600 frames for the revive popup's Continue button.
            for (int i = 0; i < 3600 && !Shown(revive); i++)
            {
                GameHost.Frames(1);
            }
            Click(revive);
            GameHost.Frames(2);
        }

        /// <summary>
        /// The raw JSON text, for the substring checks on saved fields.
        /// </summary>
        private string Saved { get { return File.ReadAllText(Path.Combine(DataDir, "Save.duum")); } }

        [Fact]
        public void WinningALevelGivesStarsTheNextLevelGoldAndDoubledPointsThatOpenABox()
        {
            Menu();
            // Starts at 850 mastery points with the extra story points switched on and 38 XP,
            // which the popup and save values below follow from.
            Progress.UpdateMasteryPoint(850);
            Progress.ActivateExtraStoryPoint();
            Progress.CurrentXP = 38;
            Play(null, Wave(2));

            Fight();
            GameHost.Frames(150);

            Assert.All(Progress.GetLevelConsState(101, 1), s => Assert.Equal(ConditionState.Completed, s));
            Assert.Equal(LevelState.NORMAL_DIFFICULTY_UNLOCKED, Progress.GetLevelState(102));
            Assert.Equal(("2", "100%"), (TextAt(Won + "/Foreground/BattleStats/killBar/Value"), TextAt(Won + "/Foreground/BattleStats/hpRemainBar/Value")));
            // The time on the popup is read back so the expected gold uses the same seconds as the
            // game.
            int seconds = int.Parse(TextAt(Won + "/Foreground/BattleStats/timeBar/Value").TrimEnd('s'));
            // 220 base gold is scaled by (100 + bonus)/100 and truncated. A bonus of 87 would give
            // (int)(220 × 1.87) = 411.
            int gold = (int)(220 * ((100 + GoldRewardHandler.Instance.GetGoldBonusPercent(seconds, 2, 100)) / 100f));
            Assert.Equal((gold, gold.ToString()), (GoldHelper.GetCurrentGold(), TextAt(Won + "/Foreground/Gold/Value")));
            // The expected 160 is 950 + 2 × 105 − 1000, with box 1 reached. The same 160 must
            // appear in the popup text and in the save.
            Assert.Equal((950 + 2 * 105 - 1000, 1), (Progress.MasteryPoint, Progress.CurrentBox));
            Assert.Equal("160/1500", TextAt(Won + "/Foreground/MasteryPoints/Points"));
            Assert.True(Shown("OpenBoxPopup(Clone)"));
            Assert.True(Shown(Won + "/Foreground/LevelUp"));
            Assert.Contains("\"masteryPoint\": 160", Saved);
            NoExceptions();
        }

        [Fact]
        public void WinningTheTutorialGivesTheDefaultItemsOpensLevel101AndNextGoesToTheMenu()
        {
            Launch();
            Click("SplashScreen/TapToPlay");
            // 3.5 seconds after the tap lets the tutorial level load before its start popup.
            GameHost.Wait(3.5f);
            ContinueLevelPopup();

            Fight();

            Assert.Equal(LevelState.NORMAL_DIFFICULTY_UNLOCKED, Progress.GetLevelState(101));
            // The defaults are equipped in this order: booster first, then heal.
            Assert.Equal(new[] { ItemType.AttackBooster, ItemType.Heal }, PlayerDataHandler.Instance.Data.ItemInventory.GetEquippedItemTypes());
            Click(Won + "/Foreground/Buttons/BtnNext");
            GameHost.Frames(4);
            Assert.Equal("MenuScreen", ActiveScene);
        }

        [Fact]
        public void WinningATreasureLevelGivesItsGiftAndClosesItUntilTheNextUnlock()
        {
            Menu(110);
            Click("MenuScene/BtnTreasure");
            // Taken after the treasure button picks the level and before Play replaces its waves,
            // so Gift comes from the treasure level itself.
            LevelData treasure = LevelDataHandler.Instance.CurrentLevel;
            Play("MenuScene/TreasurePopup/Playable/BtnPlay", Wave(1));

            Fight();
            GameHost.Frames(60);

            // Quantities of whichever of Reward0 to Reward2 are shown, in order.
            string[] shown = Enumerable.Range(0, 3).Select(i => Won + "/Foreground/Reward" + i + "/Quantity").Where(Shown).Select(TextAt).ToArray();
            // Single demands exactly one gift whose first three quantities match the shown ones in
            // order; none or several fail the test.
            Box gift = treasure.Gift.Single(b => b.items.Take(3).Select(e => e.quantity.ToString()).SequenceEqual(shown));
            ItemInventory saved = JsonUtility.FromJson<PlayerData.PlayerData>(Saved).ItemInventory;
            // Every gift entry except id 1000 must appear in the saved inventory with its
            // quantity.
            Assert.All(gift.items.Where(e => e.id != 1000), e => Assert.Equal(e.quantity, saved.GetItemByType((ItemType)e.id).Quantity));
            Assert.False(Progress.Treasure.CanPlayCurrentTreasureLevel);
        }

        [Fact]
        public void TheEndlessLevelEndsAtDeathWithPointsByKillsAndTheDailyMissionHearsTheTime()
        {
            Launch();
            Win(0, 1);
            OpenLevelsTo(110, 1);
            OpenLevelsTo(202, 1);
            TapToPlay();
            Click("MenuScene/BtnEndless");
            // Fight(1) stops after one kill, so the expected points are the current ones plus one
            // per-enemy reward.
            int points = Progress.MasteryPoint + Progress.EndLess.LpRewardPerEnemy;
            Play("MenuScene/EndlessPopup/BtnPlay");
            Fight(1);

            DieAndGiveUp();
            GameHost.Frames(150);

            Assert.Equal(points, Progress.MasteryPoint);
            int seconds = int.Parse(TextAt(Won + "/Foreground/BattleStats/timeBar/Value").TrimEnd('s'));
            // Cast throws if any activated daily mission is not an EndlessChallenge.
            EndlessChallenge[] missions = Host.Scenes.RewardsBuilder.DailyMissions().Where(m => m.isActivated).Cast<EndlessChallenge>().ToArray();
            Assert.NotEmpty(missions);
            Assert.All(missions, m => Assert.Equal(seconds, m.timeSurvival));
        }

        [Fact]
        public void LosingUnlocksNothingAndTakesBackTheTriedGun()
        {
            Menu();
            // The gun is tried and equipped, so a loss must drop it from the equipped list and
            // from the save.
            GunInventoryTools.TryGun(311);
            GunInventoryTools.EquipGun(311);
            Play(null);

            DieAndGiveUp();

            Assert.Equal(LevelState.LOCKED, Progress.GetLevelState(102));
            Assert.DoesNotContain(311, GunInventoryTools.GetAllEquippedGunIds());
            Assert.DoesNotContain("\"gunId\": 311", Saved);
        }

        [Fact]
        public void TheEndPopupsLeadOnAndBringBackTimeAndMusicAndTheVideoDoublesTheReward()
        {
            Menu(103);
            PlayerPrefs.SetInt("firstTangGold", 1);
            AudioSource music = Object.FindObjectOfType<AmbientMusicPlayer>().GetComponent<AudioSource>();
            Play(null, Wave(1));
            Fight();
            // After a win, both time and the music are held at zero while the popup is up.
            Assert.Equal((0f, 0f), (Time.timeScale, music.volume));
            int gold = GoldHelper.GetCurrentGold();
            int points = Progress.MasteryPoint;
            Click(Won + "/Foreground/Buttons/BtnMenu");
            // Going to the menu offers the video with double the won gold.
            Assert.Equal((2 * gold).ToString(), TextAt(Won + "/PopupXEndReward/Gold"));
            Click(Won + "/PopupXEndReward/BtnWatch");
            GameHost.Frames(4);
            Assert.Equal(("MenuScreen", 1f, PlayerDataHandler.Instance.Data.Config.MusicVolume), (ActiveScene, Time.timeScale, music.volume));
            // After the video, gold doubles and points become 2 × points − 100; for example, 400
            // points turn into 700.
            Assert.Equal((2 * gold, 2 * points - 100), (GoldHelper.GetCurrentGold(), Progress.MasteryPoint));
            Assert.True(Shown("ReceiveRewardPopup(Clone)"));

            // The level's own waves, played to a death and a replay.
            Play(null);
            DieAndGiveUp();
            Click(Lost + "/Foreground/Buttons/BtnReplay");
            GameHost.Frames(4);
            ContinueLevelPopup();
            // Replay closes the lose popup and restores normal time.
            Assert.Equal((false, 1f), (Shown(Lost), Time.timeScale));
            DieAndGiveUp();
            Click(Lost + "/Foreground/Buttons/BtnArmory");
            GameHost.Frames(4);
            Assert.Equal("InventoryScreen", ActiveScene);
            NoExceptions();
        }

        [Fact]
        public void StarsNeedTheTimeWithinAndTheHealthAtLeastTheLevelsConditions()
        {
            Menu();
            Play(null, Wave(1));
            // The win popup of the running level is reused to score levels 101 and 102 directly.
            WinPopupController popup = Object.FindObjectOfType<UiGameplayController>().winPopup;
            foreach ((int level, int over) in new[] { (101, 0), (102, 1) })
            {
                LevelData data = LevelDataHandler.Instance.CurrentLevel = LevelDataHandler.LoadLevelDataFromFirebase(level, 1);
                popup.Init();
                // For 101 (over 0) the time equals the limit and the hp equals the minimum, so all
                // three stars are kept. For 102 (over 1) the time is one second over and the hp
                // one point under, so only the first condition holds.
                popup.SetBonusFactor(data.TimeClearMapCons[0] + over, 1, (data.HpRemainCons[0] - over) / 100f);
                popup.Open();
            }
            Assert.All(Progress.GetLevelConsState(101, 1), s => Assert.Equal(ConditionState.Completed, s));
            Assert.Equal(new[] { ConditionState.Completed, ConditionState.NotCompleted, ConditionState.NotCompleted }, Progress.GetLevelConsState(102, 1));
        }

        [Fact]
        public void TheInsaneBossLevelOpensDifficultyFourEverywhereAndAnOlderDifficultyNothing()
        {
            Launch();
            Win(0, 1);
            OpenLevelsTo(110, LevelState.INSANE_DIFFICULTY_UNLOCKED);
            // Winning the boss level at difficulty 2 leaves level 101 at
            // INSANE_DIFFICULTY_UNLOCKED.
            Win(110, 2);
            Assert.Equal(LevelState.INSANE_DIFFICULTY_UNLOCKED, Progress.GetLevelState(101));

            // Winning it at difficulty 3 finishes every level from 101 to 110.
            Win(110, 3);

            Assert.All(Enumerable.Range(101, 10), id => Assert.Equal(LevelState.FINISHED_ALL_DIFFICULTY, Progress.GetLevelState(id)));
        }

        [Fact]
        public void TheGoldBonusAddsHealthKillsAndTheFirstClearTimeReached()
        {
            Launch();
            GoldRewardHandler bonus = GoldRewardHandler.Instance;

            // Health and kills add one percent each, and 60 seconds adds 30: 50 + 7 + 30 = 87.
            Assert.Equal(50 + 7 + 30, bonus.GetGoldBonusPercent(60, 7, 50));
            // The time bonus steps down: 61 seconds gives 15, 180 gives 5 and 181 gives nothing.
            Assert.Equal(15, bonus.GetGoldBonusPercent(61, 0, 0));
            Assert.Equal(5, bonus.GetGoldBonusPercent(180, 0, 0));
            Assert.Equal(0, bonus.GetGoldBonusPercent(181, 0, 0));
        }
    }
}
