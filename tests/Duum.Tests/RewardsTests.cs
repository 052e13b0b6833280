/*
 * Drives the reward systems from the menu the way a player would: by clicking named object paths,
 * then checking the shown text and the saved player data. RewardsTest gives both rewards test
 * classes one start-up path through MenuAt. Cash purchases go through a test store that pays only
 * after Store.AnswerPaidForTest has been called for that product id. Listeners on SignalManager
 * record which box or item a spin hands out, so the test can compare it with the reel under the
 * indicator.
 */
using System.Linq;
using Guns;
using Host;
using PlayerData;
using SpecialOffer;
using UnityEngine;
using Xunit;

namespace Duum.Tests
{
    /// <summary>A test of the menu's reward systems.</summary>
    public abstract class RewardsTest : GameTest
    {
        /// <summary>A save whose tutorial is won and whose chapter 1 is open up to a level; then the menu.</summary>
        protected void MenuAt(int newestLevel)
        {
            // A fresh launch, a win of the first level, chapter 1 opened up to newestLevel, then a
            // tap into the menu.
            Launch();
            Win(0, 1);
            OpenLevelsTo(newestLevel, 1);
            TapToPlay();
            // Six frames let the menu's buttons and popups set themselves up before a test reads
            // them.
            GameHost.Frames(6);
        }
    }

    /// <summary>Issue 7: loot boxes, the lucky draw, daily missions and the events, from the menu.</summary>
    public class RewardsTests : RewardsTest
    {
        private const string Levels = "MenuScene/ChapterView/LevelContainer/LevelView/";
        private const string Draw = "MenuScene/LuckyDrawPanel/";
        private const string Board = "MenuScene/SubcriptionPopup/Container/";
        /// <summary>
        /// The recharge rows are clones of one prefab; this prefix reaches the rewards inside the
        /// first one.
        /// </summary>
        private const string Recharge = "MenuScene/RechargeBonusPopup/Container/Content/Scroll/RechargeBonusContentRow(Clone)/";

        private static int Gold { get { return GoldHelper.GetCurrentGold(); } }

        private static int ShownGun()
        {
            // The open-box popup's gun icon describes itself as its sprite name in brackets, and
            // that name is the gun id. The brackets are stripped and the id parsed; a non-numeric
            // sprite name makes int.Parse throw.
            return int.Parse(At<tk2dSprite>("OpenBoxPopup(Clone)/GunIcon").Describe().Trim('[', ']'));
        }

        [Fact]
        public void MasteryPointsAtTheThresholdOpenABoxWhoseGunJoinsTheInventory()
        {
            Launch();
            Win(0, 1);
            OpenLevelsTo(104, 1);
            // Sets the first level's three conditions to true, so the level view offers
            // Condition3's reward for collecting.
            Progress.chapters[0].Level(0).SetConditionArrayState(1, new[] { true, true, true });
            // Sets the counter to exactly 940, 60 short of the first threshold.
            Progress.UpdateMasteryPoint(940 - Progress.MasteryPoint);
            TapToPlay();
            Assert.Equal("940/1000", TextAt("MenuScene/BtnLootPoint/Points"));
            Click("MenuScene/BtnLootPoint");
            // Below the threshold, the loot button only shows the progress in an error popup.
            Assert.Equal("Mastery points: 940/1000\nReach 1000 to open a loot box!", TextAt("ErrorPopup(Clone)/Text"));
            Click("ErrorPopup(Clone)/BtnClose");

            Click("MenuScene/ChapterView/ChapterContainer/Worlds/World1/Unlocked/BtnExplore");
            Click(Levels + "Level1");
            // Collecting the condition reward pushes the points past 1000. The checks that follow
            // see the box opened, the counter reset and the bar now measured against 1500.
            Click(Levels + "Condition3/Reward/BtnCollect");
            GameHost.Frames(60);

            Assert.Equal(0, Progress.MasteryPoint);
            Assert.Equal(1, Progress.CurrentBox);
            Assert.Equal("0/1500", TextAt("MenuScene/BtnLootPoint/Points"));
            int gun = ShownGun();
            Assert.Equal(GunInventoryTools.GetGun(gun).Name, TextAt("OpenBoxPopup(Clone)/GunName"));
            Click("OpenBoxPopup(Clone)/Buttons/BtnNext");
            // After the gun, the receive popup shows the box's remaining item.
            Assert.Equal("[EveryThing]", At<tk2dSprite>("ReceiveRewardPopup(Clone)/Items/Item1/Icon").Describe());
            GameHost.Quit();
            // After a relaunch, the box's gun is still in the inventory, so it was saved.
            Launch();
            Assert.True(GunInventoryTools.GetGun(gun).CollectId == gun);
            NoExceptions();
        }

