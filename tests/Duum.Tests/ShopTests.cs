/*
 * Tests the shop scene: its tabs and back navigation, buying guns and items with gold, refusing
 * guns at the top level, the not-enough-gold path, and cash purchases. ShopWith builds each start
 * state: a won first level, a set amount of gold, and the shop opened from the menu. Cash
 * purchases fail unless Store.AnswerPaidForTest has been called for the product id. Gold,
 * inventory, recharge total and the save file are checked after each step.
 */
using System.IO;
using GlobalData;
using Guns;
using Host;
using PlayerData;
using UnityEngine;
using Xunit;

namespace Duum.Tests
{
    /// <summary>Issue 5: the shop, gold and purchases.</summary>
    public class ShopTests : GameTest
    {
        /// <summary>
        /// Path prefix of the gun tab's row with index [1]; its first product is the one bought
        /// below.
        /// </summary>
        private const string GunRow1 = "Shop/GunTab/Scroll/ShopRow(Clone)[1]/";

        /// <summary>
        /// Gold is added before entering the shop, so prices are checked against that exact amount.
        /// </summary>
        private void ShopWith(int gold)
        {
            Launch();
            Win(0, 1);
            GoldHelper.AddGold(gold);
            TapToPlay();
            Click("MenuScene/BtnShop");
            GameHost.Frames(3);
            Assert.Equal("Shop", ActiveScene);
        }

        private static ItemInventory Items { get { return PlayerDataHandler.Instance.Data.ItemInventory; } }

        [Fact]
        public void TheShopOpensOnItsTabShowsTheProductsAndGoesBack()
        {
            ShopWith(0);
            Assert.True(Shown("Shop/PackTab"));
            Assert.False(Shown("Shop/GunTab"));
            Assert.Equal("Starter Pack", TextAt("Shop/PackTab/Scroll/ShopRow(Clone)/Product1/Base/Name"));
            Assert.Equal("$0.99", TextAt("Shop/PackTab/Scroll/ShopRow(Clone)/Product1/Base/CashPrice/Price"));

            // The item tab replaces the pack tab; its second product is a heal item priced 300
            // gold.
            Click("Shop/Tabs/TabItem");
            Assert.False(Shown("Shop/PackTab"));
            Assert.Equal("[Heal]", At<tk2dSprite>("Shop/ItemTab/Scroll/ShopRow(Clone)/Product2/Base/IconItem").Describe());
            Assert.Equal("300", TextAt("Shop/ItemTab/Scroll/ShopRow(Clone)/Product2/Base/GoldPrice/Price"));

            Click("Shop/BtnBack");
            GameHost.Frames(3);
            Assert.Equal("MenuScreen", ActiveScene);

            // With this tutorial key set, going back from a shop opened on items stays in the shop
            // and shows the gun tab instead of returning to the menu.
            PlayerPrefs.SetInt("phaseTut5", 1);
            ShopHelper.OpenShop(ShopProductType.Item);
            GameHost.Frames(3);
            Click("Shop/BtnBack");
            GameHost.Frames(6);
            Assert.Equal("Shop", ActiveScene);
            Assert.True(Shown("Shop/GunTab"));
            NoExceptions();
        }

        [Fact]
        public void BuyingAGunWithGoldAddsOrUpgradesItAndShowsIt()
        {
            ShopWith(10000);
            Click("Shop/Tabs/TabGun");
            // 10000 gold buys gun 121 for 5000. The gun is new, at level 0, and shown in the
            // open-box popup.
            Click(GunRow1 + "Product1/Base/GoldPrice/btn-buy-gold");
            Assert.Equal(5000, GoldHelper.GetCurrentGold());
            GunCollectedData gun = PlayerDataHandler.Instance.Data.GunInventory.GetGunById(121);
            Assert.True(gun.IsNew);
            Assert.Equal(0, gun.UpgradeLevel);
            GameHost.Frames(60);
            Assert.Equal("Viper Rifle", TextAt("OpenBoxPopup(Clone)/GunName"));
            Click("OpenBoxPopup(Clone)/Buttons/BtnNext");
            Assert.False(Shown("OpenBoxPopup(Clone)"));

            // Buying an owned gun raises its level to 1 and spends the remaining 5000.
            Click(GunRow1 + "Product1/Base/GoldPrice/btn-buy-gold");
            Assert.Equal(1, PlayerDataHandler.Instance.Data.GunInventory.GetGunById(121).UpgradeLevel);
            Assert.Equal(0, GoldHelper.GetCurrentGold());
            // The purchase is written to the save file on disk.
            string save = File.ReadAllText(Path.Combine(DataDir, "Save.duum"));
            Assert.Contains("\"gunId\": 121", save);
            NoExceptions();
        }

