/*
 * Drives the armory screen through its buttons and checks both what its views show and what the
 * save holds. Each test launches the game, sets up owned guns or items through the game's own
 * tools, opens the armory with Armory() and taps cells by path. The equip tests quit and relaunch
 * to prove the choice was written to the save.
 */
using System.Collections.Generic;
using System.Linq;
using Guns;
using Host;
using PlayerData;
using UnityEngine;
using Xunit;

namespace Duum.Tests
{
    /// <summary>Issue 6: the armory, where guns and items are chosen and equipped.</summary>
    public class ArmoryTests : GameTest
    {
        /// <summary>
        /// Path prefix of the selected-gun panel; tests append child names such as Name, BtnEquip
        /// or Stats/Attack/Units.
        /// </summary>
        private const string Selected = "Armory/Inventory/SelectedGun/";

        /// <summary>
        /// Waits three frames for the scene to change, then asserts InventoryScreen. A failed
        /// navigation then stops the test here rather than at a missing path later.
        /// </summary>
        private void Armory()
        {
            TapToPlay();
            Click("MenuScene/BtnArmory");
            GameHost.Frames(3);
            Assert.Equal("InventoryScreen", ActiveScene);
        }

        /// <summary>
        /// Inactive cells are dropped, so the count matches the guns the list shows.
        /// </summary>
        private static GunBagItemView[] Cells()
        {
            return Object.FindObjectsOfType<GunBagItemView>().Where(c => c.gameObject.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// Single throws unless exactly one shown cell holds the id, so a gun listed twice also
        /// fails.
        /// </summary>
        private static GunBagItemView Cell(int gunId)
        {
            return Cells().Single(c => c.GetGunCollectedData().GunId == gunId);
        }

        /// <summary>A finger taps the cell of a gun in the list: its row (from 1) and its place in the row.</summary>
        private static void Tap(int row, int cell, string name)
        {
            // Rows count from 1. Tap(4, 1, "Reaper Rifle") clicks
            // ".../GunInventoryRow(Clone)[4]/Gun1". The name is asserted before the click, so a
            // wrong cell fails instead of being tapped.
            string path = "Armory/Inventory/GunList/Scroll/GunInventoryRow(Clone)[" + row + "]/Gun" + cell;
            Assert.Equal(name, TextAt(path + "/Name"));
            Click(path);
        }

        [Fact]
        public void TheGunListShowsEveryGunLockedOnesDarkAndASelectionItsStats()
        {
            Launch();
            Win(0, 1);
            GunInventoryTools.AddGun(311);
            Armory();

            GunBagItemView[] cells = Cells();
            Assert.Equal(GlobalData.GunDataHandler.Instance.Config.GetAllGuns().Count, cells.Length);
            // 311 was added after the win and is still new, so it must be the first cell and show
            // its new badge. Meanwhile 121, not owned, is locked with a tinted icon.
            Assert.Equal(311, cells[0].GetGunCollectedData().GunId);
            Assert.True(cells[0].objNew.activeSelf);
            Assert.True(Cell(121).objLock.activeSelf);
            Assert.NotEqual(Color.white, Cell(121).iconSprite.color);
            Assert.False(Cell(111).objLock.activeSelf);
            Assert.Equal("Desert Pistol", TextAt(Selected + "Name"));

            // Selecting 311 clears its new badge. Its magazine reads "x" plus the magazine of a
            // fresh GunCollectedData(311), e.g. 6 gives "x6".
            Tap(1, 1, "Rocket Launcher");
            Assert.Equal("Rocket Launcher", TextAt(Selected + "Name"));
            Assert.False(Cell(311).objNew.activeSelf);
            Assert.Equal("x" + new GunCollectedData(311).Magazine, TextAt(Selected + "Stats/Clip/Magazine"));
            Assert.True(Shown(Selected + "BtnEquip"));
            Assert.False(Shown(Selected + "Equipped"));
            NoExceptions();
        }

        [Fact]
        public void AnOwnedGunIsEquippedIntoTheSlotsAndALockedOneCannotBe()
        {
            Launch();
            Win(0, 1);
            GunInventoryTools.AddGun(121);
            Armory();
            Tap(1, 1, "Viper Rifle");
            Click(Selected + "BtnEquip");
            // Equipped guns start as {111, 212}; equipping 121 drops 111 and appends 121, giving
            // {212, 121}.
            Assert.Equal(new[] { 212, 121 }, GunInventoryTools.GetAllEquippedGunIds());
            Assert.True(Cell(121).objEquipped.activeSelf);
            Assert.False(Cell(111).objEquipped.activeSelf);
            Assert.True(Shown(Selected + "Equipped"));

            Tap(4, 1, "Reaper Rifle");
            Assert.False(Shown(Selected + "BtnEquip"));
            Assert.True(Shown(Selected + "Locked"));
            // OnClickEquip is called directly because the button is hidden; the equipped list must
            // still not change for a locked gun.
            Object.FindObjectOfType<InventoryGunButtonView>().OnClickEquip();
            Assert.Equal(new[] { 212, 121 }, GunInventoryTools.GetAllEquippedGunIds());

            Click("Armory/BtnBack");
            GameHost.Frames(3);
            Assert.Equal("MenuScreen", ActiveScene);
            NoExceptions();
            GameHost.Quit();
            // The relaunch reads the save, so the pair must survive the quit.
            Launch();
            Assert.Equal(new[] { 212, 121 }, GunInventoryTools.GetAllEquippedGunIds());
        }

        [Fact]
        public void AnItemIsEquippedIntoASlotAndSwapsWithTheOtherSlot()
        {
            Launch();
            Win(0, 1);
            PlayerDataHandler.Instance.Data.ItemInventory.AddItem(ItemType.GoldenCall, 2);
            Armory();
            Click("Armory/TabCharacter");
            // Untinted icons describe as just their sprite name in brackets.
            Assert.Equal("[AttackBooster]", At<tk2dSprite>("Armory/Character/ItemSlot1/Icon").Describe());
            Assert.Equal("[Heal]", At<tk2dSprite>("Armory/Character/ItemSlot2/Icon").Describe());

            Click("Armory/Character/ItemSlot1");
            Assert.Equal("GoldenCall x2", TextAt("Armory/Character/ItemList/Scroll/ItemInventoryRow(Clone)/Item3/Name"));
            Click("Armory/Character/ItemList/Scroll/ItemInventoryRow(Clone)/Item3");
            Click("Armory/Character/ItemList/BtnEquip");
            Assert.Equal("[GoldenCall]", At<tk2dSprite>("Armory/Character/ItemSlot1/Icon").Describe());
            Assert.Equal("2", TextAt("Armory/Character/ItemSlot1/Quantity"));

            Click("Armory/Character/ItemSlot2");
            Click("Armory/Character/ItemList/Scroll/ItemInventoryRow(Clone)/Item3");
            Click("Armory/Character/ItemList/BtnEquip");
            // Putting GoldenCall into slot 2 moves the Heal it held into slot 1, as asserted next,
            // rather than leaving two GoldenCalls.
            Assert.Equal(new[] { ItemType.Heal, ItemType.GoldenCall }, PlayerDataHandler.Instance.Data.ItemInventory.GetEquippedItemTypes());
            Assert.Equal("[Heal]", At<tk2dSprite>("Armory/Character/ItemSlot1/Icon").Describe());
            GameHost.Quit();
            Launch();
            Assert.Equal(new[] { ItemType.Heal, ItemType.GoldenCall }, PlayerDataHandler.Instance.Data.ItemInventory.GetEquippedItemTypes());
        }

        [Fact]
        public void TheListSortsNewGunsFirstThenByTierAndId()
        {
            Launch();
            List<GunCollectedData> guns = new[] { 321, 111, 212, 131, 122 }.Select(id => new GunCollectedData(id)).ToList();
            // With 131 marked new it must come first, whatever its tier. The rest follow the order
            // the test expects from tier, then id.
            guns[3].IsNew = true;
            GunInventoryTools.SortGunList(guns);
            Assert.Equal(new[] { 131, 111, 212, 122, 321 }, guns.Select(g => g.GunId));
        }

        [Fact]
        public void StatBarsCountUnitsAgainstTheBestOfTheGunType()
        {
            Launch();
            Win(0, 1);
            for (int i = 0; i < 2; i++)
            {
                GunInventoryTools.UpgradeGun(111);
            }
            Armory();
            Tap(1, 1, "Scout Rifle");

            GunCollectedData gun = GunInventoryTools.GetGun(111);
            GunMaxValue max = GlobalData.GunDataHandler.Instance.Config.GetGunMaxValue(gun.Type);
            // Ten units span the best attack of the gun's type. The base is floor(10 × base attack
            // / max), and the upgrade is floor(10 × gain / max) but at least 1. Example: a base of
            // 40 and max of 100 give 4 units; a gain of 3 gives floor(0.3) = 0, raised to 1.
            int baseUnits = (int)(10 * (new GunCollectedData(111, 111, 0).AttackPower / max.maxAttack));
            int upgradeUnits = System.Math.Max(1, (int)(10 * ((gun.AttackPower - new GunCollectedData(111, 111, 0).AttackPower) / max.maxAttack)));
            tk2dSprite[] units = GameObject.Find(Selected + "Stats/Attack/Units").GetComponentsInChildren<tk2dSprite>();
            // Unit sprites have no name, so Describe yields only their tint: red units for the
            // base, green ones for the upgrade.
            Assert.Equal(baseUnits, units.Count(u => u.Describe() == "[#D72E19]"));
            Assert.Equal(upgradeUnits, units.Count(u => u.Describe() == "[#599532]"));
            Assert.StartsWith("+", TextAt(Selected + "Stats/Attack/Upgrade"));
        }
    }
}
