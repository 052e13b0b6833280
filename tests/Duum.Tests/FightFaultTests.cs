using System;
using System.Linq;
using Enemies;
using GlobalData;
using Guns;
using Host;
using PlayerData;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Object = UnityEngine.Object;

namespace Duum.Tests
{
    /// <summary>Issue 16: faults seen in levels, bosses, items and revive, each job played through the host's input.</summary>
    public class FightFaultTests : LevelTest
    {
        private const string Revive = "UIGroup/Tk2dBundle/RevivePopUp/BuyRevivePopup/bg/";
        private const string Won = "UIGroup/Tk2dBundle/WinPopup";

        private static ItemInventory Items { get { return PlayerDataHandler.Instance.Data.ItemInventory; } }

        /// <summary>
        /// Only living tentacles are counted.
        /// </summary>
        private static Tentacle[] Tentacles { get { return Object.FindObjectsOfType<Tentacle>().Where(t => !t.IsDead).ToArray(); } }

        /// <summary>Turns to a point and holds fire until done (at most three seconds).</summary>
        private static void FireAt(Vector3 point, Func<bool> done)
        {
            Player.rotation = Quaternion.LookRotation(point - Camera.main.transform.position);
            Fire(true);
            WaitUntil(done, 3f);
            Fire(false);
        }

        /// <summary>From the menu, plays level 101 (an enemy of this damage now, one more much later) holding these items.</summary>
        private void PlayHolding(ItemType item, int quantity, int damage)
        {
            Menu();
            // The default items are created before the extra ones, and the damage is set once the
            // first enemy exists.
            Items.CreateDefaultItems();
            Items.AddItem(item, quantity);
            Play(OneNowOneLater());
            Enemy(0).Damage = damage;
        }

        /// <summary>Items 1 and 2: boss 302's tentacles stand on the ground, one pair at a time, are shot down, and go when the boss dies.</summary>
        [Fact]
        public void BossTentaclesRiseOnTheGroundOnePairAtATimeAreShotDownAndGoWhenTheBossDies()
        {
            // A second enemy at 60 s keeps a wave pending, so the boss's death doesn't end the
            // level within the test.
            Play(Wave((302, 1, 0, 0f, 0.01f, 1f, 1f), (101, 1, 1, 60f, 1f, 1f, 1f)));
            BaseEnemy boss = Enemy(0);
            WaitUntil(() => Tentacles.Length == 2, 25f);
            // The first pair stands at ground height, checked to two decimals.
            Assert.All(Tentacles, t => Assert.Equal(0f, t.transform.position.y, 2));
            foreach (Tentacle tentacle in Tentacles)
            {
                // a patch of terrain 4 high over where each tentacle rose: the next pair rises to it
                GameObject patch = new GameObject("Patch");
                // A default BoxCollider is a unit cube, so centred at 4.5 above it reaches from 4
                // to 5 high.
                patch.transform.position = tentacle.transform.position + Vector3.up * 4.5f;
                patch.AddComponent<BoxCollider>();
            }
            Tentacle first = Tentacles[0];
            FireAt(first.transform.position + Vector3.up * 1.5f, () => first.IsDead);
            GameHost.Wait(3.5f);
            Tentacle second = Assert.Single(Tentacles);
            // The boss's hit box stays off while any tentacle of the pair lives.
            Assert.False(boss.GetComponent<CapsuleCollider>().enabled);
            FireAt(second.transform.position + Vector3.up * 1.5f, () => second.IsDead);
            GameHost.Frames(1);
            Assert.True(boss.GetComponent<CapsuleCollider>().enabled);

            WaitUntil(() => Tentacles.Length == 2 && Shown(boss.name + "/WeakSpot"), 6f);
            Assert.All(Tentacles, t => Assert.Equal(4f, t.transform.position.y, 2));
            // IsDead is passed as the condition, so fire holds until the boss dies or three
            // seconds pass.
            FireAt(GameObject.Find(boss.name + "/WeakSpot").transform.position, boss.IsDead);
            int left = Bar("ShieldBar") + Bar("HealthBar");
            GameHost.Wait(4f);
            Assert.Empty(Tentacles);
            // Health and shield must not drop in the 4 s after the boss dies; its tentacles are
            // gone and harm nothing.
            Assert.Equal(left, Bar("ShieldBar") + Bar("HealthBar"));
        }