        [Fact]
        public void AFullyUpgradedGunIsNotSold()
        {
            ShopWith(50000);
            // Five upgrades take gun 111 to the top level, the same cap of 5 the box test checks.
            for (int i = 0; i < 5; i++)
            {
                GunInventoryTools.UpgradeGun(111);
            }
            Click("Shop/Tabs/TabGun");
            Assert.Equal("Viper Rifle", TextAt(GunRow1 + "Product1/Base/Name"));

            // The top-level gun drops out of the gun tab, while the other gun still heads the
            // first row.
            Assert.DoesNotContain("Scout Rifle", GameHost.Show("Shop/GunTab"));
            // Buying product 203 anyway spends no gold and shows the max-level error.
            ShopHelper.BuyProductByGold(203);
            Assert.Equal(50000, GoldHelper.GetCurrentGold());
            Assert.Equal("This gun is already at max level!", TextAt("ErrorPopup(Clone)/Text"));
            Click("ErrorPopup(Clone)/BtnClose");
            GameHost.Frames(1);
            Assert.False(Shown("ErrorPopup(Clone)"));
        }

        [Fact]
        public void ItemsAreBoughtOneOrManyWithinTheGoldThePlayerHas()
        {
            ShopWith(2000);
            Click("Shop/Tabs/TabItem");
            // The item tab lists a second row, which holds the Golden Call item.
            Assert.Contains("    ShopRow(Clone)[2]" + System.Environment.NewLine, GameHost.Show("Shop/ItemTab"));
            Click("Shop/ItemTab/Scroll/ShopRow(Clone)[2]/Product1/Base/GoldPrice/btn-buy-gold");
            const string Panel = "Shop/MultipleBuyPanel/Container/";
            Assert.Equal("Golden Call", TextAt(Panel + "Name"));
            // Adding 10 stops at 3, the most that 2000 gold covers. The 1,800 total puts one at
            // 600, so 4 would cost 2400.
            Click(Panel + "BtnPlus10");
            Assert.Equal("3", TextAt(Panel + "Quantity"));
            Assert.Equal("1,800", TextAt(Panel + "Gold"));
            // Dropping to 2 costs 1200, leaving 800 gold, which the gold bar shows.
            Click(Panel + "BtnMinus1");
            Click(Panel + "BtnConfirmBuy");

            Assert.False(Shown(Panel));
            Assert.Equal(2, Items.GetItemByType(ItemType.GoldenCall).Quantity);
            Assert.Equal(800, GoldHelper.GetCurrentGold());
            Assert.Equal("800", TextAt("Shop/GoldBar/Amount"));
            GameHost.Quit();
            // The two items are still held after a relaunch, so the purchase was saved.
            Launch();
            Assert.Equal(2, Items.GetItemByType(ItemType.GoldenCall).Quantity);
        }

