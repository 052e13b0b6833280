/*
 * Checks the launch path. A first launch builds default player data, loads every config and
 * reaches SplashScreen. A later launch reads the Save.duum written at quit instead of creating
 * data. Level data loaded by id must match its CSV wave by wave.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GlobalData;
using Host;
using PlayerData;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Duum.Tests
{
    /// <summary>Issue 2: the game boots from its first screen, creates or loads the save, loads its data.</summary>
    public class BootTests : GameTest
    {
        [Fact]
        public void FirstLaunchCreatesFreshDataLoadsEveryConfigAndGoesOnToTheSplashScreen()
        {
            Launch();

            PlayerData.PlayerData data = PlayerDataHandler.Instance.Data;
            // Fresh data equips 111 and 212, starts in chapter 1 and unlocks level 0 on normal
            // difficulty.
            Assert.Equal(new[] { 111, 212 }, data.GunInventory.GetAllEquippedGunIds());
            Assert.Equal(1, data.PlayerProgress.CurrentChapter);
            Assert.Equal(0, data.PlayerProgress.GetNewestLevel().LevelID);
            Assert.Equal(LevelState.NORMAL_DIFFICULTY_UNLOCKED, data.PlayerProgress.GetLevelState(0));
            Assert.Contains(212, GunDataHandler.Instance.Config.GetAllGuns());
            Assert.NotEmpty(ShopDataHandler.Instance.Config.GetProductsByType(ShopProductType.Gun));
            Assert.True(LootBoxDataHandler.Instance.Config.GetLpThreshold(0) > 0);
            Assert.NotNull(EnemyDataHandler.Instance.GetEnemyByID(101));
            Assert.NotNull(EventDataHandler.Instance.Subcription);
            // The log line shows the create branch ran rather than a load.
            Assert.True(Logged("There is no existing player data, creating one."));
            Assert.Equal("SplashScreen", SceneManager.GetActiveScene().name);
            NoExceptions();
        }

        [Fact]
        public void SecondLaunchLoadsTheSaveWithWhatChangedBeforeQuit()
        {
            Launch();
            PlayerDataHandler.Instance.Data.ItemInventory.AddItem(ItemType.Gold, 750);
            PlayerDataHandler.Instance.Data.GunInventory.EquipGun(121);
            GameHost.Quit();
            // The quit is what writes Save.duum under DataDir; the second Launch must find it.
            Assert.True(File.Exists(Path.Combine(DataDir, "Save.duum")));

            Launch();

            PlayerData.PlayerData data = PlayerDataHandler.Instance.Data;
            Assert.True(Logged("is loaded from file"));
            // Both log checks are needed: the load message must appear and the create message must
            // not.
            Assert.False(Logged("creating one"));
            Assert.Equal(750, data.ItemInventory.GetItemByType(ItemType.Gold).Quantity);
            Assert.Equal(new[] { 212, 121 }, data.GunInventory.GetAllEquippedGunIds());
            Assert.Equal(3, data.PlayerProgress.chapters.Length);
            NoExceptions();
        }

        [Fact]
        public void LevelDataComesWithItsWavesFromTheCsv()
        {
            Launch();

            LevelData level = LevelDataHandler.LoadLevelDataFromFirebase(101, 1);

            Assert.Equal(101, level.ID);
            Assert.Equal(1, level.currentHardness);
            // Hardness 1 is compared with the _Normal file of level 101.
            List<Dictionary<string, object>> rows = CSVReader.Read("Data/Chapters/Chapter1/Level101/LevelConfig_Normal");
            Assert.True(level.ListInfoWave.Length > 1);
            for (int wave = 0; wave < level.ListInfoWave.Length; wave++)
            {
                // The (int) casts need CSVReader to give boxed ints for these columns; any other
                // type throws InvalidCastException. Rows keep file order within each wave_no.
                Dictionary<string, object>[] waveRows = rows.Where(r => (int)r["wave_no"] == wave).ToArray();
                WaveInfo info = level.ListInfoWave[wave];
                Assert.Equal(waveRows.Select(r => (int)r["enemy_id"]), info.enemyIDs);
                Assert.Equal(waveRows.Select(r => (int)r["number"]), info.numbers);
                // spawn_time is divided by 1000 (2500 gives 2.5), and hp_scale by 10 (15 gives
                // 1.5).
                Assert.Equal(waveRows.Select(r => (int)r["spawn_time"] / 1000f), info.spawnTimeValues);
                Assert.Equal(waveRows.Select(r => (int)r["hp_scale"] / 10f), info.hpScales);
                Assert.Equal(waveRows.Select(r => (int)r["spawning_gates"]), info.spawningGates);
            }
        }
    }
}
