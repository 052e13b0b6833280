/*
 * Plays levels through the host and checks what the player would see: each test builds its waves
 * and guns, enters the level from the menu, advances game time with GameHost.Wait or Frames, then
 * reads HUD texts, bars, GameController's enemy list and the scene graph. Every test gets a fresh
 * data folder from GameTest's constructor, and Dispose resets Engine. State such as
 * GameController.Instance, GameController.death_count, Time.timeScale and Engine.Exceptions is
 * static and shared, which is why the assembly turns off parallel tests.
 */
using System.IO;
using System.Linq;
using ApplicationCore.Singletons;
using Enemies;
using GlobalData;
using Guns;
using Host;
using PlayerData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Duum.Tests
{
    /// <summary>Issue 8: a level is played from the menu's play button: waves, guns, aim, enemies, pause, its end.</summary>
    public class GameplayTests : LevelTest
    {
        [Fact]
        public void TheLevelLoadsWithTheEquippedGunsTheHudAndTheTimer()
        {
            Menu();
            // Upgraded before Play, so gun 111 reads 32/96 in the level; the unupgraded 111 in the
            // switch test shows a reserve of 90.
            GunInventoryTools.UpgradeGun(111);
            Play();

            Assert.Equal("C1Terrain0", ActiveScene);
            Assert.True(SceneManager.GetSceneByName("GameplayLogic").IsValid());
            // Guns 111 and 212 are equipped in that order, and only the first one's hands are
            // active at the start.
            Assert.Equal(new[] { 111, 212 }, Player.GetComponentInChildren<GunList>().weaponLists.Select(g => g.gunID));
            Assert.Equal("32/96", HudText("AmmoPanel/Ammo"));
            Assert.True(Shown("Player/Camera/Guns/Gun111(Clone)/Hands"));
            Assert.False(Shown("Player/Camera/Guns/Gun212(Clone)/Hands"));
            Assert.Equal(100, Bar("HealthBar"));
            Assert.Equal(100, Bar("ShieldBar"));
            // The total is summed over every wave, not just the first, so the counter starts at
            // "0/N" for the whole level.
            int total = LevelDataHandler.Instance.CurrentLevel.ListInfoWave.Sum(w => w.TotalEnemy());
            Assert.Equal("0/" + total, HudText("EnemyCount"));
            GameHost.Wait(2f);
            // Two seconds of game time read as minutes and seconds, "0:02".
            Assert.Equal("0:02", HudText("TimePanel/Time"));
            NoExceptions();
        }

        [Fact]
        public void WavesComeAtTheirGatesAndTimesScaledAndOneAfterAnother()
        {
            // The entries hold 2 + 1 enemies in the first wave and 1 in the second, which gives
            // the "0/4" below.
            Play(Wave((102, 2, 1, 0f, 1.5f, 2f, 1.2f), (103, 1, 2, 2f, 1f, 1f, 1f)), Wave((101, 1, 3, 0f, 1f, 1f, 1f)));

            Assert.Equal("0/4", HudText("EnemyCount"));
            // Only the first entry's two enemies are out at once; the 103 entry comes out between
            // 1.8 s and 2.1 s, as the waits below check.
            Assert.Equal(2, GameController.Instance.Enemies.Count);
            BaseEnemy first = Enemy(0);
            Assert.True(Vector3.Distance(first.transform.position, new Vector3(-10f, 0f, 25f)) < 2f);
            // These three values come from the first entry's numbers: 150 HP, move speed 7 and
            // scale 1.2.
            Assert.Equal(150, first.healthController.CurrentHP);
            Assert.Equal(7f, first.MoveSpeed);
            Assert.Equal(1.2f, first.transform.localScale.x);

            GameHost.Wait(1.8f);
            Assert.Equal(2, GameController.Instance.Enemies.Count);
            GameHost.Wait(0.3f);
            Assert.Equal(3, GameController.Instance.Enemies.Count);
            // The later enemy comes out at the other gate, mirrored across x from the first one's
            // (-10, 0, 25).
            Assert.True(Vector3.Distance(Enemy(2).transform.position, new Vector3(10f, 0f, 25f)) < 2f);

            // The loop runs over a copy, because each HealthShutdown removes its enemy from
            // Enemies right away, as the Empty check shows.
            foreach (BaseEnemy enemy in GameController.Instance.Enemies.ToArray())
            {
                enemy.healthController.HealthShutdown();
            }
            Assert.Empty(GameController.Instance.Enemies);
            // The next wave needs one more frame to start; after it, the first enemy is the second
            // wave's 101, and three of the four are counted as killed.
            GameHost.Frames(1);
            Assert.Equal(101, Enemy(0).enemyId);
            Assert.Equal("3/4", HudText("EnemyCount"));
        }

        [Fact]
        public void HeldFireKillsAnEnemyThatIsCountedScoredAndPooled()
        {
            Play(OneNowOneLater());
            BaseEnemy enemy = Enemy(0);
            GameHost.Wait(3f);

            FireAt(enemy, 3f);

            Assert.True(enemy.IsDead());
            Assert.Equal("1/2", HudText("EnemyCount"));
            // The score is a private field read through Inspector; one kill is worth 2 here.
            Assert.Equal(2, Inspector.Get(GameController.Instance, "score"));
            Assert.Equal("1 Kills", HudText("Combo/Kills"));
            Assert.DoesNotContain(enemy, GameController.Instance.Enemies);
            // An ordinary hit of gun 111 shows a damage number of "20".
            Assert.Contains(Object.FindObjectsOfType<DamageEffect>(), d => d.GetComponentInChildren<tk2dTextMesh>().text == "20");
            GameHost.Wait(1.2f);
            // After 1.2 s the dead enemy is not destroyed but deactivated and moved under the
            // "ObjectPool" object.
            Assert.False(enemy.gameObject.activeSelf);
            Assert.Equal("ObjectPool", enemy.transform.parent.name);
            NoExceptions();
        }

        [Fact]
        public void TheMagazineReloadsByItselfOrOnTheButtonAndBoughtClipsAddMagazines()
        {
            Menu();
            // The bought clip adds a magazine to gun 111's reserve: 30/120 instead of 30/90.
            DataSaveThem.BuyExntendClip(111);
            Play(OneNowOneLater());
            Player.rotation = Quaternion.Euler(0f, 90f, 0f);
            Assert.Equal("30/120", HudText("AmmoPanel/Ammo"));

            Fire(true);
            GameHost.Wait(1f);
            // One second of held fire spends 8 rounds, 30 down to 22.
            Assert.Equal("22/120", HudText("AmmoPanel/Ammo"));
            GameHost.Wait(2.9f);
            Fire(false);
            // After 3.9 s in all, the magazine is empty and nothing has been reloaded yet.
            Assert.Equal("0/120", HudText("AmmoPanel/Ammo"));
            GameHost.Wait(1.7f);
            Assert.Equal("0/120", HudText("AmmoPanel/Ammo"));
            GameHost.Wait(0.2f);
            // The automatic reload ends between 1.7 s and 1.9 s after the magazine emptied, and a
            // whole magazine of 30 moves from the reserve, 120 to 90.
            Assert.Equal("30/90", HudText("AmmoPanel/Ammo"));

            // Even on a full magazine a tap takes a new one from the reserve: 90 goes to 60, then
            // 30, then 0.
            for (int magazine = 3; magazine >= 1; magazine--)
            {
                Click(Hud + "ActionButtons/BtnReload");
                GameHost.Wait(1.9f);
                Assert.Equal("30/" + 30 * (magazine - 1), HudText("AmmoPanel/Ammo"));
            }
            // on the last magazine there is nothing to reload: its rounds are kept
            Click(Hud + "ActionButtons/BtnReload");
            // This waits longer than the 1.9 s a reload takes, so an unfinished reload cannot pass
            // the check.
            GameHost.Wait(2f);
            Assert.Equal("30/0", HudText("AmmoPanel/Ammo"));
        }

        [Fact]
        public void SwitchBringsOutTheOtherGunWithItsOwnAmmo()
        {
            Play(OneNowOneLater());
            Fire(true);
            GameHost.Wait(0.5f);
            // Half a second of fire on gun 111 leaves 26 rounds, which are checked again after
            // switching back.
            Fire(false);

            Click(Hud + "ActionButtons/BtnSwitch");
            GameHost.Wait(0.7f);

            Assert.True(Shown("Player/Camera/Guns/Gun212(Clone)/Hands"));
            Assert.False(Shown("Player/Camera/Guns/Gun111(Clone)/Hands"));
            // Gun 212 has its own 12/48, and a press and release in the same step fires a single
            // round, leaving 11/48.
            Assert.Equal("12/48", HudText("AmmoPanel/Ammo"));
            Fire(true);
            Fire(false);
            Assert.Equal("11/48", HudText("AmmoPanel/Ammo"));

            Click(Hud + "ActionButtons/BtnSwitch");
            GameHost.Wait(0.7f);
            // Gun 111 comes back with the 26 rounds it had, not a refilled magazine.
            Assert.Equal("26/90", HudText("AmmoPanel/Ammo"));

            // a second tap while the switch plays makes no second switch
            Click(Hud + "ActionButtons/BtnSwitch");
            Click(Hud + "ActionButtons/BtnSwitch");
            GameHost.Wait(1.5f);
            // Gun 111 was out before the two taps, so 212 being shown means only the first tap
            // switched.
            Assert.True(Shown("Player/Camera/Guns/Gun212(Clone)/Hands"));
            Assert.False(Shown("Player/Camera/Guns/Gun111(Clone)/Hands"));
        }

        [Fact]
        public void AnEnemyInRangeHitsAtItsRateThroughTheShieldUntilThePlayerDies()
        {
            Play(OneNowOneLater());
            BaseEnemy enemy = Enemy(0);
            GameHost.Wait(2f);
            // After 2 s the enemy is still outside its attack range, and the shield is full.
            Assert.True(Vector3.Distance(enemy.transform.position, Player.position) > enemy.AttackRange);
            Assert.Equal(100, Bar("ShieldBar"));

            GameHost.Wait(3f);
            Assert.True(Vector3.Distance(enemy.transform.position, Player.position) < enemy.AttackRange);
            // The hits are counted as shield lost divided by damage per hit, e.g. a shield at 80
            // with Damage 10 gives 2 hits.
            int hits = (100 - Bar("ShieldBar")) / enemy.Damage;
            Assert.InRange(hits, 1, 3);
            Assert.True(At<Image>(Hud + "HarmEffect/Effect").enabled);
            GameHost.Wait(2f);
            // Two more seconds add one or two hits, which bounds the attack rate, and health stays
            // full while the shield takes the damage.
            Assert.InRange((100 - Bar("ShieldBar")) / enemy.Damage - hits, 1, 2);
            Assert.Equal(100, Bar("HealthBar"));

            // One hit now empties the shield and takes half the health, e.g. a shield of 70 and
            // PlayerHP 100 give Damage 120: 70 to the shield and 50 to health.
            enemy.Damage = Bar("ShieldBar") + Progress.PlayerHP / 2;
            GameHost.Wait(1f);
            Assert.Equal(0, Bar("ShieldBar"));
            Assert.Equal(50, Bar("HealthBar"));
            GameHost.Wait(1f);
            // The second hit at that damage kills the player: the static death count goes to 1 and
            // the revive popup opens.
            Assert.Equal(0f, Player.GetComponent<AttackTarget>().HealthPercent);
            Assert.Equal(1, GameController.death_count);
            Assert.True(Shown("UIGroup/Tk2dBundle/RevivePopUp/BuyRevivePopup"));
        }

        [Fact]
        public void DraggingTheTouchPadTurnsWithinLimitsSlowerOverATargetAndFiringWidensTheCrosshair()
        {
            Play(OneNowOneLater());
            float speed = PlayerDataHandler.Instance.Data.Config.Sensitivity;
            Assert.True(GameHost.Drag(Hud + "TouchPad", 50f, 0f));
            // The yaw is the drag times Sensitivity times 0.6 / 30, e.g. a sensitivity of 3 turns
            // a 50-unit drag into 3 degrees, checked to 2 decimals.
            Assert.Equal(50f * speed * 0.6f / 30f, Player.eulerAngles.y, 2);
            Assert.True(GameHost.Drag(Hud + "TouchPad", 0f, 2000f));
            Assert.True(GameHost.Drag(Hud + "TouchPad", -2000f, 0f));
            // Very long drags stop at a pitch of 20 and a yaw of -60; eulerAngles.y reads that as
            // 300, hence the minus 360.
            Assert.Equal(new Vector2(20f, -60f), new Vector2(Player.eulerAngles.x, Player.eulerAngles.y - 360f));

            AimAt(Enemy(0));
            GameHost.Wait(1.5f);
            // The aim is taken again after the wait, because the enemy has moved in the meantime.
            AimAt(Enemy(0));
            GameHost.Frames(1);
            Assert.True(Shown(Hud + "Crosshair/Hit"));
            float before = Player.eulerAngles.y;
            Assert.True(GameHost.Drag(Hud + "TouchPad", 10f, 0f));
            // Over a target the same formula turns at half the sensitivity.
            Assert.Equal(10f * speed / 2f * 0.6f / 30f, Player.eulerAngles.y - before, 2);

            Fire(true);
            GameHost.Frames(10);
            Fire(false);
            Transform crosshair = GameObject.Find(Hud + "Crosshair").transform;
            Assert.True(crosshair.localScale.x > 1.2f);
            GameHost.Wait(2f);
            // Ten frames of fire widen the crosshair beyond a scale of 1.2, and two seconds later
            // it is back at exactly 1.
            Assert.Equal(1f, crosshair.localScale.x);
        }

        [Fact]
        public void PauseStopsTheTimeContinueSavesAndMenuLeavesTheLevel()
        {
            Menu();
            PlayerPrefs.SetInt("firstTangGold", 1);
            Play(OneNowOneLater());
            GameHost.Wait(1f);

            Click(Hud + "BtnPause/Button");
            // The pause sets the time scale to 0 and hides the timer.
            Assert.Equal(0f, Time.timeScale);
            Assert.False(Shown(Hud + "TimePanel"));
            Vector3 enemyAt = Enemy(0).transform.position;
            GameHost.Wait(3f);
            // Three seconds of host time pass while paused, but the enemy does not move.
            Assert.Equal(enemyAt, Enemy(0).transform.position);
            // The save is deleted so that its return proves Continue wrote it again.
            File.Delete(Path.Combine(DataDir, "Save.duum"));

            Click("UIGroup/Tk2dBundle/PausePopup/BtnContinue");
            Assert.Equal(1f, Time.timeScale);
            // The paused seconds are not counted: the timer still reads the one second played.
            Assert.Equal("0:01", HudText("TimePanel/Time"));
            Assert.True(File.Exists(Path.Combine(DataDir, "Save.duum")));

            Click(Hud + "BtnPause/Button");
            Click("UIGroup/Tk2dBundle/PausePopup/BtnMenu");
            GameHost.Frames(3);
            Assert.Equal("MenuScreen", ActiveScene);
            // Leaving for the menu from the pause also puts the time scale back to 1.
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void MusicAndShotsPlayAtTheSettingsVolumes()
        {
            Menu();
            Click("MenuScene/BtnSetting");
            Assert.True(GameHost.Slide("MenuScene/SettingPanel/bg/MusicSlider", 0.4f));
            Assert.True(GameHost.Slide("MenuScene/SettingPanel/bg/SfxSlider", 0.5f));
            Click("MenuScene/SettingPanel/bg/CloseBtn");
            Play(OneNowOneLater());
            GameHost.Wait(0.5f);
            Fire(true);
            Fire(false);

            StringWriter output = new StringWriter();
            GameHost.Execute("sounds", output);
            string[] sounds = output.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
            // The volumes set on the menu's sliders carry over into the level.
            Assert.Contains("sound music_battle @0.4", sounds);
            Assert.Equal("sound fire @0.5 (one shot)", sounds.Last());
            output = new StringWriter();
            GameHost.Execute("sounds", output);
            // A second "sounds" prints nothing, so each call drains the sounds played since the
            // one before.
            Assert.Equal(string.Empty, output.ToString());
        }

        [Fact]
        public void ACriticalHitMultipliesTheDamageAndARocketHurtsAllWithinItsRadius()
        {
            Menu();
            // A 100 critical chance on gun 111's config makes every shot of it critical.
            SingletonMonoBehaviour<GunDataHandler>.Instance.Config.GetGun(111).criticalChance = 100f;
            Play(Wave((101, 1, 0, 0f, 10f, 0f, 1f)), Wave((101, 2, 0, 0f, 1f, 0f, 1f), (101, 1, 1, 0f, 1f, 0f, 1f)));
            GameHost.Wait(0.5f);
            AimAt(Enemy(0));
            Fire(true);
            Fire(false);
            GameHost.Wait(0.6f);
            // One critical hit takes 800 HP down to 770 and shows "30" in red, where an ordinary
            // hit shows "20".
            Assert.Equal(770, Enemy(0).healthController.CurrentHP);
            tk2dTextMesh number = Object.FindObjectOfType<DamageEffect>().GetComponentInChildren<tk2dTextMesh>();
            Assert.Equal(("30", Color.red), (number.text, number.color));
            // Quit ends this run so that the test can enter the menu and a level again.
            GameHost.Quit();

            Menu();
            GunInventoryTools.AddGun(311);
            GunInventoryTools.EquipGun(311);
            GunInventoryTools.EquipGun(111);
            Play(Wave((101, 2, 0, 0f, 1f, 0f, 1f), (101, 1, 1, 0f, 1f, 0f, 1f)));
            GameHost.Wait(1f);
            BaseEnemy far = Enemy(2);
            AimAt(Enemy(0));
            Fire(true);
            Fire(false);
            GameHost.Wait(1f);
            Assert.Equal("2/3", HudText("EnemyCount"));
            Assert.Equal(new[] { far }, GameController.Instance.Enemies);
            // The two near enemies die from the one shot, while the far one keeps its full 80 HP,
            // a tenth of the 800 that the 10f entry above started with.
            Assert.Equal(80, far.healthController.CurrentHP);
        }

        [Fact]
        public void KillingEveryWaveWinsTheLevel()
        {
            Play(Wave((101, 1, 0, 0f, 1f, 1f, 1f)));

            FireAt(Enemy(0), 3f);
            GameHost.Frames(1);

            // With the only wave killed, the win popup shows one frame later and level 102's state
            // becomes 1.
            Assert.True(Shown("UIGroup/Tk2dBundle/WinPopup"));
            Assert.Equal(1, Progress.GetLevelState(102));
            NoExceptions();
        }
    }
}