        [Fact]
        public void WithoutEnoughGoldTheConfirmPopupLeadsToTheGoldTabAndNothingIsSpent()
        {
            ShopWith(100);
            Click("Shop/Tabs/TabGun");
            Click(GunRow1 + "Product1/Base/GoldPrice/btn-buy-gold");

            // At 100 gold the gun purchase asks to get more gold, and neither gold nor the gun
            // level changes.
            Assert.Equal("Not enough gold!\nDo you want to get more?", TextAt("ConfirmPopup(Clone)/Text"));
            Assert.Equal(100, GoldHelper.GetCurrentGold());
            Assert.Equal(0, PlayerDataHandler.Instance.Data.GunInventory.GetGunById(111).UpgradeLevel);
            // Confirming opens the gold tab in place of the gun tab; back then returns to the
            // menu.
            Click("ConfirmPopup(Clone)/BtnConfirm");
            GameHost.Frames(3);
            Assert.Equal("Shop", ActiveScene);
            Assert.True(Shown("Shop/GoldTab"));
            Assert.False(Shown("Shop/GunTab"));
            Click("Shop/BtnBack");
            GameHost.Frames(3);
            Assert.Equal("MenuScreen", ActiveScene);

            Click("MenuScene/BtnShop");
            GameHost.Frames(3);
            // Opening the gold tab from the gold bar also leads back to the menu.
            Click("Shop/GoldBar/BtnAddGold");
            GameHost.Frames(3);
            Click("Shop/BtnBack");
            GameHost.Frames(3);
            Assert.Equal("MenuScreen", ActiveScene);
        }

        [Fact]
        public void BuyingWithCashTheStoreAnswersNotPaidAndNothingIsGiven()
        {
            ShopWith(0);
            Click("Shop/Tabs/TabGold");
            // With no paid answer set, the store reports failure: no gold is given and the
            // recharge total stays 0.
            Click("Shop/GoldTab/Scroll/ShopRow(Clone)[2]/Product2/Base/CashPrice/btn-buy-cash");

            Assert.True(Shown("Shop/ShopController/BuyFailPopup"));
            Assert.Equal("Product 120,000 Gold purchase Failed", TextAt("Shop/ShopController/BuyFailPopup/Text"));
            Assert.Equal(0, GoldHelper.GetCurrentGold());
            Assert.Equal(0f, PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent.TotalRecharge);
            Click("Shop/ShopController/BuyFailPopup/BtnClose");
            Assert.False(Shown("Shop/ShopController/BuyFailPopup"));
        }

        [Fact]
        public void APaidPurchaseIsDeliveredByItsSkuAndCountsForTheRechargeBonus()
        {
            ShopWith(0);
            InAppPurchaseMain store = InAppPurchaseMain.Instance;
            int[] opened = null;
            // The box ids opened by the legend pack are recorded from the signal.
            SignalManager.Instance.openBoxSignal.AddListener(p => opened = p.boxIds);

            // Each product id needs its own paid answer before buying; each purchase then pays out
            // what that product gives.
            Store.AnswerPaidForTest("duum.gold.2");
            store.BuyItemInApp("duum.gold.2");
            Assert.Equal(20000, GoldHelper.GetCurrentGold());
            Assert.True(Shown("Shop/ShopController/BuyCompletePopup"));

            Store.AnswerPaidForTest("duum.pack.legend");
            store.BuyItemInApp("duum.pack.legend");
            Assert.Equal(new[] { 3, 3 }, opened);

            Store.AnswerPaidForTest("gun.221");
            store.BuyItemInApp("gun.221");
            Assert.NotNull(PlayerDataHandler.Instance.Data.GunInventory.GetGunById(221));

            // A gun-upgrade purchase raises the selected gun, so the selection is set first.
            GunInventoryTools.SelectedGun = 212;
            Store.AnswerPaidForTest("upgrade_gun.1");
            store.BuyItemInApp("upgrade_gun.1");
            Assert.Equal(1, GunInventoryTools.GetGun(212).UpgradeLevel);

            Store.AnswerPaidForTest("duum.subscription.week");
            store.BuyItemInApp("duum.subscription.week");
            Assert.True(PlayerDataHandler.Instance.Data.EventProgress.Subcription.IsBoardUnlocked(2));

            // The recharge total comes to 2.99 + 9.99 + 4.99 = 17.97, checked to 3 decimal places;
            // the five paid purchases above add to it.
            Assert.Equal(2.99f + 9.99f + 4.99f, PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent.TotalRecharge, 3);
            // The earlier paid answer covers one purchase only; buying again without a new one
            // leaves the gold at 20000.
            store.BuyItemInApp("duum.gold.2");
            Assert.Equal(20000, GoldHelper.GetCurrentGold());
        }
    }
}
