/*
 * Checks the rules behind the menu directly on the progress objects rather than through clicks:
 * treasure unlock times, the treasure requirement and modes, the generated treasure and endless
 * waves, and how rewards are routed by id. Every test calls Launch first so that Progress and the
 * singletons exist. Some then win levels, open levels or register assets to shape the data the
 * rule reads.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DataDefinitions;
using GlobalData;
using PlayerData;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Duum.Tests
{
    /// <summary>The rules the menu rests on: treasure unlocks and modes, endless generation, reward routing.</summary>
    public class MenuRulesTests : GameTest
    {
        [Fact]
        public void TreasureLevelsUnlockAtTheirHoursSixHoursApartAfterTheRequirement()
        {
            Launch();
            TreasureLevelData treasure = Progress.Treasure;

            // The next unlock is expected at 15:00 for a 10:30 start, and at 3:00 the next day for
            // a 21:00 start, so a start on the hour moves on six hours.
            Assert.Equal(new DateTime(2026, 5, 1, 15, 0, 0), treasure.GetNextUnlockTimeFrom(new DateTime(2026, 5, 1, 10, 30, 0)));
            Assert.Equal(new DateTime(2026, 5, 2, 3, 0, 0), treasure.GetNextUnlockTimeFrom(new DateTime(2026, 5, 1, 21, 0, 0)));
            // Level 109 at hardness 1 is not enough. Level 110 at hardness 1, or 103 at hardness
            // 2, meets the requirement.
            Assert.False(treasure.PlayerHasMetMinimumRequirementToPlayTreasureLevels(new LevelState(109, 1)));
            Assert.True(treasure.PlayerHasMetMinimumRequirementToPlayTreasureLevels(new LevelState(110, 1)));
            Assert.True(treasure.PlayerHasMetMinimumRequirementToPlayTreasureLevels(new LevelState(103, 2)));

            // One unlock uses up the right to unlock and makes the current treasure level
            // playable.
            Assert.True(treasure.CanUnlockNewTreasureLevel());
            treasure.UnlockNewTreasureLevelRandomly(110, 1);
            Assert.False(treasure.CanUnlockNewTreasureLevel());
            Assert.True(treasure.CanPlayCurrentTreasureLevel);
        }

        [Fact]
        public void EachNewTreasureModeDiffersFromTheLastAndTheBossFightTakesAReachedBossLevel()
        {
            Launch();
            TreasureLevelData treasure = Progress.Treasure;
            string last = null;
            // Eight unlocks in a row must each change the mode name, so no mode repeats back to
            // back; the first is compared against null.
            for (int i = 0; i < 8; i++)
            {
                treasure.UnlockNewTreasureLevelRandomly(205, 1);
                Assert.NotEqual(last, treasure.CurrentTreasureLevel.Name);
                last = treasure.CurrentTreasureLevel.Name;
            }

            WaveInfo[] bossFight = TreasureLevelDataFactory.GetGeneratedInfoWave(205, 1, TreasureLevelType.BossFight);
            // The boss fight must contain enemy 301, one of the 3xx ids this class treats as
            // bosses.
            Assert.Contains(301, bossFight.SelectMany(w => w.enemyIDs));
            WaveInfo[] sameMonster = TreasureLevelDataFactory.GetGeneratedInfoWave(205, 1, TreasureLevelType.SameMonster);
            // A same-monster level uses a single id throughout, taken from the first wave. It must
            // be a 1xx id, and never 104, 105 or 106.
            int only = sameMonster[0].enemyIDs[0];
            Assert.All(sameMonster.SelectMany(w => w.enemyIDs), id => Assert.Equal(only, id));
            Assert.Equal(1, only / 100);
            Assert.DoesNotContain(only, new[] { 104, 105, 106 });
        }

        [Fact]
        public void TheEndlessLevelSpawnsThePlayedNonBossEnemiesOverItsTime()
        {
            Launch();
            Win(0, 1);
            OpenLevelsTo(110, 1);
            // Index 1 of chapters and Level(1) together select level 202, which is opened before
            // the endless data is rebuilt.
            Progress.chapters[1].Level(1).UpdateLevelState(1);
            Progress.UpdateEndlessLevelData();

            LevelData endless = Progress.EndLess.EndlessLevelData;
            Assert.Equal(2017, endless.ID);
            // Endless is one wave with no 3xx boss ids, and its spawn times must already be in
            // ascending order.
            WaveInfo wave = Assert.Single(endless.ListInfoWave);
            Assert.DoesNotContain(wave.enemyIDs, id => id / 100 == 3);
            Assert.Equal(wave.spawnTimeValues.OrderBy(t => t), wave.spawnTimeValues);
            LevelData newest = GlobalData.LevelDataHandler.LoadLevelDataFromFirebase(110, 1);
            // The reward per enemy is derived from level 110, the newest played level: its first
            // mastery reward divided by its total enemy count.
            Assert.Equal(newest.MasteryPointRewards[0] / newest.ListInfoWave.Sum(w => w.TotalEnemy()), Progress.EndLess.LpRewardPerEnemy);
        }

        [Fact]
        public void TheEndlessLevelIsBuiltWhenNoPlayedEnemyIsAnEliteAndWhenALevelHasFewerPointsThanEnemies()
        {
            Launch();
            Win(0, 1);
            // the newest level, 101, with waves of normal enemies only (made here): an elite roll takes a normal one
            Engine.RegisterAsset(LevelDataHandler.GetWaveInfoFirebaseKey(101, 1), () => new TextAsset(
                "wave_no,spawn_time,enemy_id,number,spawning_gates,hp_scale,speed_scale,size_scale\n0,0,101,5,0,10,10,10\n0,2000,102,3,1,10,10,10"));
            // Level 101 now loads from the registered CSV: five 101s at time 0 and three 102s at
            // time 2000.
            LevelData newest = LevelDataHandler.LoadLevelDataFromFirebase(101, 1);
            EndlessLevel endless = new EndlessLevel();
            // Running on a task with a ten-second limit makes a build that never finishes fail
            // instead of hanging the run.
            Assert.True(Task.Run(() => endless.CalcEndlessLevelData(newest)).Wait(TimeSpan.FromSeconds(10)), "the endless level is never built");
            // Every generated id must come from the two ids actually played.
            Assert.All(endless.EndlessLevelData.ListInfoWave[0].enemyIDs, id => Assert.InRange(id, 101, 102));

            // 105 points over 200 enemies: a kill still gives a point, and the wave holds the most points' worth
            newest.ListInfoWave = new[] { new WaveInfo { enemyIDs = new[] { 101 }, numbers = new[] { 200 } } };
            endless.CalcEndlessLevelData(newest);
            // 105 divided by 200 is below one, yet each kill is expected to give 1 point, and the
            // wave is sized to MaxMPReward enemies.
            Assert.Equal(1, endless.LpRewardPerEnemy);
            Assert.Equal(EndlessLevel.MaxMPReward, endless.EndlessLevelData.ListInfoWave[0].TotalEnemy());
        }

        [Fact]
        public void RewardsGoByIdRangeBoxesGunsToTheBoxSignalThenTheItemsAreShown()
        {
            Launch();
            int[] boxes = null;
            // The listener records the box ids and invokes the callback so the reward flow goes on
            // to show the other items.
            SignalManager.Instance.openBoxSignal.AddListener(p =>
            {
                boxes = p.boxIds;
                p.callback.Invoke();
            });
            // Ids below 1000 are boxes, 1000 is gold, 1002 is the heal item and 10000 is mastery
            // points.
            RewardTools.CollectRewards(new[]
            {
                new BoxElement { id = 2, quantity = 2 },
                new BoxElement { id = 1000, quantity = 300 },
                new BoxElement { id = 1002, quantity = 2 },
                new BoxElement { id = 10000, quantity = 50 }
            });

            // A quantity of 2 for box 2 reaches the signal as two entries of that id.
            Assert.Equal(new[] { 2, 2 }, boxes);
            Assert.Equal(300, GoldHelper.GetCurrentGold());
            Assert.Equal(2, PlayerDataHandler.Instance.Data.ItemInventory.GetItemByType(ItemType.Heal).Quantity);
            Assert.Equal(50, Progress.MasteryPoint);
            // The popup lists gold first and mastery points third. The boxes went to the signal,
            // so there is no fourth item.
            Assert.Equal("300", TextAt("ReceiveRewardPopup(Clone)/Items/Item1/Quantity"));
            Assert.Equal("50", TextAt("ReceiveRewardPopup(Clone)/Items/Item3/Quantity"));
            Assert.False(Shown("ReceiveRewardPopup(Clone)/Items/Item4"));
        }
    }
}