        /// <summary>Item 3: the aim goes up far enough to hit the final boss where it hovers.</summary>
        [Fact]
        public void TheFinalBossIsReachedByDraggingTheAimUpAndShot()
        {
            Play(Wave((401, 1, 0, 0f, 0.1f, 1f, 1f), (101, 1, 1, 60f, 1f, 1f, 1f)));
            BaseEnemy boss = Enemy(0);
            int full = boss.healthController.CurrentHP;
            // At most 20 tries: drag the aim up 20 each time and fire once, until the boss loses
            // any health.
            for (int i = 0; i < 20 && boss.healthController.CurrentHP == full; i++)
            {
                Assert.True(GameHost.Drag(Hud + "TouchPad", 0f, -20f));
                Fire(true);
                Fire(false);
                GameHost.Wait(0.5f);
            }
            Assert.True(boss.healthController.CurrentHP < full);
        }

        /// <summary>Item 4, the rule: each level's Normal waves, as the game loads them, against guns 111 and 212 at upgrade level 0.</summary>
        [Fact]
        public void AtNormalEveryLevelsEnemiesHoldUnderThreeQuartersOfWhatTheStartingGunsMagazinesDeal()
        {
            Launch();
            // Sums each starting gun's Ammo × Magazine × AttackPower at level 0 and allows 75%; a
            // gun of 30 × 4 × 20 adds 2400, allowing 1800 of it.
            float budget = 0.75f * new[] { 111, 212 }.Select(id => new GunCollectedData(id)).Sum(g => g.Ammo * g.Magazine * g.AttackPower);
            // Levels 101–110, 201–210 and 301–310.
            foreach (int id in Enumerable.Range(1, 3).SelectMany(chapter => Enumerable.Range(chapter * 100 + 1, 10)))
            {
                WaveInfo[] waves = LevelDataHandler.LoadLevelDataFromFirebase(id, 1).ListInfoWave;
                // Each entry adds number × round(the enemy's base hp × its hp scale).
                int health = waves.Sum(w => Enumerable.Range(0, w.enemyIDs.Length).Sum(i => w.numbers[i] * Mathf.RoundToInt(EnemyDataHandler.Instance.GetEnemyByID(w.enemyIDs[i]).hp * w.hpScales[i])));
                Assert.True(health < budget, "level " + id + ": " + health + " health, " + budget + " allowed");
            }
        }

        /// <summary>Item 4, played: level 110 is won with the starting guns and no extra magazine.</summary>
        [Fact]
        public void TheChapterOneBossLevelIsWonWithTheStartingGunsOwnMagazines()
        {
            Launch();
            Win(0, 1);
            OpenLevelsTo(110, 1);
            TapToPlay();
            Play();
            Assert.Equal(110, GameController.Instance.CurrentLevelData.ID);
            for (int i = 0; i < 1000 && !Shown(Won); i++)
            {
                BaseEnemy target = GameController.Instance.Enemies.OrderBy(e => Vector3.Distance(e.transform.position, Player.position)).FirstOrDefault();
                // "0/0" means this gun has nothing left, so the other starting gun is taken.
                if (HudText("AmmoPanel/Ammo") == "0/0")
                {
                    Click(Hud + "ActionButtons/BtnSwitch");
                    GameHost.Wait(0.7f);
                }
                // Fires only at the closest enemy, and only within 25 units.
                if (target != null && Vector3.Distance(target.transform.position, Player.position) < 25f)
                {
                    FireAt(target, 1f);
                }
                GameHost.Frames(4);
            }
            Assert.True(Shown(Won));
            NoExceptions();
        }

        /// <summary>Item 5: taps on the pistol (212) at its fire rate each fire.</summary>
        [Fact]
        public void EachTapAtASemiAutomaticGunsRateFires()
        {
            Play(OneNowOneLater());
            Click(Hud + "ActionButtons/BtnSwitch");
            GameHost.Wait(0.7f);
            Player.rotation = Quaternion.Euler(0f, 90f, 0f);
            for (int i = 0; i < 9; i++)
            {
                Fire(true);
                Fire(false);
                GameHost.Frames(9);
            }
            // The count matches only if each of the nine taps fired.
            Assert.Equal("3/48", HudText("AmmoPanel/Ammo"));
        }