        [Fact]
        public void ASpinUsesATicketAndGivesTheRewardUnderTheIndicatorAndTwoHundredGiveTheGift()
        {
            MenuAt(104);
            // One spin short of 200, so the next spin makes the gift available.
            Progress.TotalSpinTimeInCycle = 199;
            Click("MenuScene/BtnLuckyDraw");
            Assert.Equal("幸运卷: 3/5", TextAt(Draw + "Tickets"));
            Assert.Equal("次:199/200", TextAt(Draw + "Spins"));
            Click(Draw + "BtnContainer/Reward");
            Assert.Equal("[Gold]", At<tk2dSprite>(Draw + "LuckyDrawRewardListPanel/Reward1/Icon").Describe());
            // The reward list shows at most seven entries; an eighth slot stays hidden.
            Assert.False(Shown(Draw + "LuckyDrawRewardListPanel/Reward8"));
            Click(Draw + "LuckyDrawRewardListPanel/BtnClose");

            BoxElement given = null;
            // A box reward is recorded as its first box id, with the number of boxes as the
            // quantity.
            SignalManager.Instance.openBoxSignal.AddListener(p => given = new BoxElement { id = p.boxIds[0], quantity = p.boxIds.Length });
            // An item reward is recorded as its type and amount. Whichever signal fires last sets
            // what the test compares.
            SignalManager.Instance.showReceiveRewardPopupSignal.AddListener(p => given = new BoxElement { id = (int)p.itemUnits[0].type, quantity = p.itemUnits[0].quantity });
            Click(Draw + "BtnSpin");
            Assert.Equal(2, Progress.LuckyTicket);
            // Pressing back while the reels spin leaves the draw panel open.
            GameHost.Back();
            Assert.True(Shown(Draw + "BtnSpin"));
            // Twenty seconds lets the reels stop before their positions are read.
            GameHost.Wait(20f);
            float x = GameObject.Find(Draw + "Reels/Indicator").transform.position.x;
            // The winning element is the one in a reel whose x is nearest the indicator's x; its
            // reward must equal what the signals handed out.
            BoxElement reward = Object.FindObjectsOfType<LuckyDrawElement>().Where(e => e.transform.parent.name.StartsWith("Reel"))
                .OrderBy(e => Mathf.Abs(e.transform.position.x - x)).First().GetReward();
            Assert.Equal(reward.id, given.id);
            Assert.Equal(reward.quantity, given.quantity);
            Click("OpenBoxPopup(Clone)/Buttons/BtnNext");

            // The gift for 200 spins arrives as box 3, shown in an open-box popup, and the spin
            // cycle restarts at 0.
            Click(Draw + "BtnRecieveGift");
            GameHost.Frames(60);
            Assert.Equal(3, given.id);
            Assert.True(Shown("OpenBoxPopup(Clone)"));
            Assert.Equal(0, Progress.TotalSpinTimeInCycle);
            Assert.Equal("次:0/200", TextAt(Draw + "Spins"));
            NoExceptions();
        }

