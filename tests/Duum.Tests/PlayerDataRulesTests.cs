/*
 * Exercises the save's rules directly, without the menu: level and chapter unlocking through
 * Progress.FinishCurrentLevel, and the gun and item inventories. Finish loads the level into
 * LevelDataHandler's current level before reporting it finished, so each finish runs against that
 * level's data. Every test starts with Launch to get a default save, and the guns asserted first
 * are that save's defaults.
 */
using GlobalData;
using Guns;
using PlayerData;
using Xunit;

namespace Duum.Tests
{
    /// <summary>The rules the save rests on: level unlocks, the gun and item inventories.</summary>
    public class PlayerDataRulesTests : GameTest
    {
        private static void Finish(int levelId, int hardness, params bool[] conditions)
        {
            LevelDataHandler.Instance.CurrentLevel = LevelDataHandler.LoadLevelDataFromFirebase(levelId, hardness);
            Progress.FinishCurrentLevel(levelId, hardness, conditions);
        }

        [Fact]
        public void TheTutorialOpensTheFirstLevelAndEachWonLevelTheNext()
        {
            Launch();
            // Before the tutorial is won, level 101 is in state 0.
            Assert.Equal(0, Progress.GetLevelState(101));

            Finish(0, 1, true, true, true);
            Assert.Equal(101, Progress.GetNewestLevel().LevelID);
            int masteryAfterTutorial = Progress.MasteryPoint;
            Assert.True(masteryAfterTutorial > 0);

            // Two of three conditions give 2 stars. The third is marked Completed, not yet
            // Collected.
            Finish(101, 1, true, false, true);
            Assert.Equal(102, Progress.GetNewestLevel().LevelID);
            Assert.Equal(2, Progress.GetTotalStar(1, 1));
            Assert.Equal(ConditionState.Completed, Progress.GetLevelConsState(101, 1)[2]);
            Assert.True(Progress.MasteryPoint > masteryAfterTutorial);

            // Replaying with all three conditions raises the stars to 3, but only opens 102; 103
            // stays locked and chapter 2 stays closed.
            Finish(101, 1, true, true, true);
            Assert.Equal(LevelState.NORMAL_DIFFICULTY_UNLOCKED, Progress.GetLevelState(102));
            Assert.Equal(LevelState.LOCKED, Progress.GetLevelState(103));
            Assert.Equal(3, Progress.GetTotalStar(1, 1));
            Assert.False(Progress.IsChapterUnlocked(2));
        }

        [Fact]
        public void TheBossLevelOpensTheNextChapterAndTheNextDifficulty()
        {
            Launch();
            Finish(0, 1, true, true, true);
            // Every chapter 1 level is opened so that the boss level 110 can be finished.
            for (int i = 0; i < Progress.NUM_LEVELS_IN_CHAP; i++)
            {
                Progress.chapters[0].Level(i).UpdateLevelState(LevelState.NORMAL_DIFFICULTY_UNLOCKED);
            }

            Finish(110, 1, true, true, true);

            Assert.True(Progress.IsChapterUnlocked(2));
            Assert.Equal(LevelState.NORMAL_DIFFICULTY_UNLOCKED, Progress.GetLevelState(201));
            // Beating the boss opens level 201 at normal and level 101 at hard. GetNewestLevel
            // with argument 1 is expected to return 101.
            Assert.Equal(LevelState.HARD_DIFFICULTY_UNLOCKED, Progress.GetLevelState(101));
            Assert.Equal(101, Progress.GetNewestLevel(1).LevelID);
        }

        [Fact]
        public void EquippingShiftsTheSlotsAndATriedGunLeavesWithItsSlot()
        {
            Launch();
            GunInventory guns = PlayerDataHandler.Instance.Data.GunInventory;

            guns.EquipGun(121);
            // Equipping into a full pair shifts the slots: from 111 and 212, equipping 121 drops
            // 111 and leaves 212 first and 121 second.
            Assert.Equal(new[] { 212, 121 }, guns.GetAllEquippedGunIds());

            guns.TryGun(311);
            guns.EquipGun(311);
            Assert.True(guns.IsTryingGun(311));
            Assert.DoesNotContain(guns.GetAllCollectedGuns(), g => g.GunId == 311);
            // A tried gun can be equipped into slot 2 without joining the collected guns.
            Assert.Equal(311, guns.GetEquippedGun(GunSlot.Slot2).GunId);

            guns.RemoveTryingGun(311);
            Assert.Null(guns.GetGunById(311));
            // Removing the tried gun deletes it, refills its slot and reorders the pair to 121
            // then 212.
            Assert.Equal(new[] { 121, 212 }, guns.GetAllEquippedGunIds());
        }

        [Fact]
        public void AnUpgradedGunIsMarkedNewAndStopsAtItsMaximumLevel()
        {
            Launch();
            GunInventory guns = PlayerDataHandler.Instance.Data.GunInventory;
            GunCollectedData gun = guns.GetGunById(111);
            float baseAttack = gun.AttackPower;

            guns.UpgradeGun(111);
            // One upgrade marks the gun new, sets level 1 and raises attack.
            Assert.True(gun.IsNew);
            Assert.Equal(1, gun.UpgradeLevel);
            Assert.True(gun.AttackPower > baseAttack);

            for (int i = 0; i < 10; i++)
            {
                guns.UpgradeGun(111);
            }
            // Ten more upgrades reach the maximum. Attack must match a fresh gun at that level, so
            // upgrades past it change nothing.
            Assert.True(gun.IsFullyUpgraded());
            Assert.Equal(new GunCollectedData(111, 111, gun.UpgradeLevel).AttackPower, gun.AttackPower);
        }

        [Fact]
        public void ItemsAreAddedAndOnlyConsumedWhenThereAreEnough()
        {
            Launch();
            ItemInventory items = PlayerDataHandler.Instance.Data.ItemInventory;

            items.AddItem(ItemType.Heal, 2);
            items.AddItem(ItemType.Heal, 1);
            Assert.Equal(3, items.GetItemByType(ItemType.Heal).Quantity);

            Assert.True(items.ConsumeItem(ItemType.Heal, 2));
            // Consuming more than is held fails and takes nothing, leaving 1; an item never added
            // cannot be consumed.
            Assert.False(items.ConsumeItem(ItemType.Heal, 2));
            Assert.Equal(1, items.GetItemByType(ItemType.Heal).Quantity);
            Assert.False(items.ConsumeItem(ItemType.Revive));
        }
    }
}