        /// <summary>Item 6: a booster used while another runs adds its whole time.</summary>
        [Fact]
        public void ASecondAttackBoosterGivesItsWholeTime()
        {
            // Damage 0, so the enemy can't end the run while the booster times run.
            PlayHolding(ItemType.AttackBooster, 2, 0);
            const string Booster = Hud + "ItemOverlay/Slot1/AttackBooster(Clone)";
            Func<(float, Color)> boost = () => (Player.GetComponentInChildren<GunList>().weaponLists[0].AttackPower, At<UnityEngine.UI.Image>(Hud + "Crosshair/OuterRing").color);
            Click(Booster);
            GameHost.Wait(5f);
            Click(Booster);
            // One booster lasts 10 s, so two used 5 s apart must last 20 s: still on at 19.7 s and
            // off at 20.1 s.
            GameHost.Wait(14.7f);
            Assert.Equal((40f, Color.red), boost());
            GameHost.Wait(0.4f);
            Assert.Equal((20f, Color.white), boost());
        }

        /// <summary>Items 7 and 8: the HUD hides under the revive popup (no heal, no fire); one tap asks the store once, Continue loses once.</summary>
        [Fact]
        public void ADeadPlayersHudHidesUntilReviveAndOneTapBuysOnceAndLosesOnce()
        {
            // Damage 100000 kills at the first hit.
            PlayHolding(ItemType.Heal, 1, 100000);
            WaitUntil(() => Shown(Revive + "BuyButton"), 8f);
            // While the revive popup is up, HUD taps must not be taken, and the heal stays unused.
            Assert.False(GameHost.Click(Hud + "ItemOverlay/Slot2/Heal(Clone)"));
            Assert.False(GameHost.Hold(Hud + "ActionButtons/BtnFire", true));
            Assert.Equal(1, Items.GetItemByType(ItemType.Heal).Quantity);
            Click(Revive + "BuyButton");
            Assert.True(Shown(Hud + "ActionButtons/BtnFire"));

            WaitUntil(() => Shown(Revive + "BuyButton"), 3f);
            Click(Revive + "BuyButton");
            // Two taps on Buy must make only one store purchase request.
            Assert.Single(Engine.Log, line => line.StartsWith("Store: purchase of"));
            GameHost.Sounds();
            Click(Revive + "ContinueButton");
            Assert.Single(GameHost.Sounds().Split('\n'), line => line.StartsWith("sound sfx_lose"));
            NoExceptions();
        }

        /// <summary>Item 9: the effects volume saved in Settings holds after a relaunch.</summary>
        [Fact]
        public void TheSavedEffectsVolumeHoldsAfterARelaunch()
        {
            Menu();
            Click("MenuScene/BtnSetting");
            Assert.True(GameHost.Slide("MenuScene/SettingPanel/bg/SfxSlider", 0.3f));
            Click("MenuScene/SettingPanel/bg/CloseBtn");
            // Quitting and then Menu relaunches the game, so the volume must come from the save.
            GameHost.Quit();

            Menu();
            Play(OneNowOneLater());
            GameHost.Wait(0.5f);
            Fire(true);
            Fire(false);
            Assert.EndsWith("sound fire @0.3 (one shot)", GameHost.Sounds().Trim());
        }

        /// <summary>
        /// Item 10, and issue 20: level 203, played from the menu, brings the player's minion at its start; it kills an
        /// enemy that the player never shot, and its attack clip sends an event that the minion receives.
        /// </summary>
        [Fact]
        public void Level203BringsTheMinionWhichKillsAnEnemyAndReceivesItsAttackClip()
        {
            Launch();
            Win(0, 1);
            OpenLevelsTo(110, 1);
            OpenLevelsTo(203, 1);
            TapToPlay();
            Click("MenuScene/ChapterView/ChapterContainer/BtnNext");
            GameHost.Frames(20);
            Click("MenuScene/ChapterView/ChapterContainer/Worlds/World2/Unlocked/BtnExplore");
            Play();

            Assert.Equal(203, GameController.Instance.CurrentLevelData.ID);
            Assert.Single(GameController.Instance.PlayerMinions);
            // "1/" on the counter means one enemy dead, although the player never fired.
            WaitUntil(() => HudText("EnemyCount").StartsWith("1/"), 20f);
            // An animation event with no receiver would be logged, so the minion must receive its
            // attack clip's event.
            Assert.False(Logged("has no receiver"));
            NoExceptions();
        }
    }
}