        [Fact]
        public void ACompletedDailyMissionIsClaimedOnceAndTheRedDotFollows()
        {
            MenuAt(104);
            DailyMissionController missions = Object.FindObjectOfType<DailyMissionController>();
            int points = Progress.MasteryPoint;
            Assert.Equal(3, missions.dailyMissions.Count);
            Assert.True(Shown("MenuScene/DailyAlert"));
            // Two endless-level results, 250 and then 30, finish all three missions. This shows
            // after the menu reload as a red dot on the mission button instead of the daily alert.
            DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.EndlessLevelCompleted, new[] { 250 }));
            DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.EndlessLevelCompleted, new[] { 30 }));
            SceneTools.LoadScene("MenuScreen");
            GameHost.Frames(8);
            Assert.True(Shown("MenuScene/DailyMissionBtn/RedDot"));
            Assert.False(Shown("MenuScene/DailyAlert"));

            Click("MenuScene/DailyMissionBtn/Button");
            const string List = "MenuScene/ListDailyMissionPanel/";
            Assert.Equal("+" + missions.dailyMissions[0].masteryPointReward, TextAt(List + "Mission1/Reward"));
            Click(List + "Mission1/BtnClaim");
            Assert.Equal(points + missions.dailyMissions[0].masteryPointReward, Progress.MasteryPoint);
            Assert.True(Shown(List + "Mission1/Claimed"));
            // A second claim of the same mission is refused, so its points are given once.
            Assert.False(GameHost.Click(List + "Mission1/BtnClaim"));
            Click(List + "Mission2/BtnClaim");
            Click(List + "Mission3/BtnClaim");
            Click(List + "BtnClose");
            Assert.False(Shown("MenuScene/DailyMissionBtn/RedDot"));
            // Claimed points can open a box, which takes 1000 of them. For example, starting at
            // 900 and claiming 150 leaves 50 with CurrentBox 1, and 900 + 150 = 50 + 1000.
            Assert.Equal(points + missions.dailyMissions.Sum(m => m.masteryPointReward), Progress.MasteryPoint + 1000 * Progress.CurrentBox);
            NoExceptions();
        }

        [Fact]
        public void TheDaysOfferShowsItsCountdownAndOnlyAPaidPurchaseGivesThePack()
        {
            MenuAt(104);
            Assert.Equal("[offer_starter]", At<tk2dSprite>("MenuScene/SpecialOfferPopup/Full/Background").Describe());
            Assert.Equal("$1.99", TextAt("MenuScene/SpecialOfferPopup/Full/BtnBuy/Text"));
            float remaining = SpecialOfferController.Instance.GetRemainingTime();
            // The starter pack opens with between 23 and 24 hours left.
            Assert.InRange(remaining, 23 * 3600, 24 * 3600);
            GameHost.Frames(2);
            Assert.StartsWith("23:", TextAt("MenuScene/SpecialOfferPopup/Full/Time"));

            // Without a paid answer from the store, buying gives nothing and the pack stays
            // current.
            Click("MenuScene/SpecialOfferPopup/Full/BtnBuy");
            Assert.Equal(0, Gold);
            Assert.Equal(1, SpecialOfferController.Instance.CurrentPackId);

            // The store answers paid for this product, so the next buy pays out 5000 gold, ends
            // the pack and shows the congratulation.
            Store.AnswerPaidForTest("special.offer.starter");
            Click("MenuScene/SpecialOfferPopup/Full/BtnBuy");
            Assert.Equal(5000, Gold);
            Assert.False(SpecialOfferController.Instance.HasCurrentPack);
            Assert.True(Shown("MenuScene/SpecialOfferPopup/Congrat"));
            // After 3 seconds the pack's box popup shows a gun that is now in the inventory; its
            // next page shows 3 of the second item.
            GameHost.Wait(3f);
            Assert.True(GunInventoryTools.GetGun(ShownGun()).CollectId > 0);
            Click("OpenBoxPopup(Clone)/Buttons/BtnNext");
            Assert.Equal("3", TextAt("ReceiveRewardPopup(Clone)/Items/Item2/Quantity"));
            NoExceptions();
        }

        [Fact]
        public void TheFreeSignboardGivesTodaysRewardOnceAndAPaidOneStaysLockedUnlessPaid()
        {
            MenuAt(104);
            Assert.True(Shown("MenuScene/SubcriptionButton1/Claimable"));
            Click("MenuScene/SubcriptionButton1");
            Assert.Equal("Bronze Signboard", TextAt(Board + "Title"));
            // The free board's first day is ready. Claiming it gives 500 gold and then hides the
            // claim button and the menu's claimable mark.
            Assert.True(Shown(Board + "Day1/Ready"));
            Click(Board + "BtnClaim");
            Assert.Equal(500, Gold);
            Assert.True(Shown(Board + "Day1/Claimed"));
            Assert.False(Shown(Board + "BtnClaim"));
            Assert.False(Shown("MenuScene/SubcriptionButton1/Claimable"));
            Click(Board + "BtnClose");

            Click("MenuScene/SubcriptionButton2");
            // The paid board stays locked after an unpaid purchase: the buy button remains and day
            // 1 is still in progress.
            Click(Board + "BtnBuy");
            Assert.True(Shown(Board + "BtnBuy"));
            Assert.True(Shown(Board + "Day1/InProgress"));
            Store.AnswerPaidForTest("duum.subscription.week");
            Click(Board + "BtnBuy");
            Assert.False(Shown(Board + "BtnBuy"));
            // Once the board is paid for, claiming its first day adds 1000 to the 500 already
            // held.
            Click(Board + "BtnClaim");
            Assert.Equal(1500, Gold);
            NoExceptions();
        }

        [Fact]
        public void PaidPurchasesCompleteRechargeRewardsThatAreClaimedOnce()
        {
            MenuAt(104);
            Click("MenuScene/RechargeEventButton");
            Assert.Equal("0.00$", TextAt("MenuScene/RechargeBonusPopup/Container/Total"));
            Assert.True(Shown(Recharge + "Reward1/InProgress"));
            Assert.False(Shown("MenuScene/RechargeEventButton/Claimable"));

            Store.AnswerPaidForTest("duum.gold.1");
            // The paid gold pack adds 0.99 to the event total. That is enough for reward 1 and
            // leaves reward 2 at 0.99 of 4.99.
            InAppPurchaseMain.Instance.BuyItemInApp("duum.gold.1");
            Assert.Equal("0.99$", TextAt("MenuScene/RechargeBonusPopup/Container/Total"));
            Assert.True(Shown("MenuScene/RechargeEventButton/Claimable"));
            Assert.Equal("0.99 / 4.99$", TextAt(Recharge + "Reward2/Progress"));
            Assert.True(Shown(Recharge + "Reward2/InProgress"));
            Click(Recharge + "Reward1/BtnClaim");
            // The 5000 gold from the pack plus 2000 from claiming reward 1; the claim also gives 2
            // heal items.
            Assert.Equal(5000 + 2000, Gold);
            Assert.True(Shown(Recharge + "Reward1/Claimed"));
            // A claimed reward cannot be claimed again, and with nothing left to claim the
            // claimable mark goes away.
            Assert.False(GameHost.Click(Recharge + "Reward1/BtnClaim"));
            Assert.False(Shown("MenuScene/RechargeEventButton/Claimable"));
            Assert.Equal(2, PlayerDataHandler.Instance.Data.ItemInventory.GetItemByType(ItemType.Heal).Quantity);
            NoExceptions();
        }
    }
}
