/*
 * Plays bosses, special enemies, minions, items and revives through the host, with waves built
 * from tuples. Each test checks the shield and health bars, hit points, timeScale and popups. The
 * class is also an IMessageHandler: Handler keeps the data of the last message. The boss test
 * subscribes it to tutorial events to see what opening the weak spot sends. Shield and Items read
 * fresh state on every access.
 */
using Host.Scenes;
using System.IO;
using System.Linq;
using ApplicationCore.Singletons;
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
    /// <summary>Issue 9: bosses, special enemies, the player's minions, items in fight and revive.</summary>
    public class FightTests : LevelTest, IMessageHandler
    {
        /// <summary>
        /// Prefix of the revive popups; BuyRevivePopup and RevivePopup are its children.
        /// </summary>
        private const string Revive = "UIGroup/Tk2dBundle/RevivePopUp/";
        /// <summary>
        /// Null until a subscribed message arrives; then it holds that message's data.
        /// </summary>
        private int[] tutorialMessage;

        public void Handler(DuumMessage message) { tutorialMessage = message.data; }

        /// <summary>
        /// One enemy of this id from gate 0 at time 0, with hp scaled by hp and the other scales
        /// left at 1.
        /// </summary>
        private static WaveInfo One(int id, float hp = 1f) { return Wave((id, 1, 0, 0f, hp, 1f, 1f)); }

        private static int Shield { get { return Bar("ShieldBar"); } }

        private static ItemInventory Items { get { return PlayerDataHandler.Instance.Data.ItemInventory; } }

        [Fact]
        public void ABossCastsItsSkillsInTurnOpensItsWeakSpotAndDies()
        {
            // A 0.1 hp scale keeps the boss short enough to kill within the test's waits.
            Play(One(301, 0.1f));
            BaseEnemy boss = Enemy(0);
            // Subscribed after spawn, so only messages sent during the fight are caught.
            DuumEventManager.Instance.AddSubcriber(DuumMessageType.OnTutorialEventFire, this);
            Assert.True(Vector3.Distance(boss.transform.position, new Vector3(0f, 0f, 30f)) < 1f);
            Assert.True(Shown(Hud + "BossHealthBar"));

            // The first skill takes the shield from 100 to 80, and the second from 80 to 70.
            WaitUntil(() => Shield < 100, 15f);
            Assert.Equal(80, Shield);
            WaitUntil(() => Shield < 80, 3f);
            Assert.Equal(70, Shield);
            // Two HarmableEnemyBullet children mark the charge phase. The weak spot shows then,
            // and the tutorial event carries {1000}.
            WaitUntil(() => boss.GetComponentsInChildren<HarmableEnemyBullet>().Length == 2, 3f);
            Assert.True(Shown(boss.name + "/WeakSpot"));
            Assert.Equal(new[] { 1000 }, tutorialMessage);

            AimAt(boss);
            // Aims from the camera at the weak spot itself rather than at the boss body.
            Player.rotation = Quaternion.LookRotation(GameObject.Find(boss.name + "/WeakSpot").transform.position - Camera.main.transform.position);
            Fire(true);
            Fire(false);
            GameHost.Wait(0.3f);
            // One shot at the weak spot leaves the boss at 90 hp.
            Assert.Equal(90, boss.healthController.CurrentHP);

            FireAt(boss, 15f);
            Assert.True(boss.IsDead());
            GameHost.Frames(2);
            Assert.True(Shown("UIGroup/Tk2dBundle/WinPopup"));
        }

        [Fact]
        public void ThePowerBallHitsForTenAndFifteenForEachChargeLeftAndTentaclesMustBothDie()
        {
            Play(One(301));
            BaseEnemy boss = Enemy(0);
            WaitUntil(() => boss.GetComponentsInChildren<HarmableEnemyBullet>().Length == 2, 25f);
            // 40 harm to one of the two charges, so one fewer remains when the ball is thrown.
            boss.GetComponentsInChildren<HarmableEnemyBullet>()[0].TakeHarm(40, 0f, false);
            GameHost.Frames(1);
            int shield = Shield;
            WaitUntil(() => Object.FindObjectsOfType<HarmPlayerWhenCollide>().Any(b => b.name.StartsWith("PowerBall")), 6f);
            WaitUntil(() => Shield < shield - 20, 3f);
            // The ball's hit is expected to take 20 and then 25 more, 45 in all, from the shield
            // read before it, with no charges left afterwards.
            Assert.Equal(shield - 20 - 25, Shield);
            Assert.Empty(boss.GetComponentsInChildren<HarmableEnemyBullet>());
            // Quits so that boss 302 starts in a fresh game.
            GameHost.Quit();

            Play(One(302));
            boss = Enemy(0);
            Collider hitBox = boss.GetComponent<CapsuleCollider>();
            WaitUntil(() => Object.FindObjectsOfType<Tentacle>().Length == 2, 25f);
            // The boss's capsule hit box is off while its tentacles stand.
            Assert.False(hitBox.enabled);
            Tentacle[] tentacles = Object.FindObjectsOfType<Tentacle>();
            tentacles[0].TakeHarm(200, 0f, false);
            GameHost.Frames(2);
            // One dead tentacle is not enough; the hit box opens only when both are down.
            Assert.False(hitBox.enabled);
            tentacles[1].TakeHarm(200, 0f, false);
            GameHost.Frames(2);
            Assert.True(hitBox.enabled);
            // With the tentacles down, the animator is set to its strong hit.
            Assert.True(boss.GetComponent<Animator>().GetBool("UseStrongHit"));

            WaitUntil(() => Object.FindObjectsOfType<Tentacle>().Length == 2, 10f);
            WaitUntil(() => Object.FindObjectsOfType<Tentacle>().All(t => t.IsDead), 9f);
            // A new pair rises and dies, and the hit box stays enabled.
            Assert.True(hitBox.enabled);
        }

        [Fact]
        public void SpecialEnemiesExplodeFallInSpawnOnLandingSplitAndSink()
        {
            Play(Wave((202, 1, 0, 0f, 1f, 1f, 1f), (202, 1, 1, 0f, 1f, 0f, 1f), (204, 1, 2, 0f, 0.1f, 0f, 1f), (101, 1, 3, 60f, 1f, 1f, 1f)));
            BaseEnemy near = Enemy(0), far = Enemy(1), sinker = Enemy(2);
            // Killed away from the player, this exploder leaves the shield at 100 and is
            // deactivated.
            far.healthController.HealthShutdown();
            GameHost.Frames(2);
            Assert.Equal(100, Shield);
            Assert.False(far.gameObject.activeSelf);
            WaitUntil(() => Vector3.Distance(near.transform.position, Player.position) < 3f, 8f);
            near.healthController.HealthShutdown();
            GameHost.Frames(2);
            // Killed within 3 units, the near exploder takes exactly its Damage from the shield.
            Assert.Equal(100 - near.Damage, Shield);

            // A kinematic rigidbody is added before the sinker dies; it must sink below −0.5
            // within 1.5 seconds, vanish 2 seconds later, and keep the rigidbody.
            sinker.gameObject.AddComponent<Rigidbody>().isKinematic = true;
            sinker.healthController.HealthShutdown();
            GameHost.Wait(1.5f);
            Assert.True(sinker.transform.position.y < -0.5f);
            GameHost.Wait(2f);
            Assert.False(sinker.gameObject.activeSelf);
            Assert.True(sinker.GetComponent<Rigidbody>() != null, "the pooled enemy's own rigidbody is kept");

            // Spawned 8 units up; half a second later it must be between 0.5 and 8, still falling.
            BaseEnemy faller = GameController.Instance.EnemyFactory.SpawnChildEnemy(201, new ScaledField(1f, 1f, 1f), new Vector3(0f, 8f, 20f), Quaternion.identity).GetComponent<BaseEnemy>();
            GameHost.Wait(0.5f);
            Assert.True(faller.transform.position.y > 0.5f && faller.transform.position.y < 8f);
            // The rigidbody turning kinematic marks the landing, which must happen at a height
            // between −0.5 and 0.
            WaitUntil(() => faller.GetComponent<Rigidbody>().isKinematic, 3f);
            Assert.InRange(faller.transform.position.y, -0.5f, 0f);
            WaitUntil(() => Vector3.Distance(faller.transform.position, Player.position) < faller.AttackRange, 8f);

            int count = GameController.Instance.Enemies.Count;
            Object.Instantiate(GameplayPrefabs.Load<GameObject>("Lander"), new Vector3(5f, 3f, 15f), Quaternion.identity);
            // A Lander adds two enemies within 2 seconds.
            WaitUntil(() => GameController.Instance.Enemies.Count == count + 2, 2f);
            Object.Instantiate(GameplayPrefabs.Load<GameObject>("Split"), new Vector3(5f, 20f, 15f), Quaternion.identity);
            GameHost.Wait(0.6f);
            // The Split dropped from height 20 leaves three harmful pieces and no SplitItem within
            // 0.6 seconds.
            Assert.Equal(3, Object.FindObjectsOfType<HarmPlayerWhenCollide>().Length);
            Assert.Empty(Object.FindObjectsOfType<SplitItem>());
        }

        [Fact]
        public void AMinionGoesForTheClosestEnemyAndWandersWhenNoneIsNear()
        {
            Menu();
            Click("MenuScene/ChapterView/ChapterContainer/Worlds/World1/Unlocked/BtnExplore");
            // Sets the current level's private timeline field to Minions through Inspector before
            // playing, so the level brings a minion.
            Inspector.Set(LevelDataHandler.Instance.CurrentLevel, "timeline", "Minions");
            Play(Wave((101, 1, 1, 0f, 10f, 0f, 1f), (101, 1, 2, 0f, 10f, 0f, 1f)), Wave((101, 1, 0, 60f, 1f, 1f, 1f)));
            BaseEnemy minion = GameController.Instance.PlayerMinions.Single();
            // The minion starts within 0.5 units of (0, 0, 3).
            Assert.True(Vector3.Distance(minion.transform.position, new Vector3(0f, 0f, 3f)) < 0.5f);
            BaseEnemy left = Enemy(0), right = Enemy(1);
            // Moves the right enemy to (4, 0, 8), which makes it the closer target.
            right.transform.position = new Vector3(4f, 0f, 8f);

            WaitUntil(() => right.healthController.CurrentHP < 800, 5f);
            // The left enemy must be untouched at 800 while the right one is being hit.
            Assert.Equal(800, left.healthController.CurrentHP);
            Assert.True(Vector3.Distance(minion.transform.position, right.transform.position) < 2f);
            GameHost.Wait(2f);
            // Two more seconds must deal between two and four hits of the minion's Damage.
            Assert.InRange(800 - right.healthController.CurrentHP, 2 * minion.Damage, 4 * minion.Damage);

            left.healthController.HealthShutdown();
            right.healthController.HealthShutdown();
            GameHost.Wait(1f);
            Vector3 at = minion.transform.position;
            GameHost.Wait(1f);
            // With no enemies left, the minion keeps moving but stays within 8 units of where it
            // started.
            Assert.NotEqual(at, minion.transform.position);
            Assert.True(Vector3.Distance(minion.transform.position, new Vector3(0f, 0f, 3f)) <= 8f);
        }

        [Fact]
        public void HealAndAttackBoosterAreUsedSavedAndRunOut()
        {
            Menu();
            Items.CreateDefaultItems();
            Items.AddItem(ItemType.Heal, 2);
            Items.AddItem(ItemType.AttackBooster, 1);
            // Saved first so that the deleted save below can only come back through using the
            // item.
            PlayerDataHandler.Instance.SaveData();
            Play(OneNowOneLater());
            const string Slots = Hud + "ItemOverlay/";
            Assert.Equal("1", TextAt(Slots + "Slot1/AttackBooster(Clone)/Quantity"));
            Assert.Equal("2", TextAt(Slots + "Slot2/Heal(Clone)/Quantity"));

            // One hit of the shield plus 70% of PlayerHP empties the shield and leaves the health
            // bar at 30. The damage is then set to 0 to stop further hits.
            Enemy(0).Damage = Shield + Progress.PlayerHP * 7 / 10;
            WaitUntil(() => Bar("HealthBar") < 100, 8f);
            Enemy(0).Damage = 0;
            Assert.Equal(30, Bar("HealthBar"));
            File.Delete(Path.Combine(DataDir, "Save.duum"));
            Click(Slots + "Slot2/Heal(Clone)");
            // A heal adds 50, taking the bar from 30 to 80. It uses up one heal, and the save file
            // reappears.
            Assert.Equal(80, Bar("HealthBar"));
            Assert.Equal("1", TextAt(Slots + "Slot2/Heal(Clone)/Quantity"));
            Assert.True(File.Exists(Path.Combine(DataDir, "Save.duum")));
            Assert.Equal(1, Items.GetItemByType(ItemType.Heal).Quantity);

            Click(Slots + "Slot1/AttackBooster(Clone)");
            Assert.Equal(40f, Player.GetComponentInChildren<GunList>().weaponLists[0].AttackPower);
            Assert.Equal(Color.red, At<UnityEngine.UI.Image>(Hud + "Crosshair/OuterRing").color);
            // While the booster runs, the power is 40, the crosshair ring is red and the slot's
            // button is disabled.
            Assert.False(At<tk2dUIItem>(Slots + "Slot1/AttackBooster(Clone)").enabled);
            GameHost.Wait(9.8f);
            // At 9.8 seconds the boost is still on and the second gun reads 100. By 10.1 seconds
            // the first gun is back to 20 and the ring is white.
            Assert.Equal(100f, Player.GetComponentInChildren<GunList>().weaponLists[1].AttackPower);
            GameHost.Wait(0.3f);
            Assert.Equal(20f, Player.GetComponentInChildren<GunList>().weaponLists[0].AttackPower);
            Assert.Equal(Color.white, At<UnityEngine.UI.Image>(Hud + "Crosshair/OuterRing").color);
        }

        [Fact]
        public void TheGoldenCallGivesItsBoxWhenTheLevelIsWon()
        {
            Menu();
            Items.CreateDefaultItems();
            Items.AddItem(ItemType.GoldenCall, 1);
            Items.EquipItem(ItemType.GoldenCall, ItemSlot.Slot1);
            Play(One(101));
            Click(Hud + "ItemOverlay/Slot1/GoldenCall(Clone)");
            // Using the golden call spends it at once; its box is paid out only on the win.
            Assert.Equal(0, Items.GetItemByType(ItemType.GoldenCall).Quantity);
            int gold = GoldHelper.GetCurrentGold();

            FireAt(Enemy(0), 5f);
            GameHost.Wait(2f);

            Assert.True(Shown("UIGroup/Tk2dBundle/WinPopup"));
            Assert.Equal(1, Items.GetItemByType(ItemType.Heal).Quantity);
            Assert.Equal(1, Items.GetItemByType(ItemType.AttackBooster).Quantity);
            // The box adds at least 500 gold and one each of heal and booster.
            Assert.True(GoldHelper.GetCurrentGold() >= gold + 500);
        }

        [Fact]
        public void ADeadPlayerRevivesFreeByVideoOnceThenOnlyByAPaidPurchaseOrLoses()
        {
            Play(OneNowOneLater());
            // 100000 damage kills in one hit, so every death below comes from the first enemy.
            Enemy(0).Damage = 100000;
            const string Buy = Revive + "BuyRevivePopup/bg/BuyButton";

            WaitUntil(() => Shown(Revive + "BuyRevivePopup"), 8f);
            // Time is paused while the revive offer is up.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("免费复活", TextAt(Buy + "/ButtonGraphic/TextMesh0"));
            Click(Buy);
            // The first revive is free: time resumes and both bars are full.
            Assert.Equal((1f, 100, 100), (Time.timeScale, Bar("HealthBar"), Shield));
            Assert.False(Shown(Revive + "BuyRevivePopup"));

            WaitUntil(() => Shown(Revive + "BuyRevivePopup"), 3f);
            // The second offer is priced, at $0.99.
            Assert.Equal("$0.99", TextAt(Buy + "/ButtonGraphic/TextMesh0"));
            Click(Buy);
            // A tap with no store answer keeps the player dead and time paused.
            Assert.Equal((0f, 0f), (Time.timeScale, Player.GetComponent<AttackTarget>().HealthPercent));
            // Only after the store reports the revive SKU as paid does the next tap revive.
            Store.AnswerPaidForTest(InAppPurchaseMain.REVIVE_SKU);
            Click(Buy);
            Assert.Equal((1f, 100), (Time.timeScale, Bar("HealthBar")));

            WaitUntil(() => Shown(Revive + "BuyRevivePopup"), 3f);
            Click(Revive + "BuyRevivePopup/bg/ContinueButton");
            // The third death is declined with Continue and ends in the lose popup.
            Assert.True(Shown("UIGroup/Tk2dBundle/LosePopup"));
        }

        [Fact]
        public void AnOwnedReviveItemIsOfferedFirstAndUsedUp()
        {
            Menu();
            Items.AddItem(ItemType.Revive, 1);
            Play(OneNowOneLater());
            Enemy(0).Damage = 100000;

            WaitUntil(() => Shown(Revive + "RevivePopup"), 8f);
            GameHost.Wait(1.1f);
            // An owned revive item is offered first, with its count shown.
            Assert.Equal("You have [1] revive item", TextAt(Revive + "RevivePopup/Message"));
            Click(Revive + "RevivePopup/BtnUse");
            Assert.Equal((1f, 100), (Time.timeScale, Bar("HealthBar")));
            Assert.Equal(0, Items.GetItemByType(ItemType.Revive).Quantity);
            // Once the only item is used, the next death falls back to the buy offer.
            WaitUntil(() => Shown(Revive + "BuyRevivePopup"), 3f);
        }
    }
}
