/*
 * Checks the reward rules by calling the reward systems directly and reading their state, with the
 * menu UI used only where a rule shows there. The systems covered are mastery-point boxes,
 * loot-box gun odds, lucky-draw reels and tickets, daily missions, special offers, signboards and
 * the recharge event. Each test starts from a fresh launch or from RewardsTest.MenuAt. It then
 * moves stored timestamps, PlayerPrefs keys or private fields to fake a new day or an expiry, and
 * reloads the menu or calls the controller again. The odds tests count many draws and accept a
 * fixed band around each configured percentage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobalData;
using Guns;
using Host;
using PlayerData;
using SpecialOffer;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Object = UnityEngine.Object;

namespace Duum.Tests
{
    /// <summary>The rules the reward systems rest on: boxes, reels, tickets, missions, offers, signboards, recharge.</summary>
    public class RewardsRulesTests : RewardsTest
    {
        /// <summary>
        /// Current epoch time in seconds, as the 86400-second (one day) and 3600-second offsets
        /// below assume; tests subtract from it to backdate stored times.
        /// </summary>
        private static long Now { get { return TimeUtilites.GetCurrentTime(); } }

        /// <summary>
        /// Reloading the menu scene and letting 8 frames run makes the menu start up again against
        /// the progress and PlayerPrefs the test has just edited.
        /// </summary>
        private static void ReloadMenu()
        {
            SceneTools.LoadScene("MenuScreen");
            GameHost.Frames(8);
        }

        [Fact]
        public void EachBoxEarnedTakesTheNextThresholdAndIdAndTheLastOnesRepeat()
        {
            Launch();
            List<int> boxes = new List<int>();
            // Every box id sent on openBoxSignal is recorded in order, so the final list shows
            // which box each threshold crossing produced.
            SignalManager.Instance.openBoxSignal.AddListener(p => boxes.AddRange(p.boxIds));
            // The last threshold is listed twice: after the final step, each further box needs the
            // same 4000 points.
            foreach (int threshold in new[] { 1000, 1500, 2000, 2500, 3000, 4000, 4000 })
            {
                // Landing one point short of the threshold and then adding 11 crosses it by 10.
                // For example 999 + 11 = 1010 against 1000 leaves MasteryPoint at 10, so the
                // excess carries over after the box is taken.
                RewardTools.CollectReward(new BoxElement { id = 10000, quantity = threshold - 1 });
                RewardTools.CollectReward(new BoxElement { id = 10000, quantity = 11 });
                Assert.Equal(10, Progress.MasteryPoint);
                // Taking the 10 back returns the counter to 0, so the next pass starts from a
                // known value.
                RewardTools.CollectReward(new BoxElement { id = 10000, quantity = -10 });
            }
            // One box id per crossing, in order; the last two are both 3, so the final box type
            // repeats too.
            Assert.Equal(new[] { 1, 1, 2, 1, 2, 3, 3 }, boxes);
            Assert.Equal(7, Progress.CurrentBox);
        }

        [Fact]
        public void TheItemsOfARewardWithABoxShowOnceItsBoxIsClosedWhateverCameBetween()
        {
            Launch();
            // The first reward holds box 1 and 300 of item 1000. The reward collected next comes
            // in while that box is still pending.
            RewardTools.CollectRewards(new[] { new BoxElement { id = 1 }, new BoxElement { id = 1000, quantity = 300 } });
            RewardTools.CollectReward(new BoxElement { id = 1002, quantity = 2 });
            Click("ReceiveRewardPopup(Clone)/BtnOk");
            GameHost.Frames(60);
            Click("OpenBoxPopup(Clone)/Buttons/BtnNext");
            // After the box popup closes, the first reward's 300 items are shown, even though
            // another reward arrived in between.
            Assert.Equal("300", TextAt("ReceiveRewardPopup(Clone)/Items/Item1/Quantity"));
        }

        [Fact]
        public void TheBarFillsThroughAFullBarWhenABoxWasEarnedThenFinishes()
        {
            MenuAt(104);
            // Brings the total to 1100, past the first threshold of 1000, so a box is earned and
            // 100 points carry toward the next threshold of 1500.
            RewardTools.CollectReward(new BoxElement { id = 10000, quantity = 1100 - Progress.MasteryPoint });
            MasteryPointDisplayBar bar = At<MasteryPointDisplayBar>("MenuScene/BtnLootPoint");
            bool finished = false;
            bar.OnFinish += () => finished = true;
            // The bar starts drawing from 900 points.
            bar.Init(900, true);
            Assert.Equal("900/1000", TextAt("MenuScene/BtnLootPoint/Points"));
            bar.DisplayMPProgress();
            GameHost.Wait(0.5f);
            // Half a second in, the bar reads 950/1000, so it is still filling toward the full bar
            // and OnFinish has not fired.
            Assert.Equal("950/1000", TextAt("MenuScene/BtnLootPoint/Points"));
            Assert.False(finished);
            GameHost.Wait(1.6f);
            // After the full bar, the display moves to the carried 100 against the next 1500
            // threshold and only then raises OnFinish.
            Assert.Equal("100/1500", TextAt("MenuScene/BtnLootPoint/Points"));
            Assert.True(finished);
        }

        [Fact]
        public void ABoxGivesAGunByItsTierOddsAddingANewOneAndUpgradingAnOwnedOne()
        {
            Launch();
            // Guns owned before any box opens; each reward is judged against this set as it grows.
            HashSet<int> owned = new HashSet<int>(GunInventoryTools.GetAllCollectedGuns().Select(g => g.GunId));
            Dictionary<int, int> upgrades = new Dictionary<int, int>();
            foreach (int box in new[] { 1, 3 })
            {
                int[] tiers = new int[4];
                foreach (LootBoxReward reward in LootBoxTools.OpenBoxes(Enumerable.Repeat(box, 200).ToArray()))
                {
                    // A reward must be marked Upgrade exactly when its gun was already owned at
                    // that point, including guns first won earlier in this same loop.
                    Assert.Equal(owned.Contains(reward.gunId) ? GunUpgradeType.Upgrade : GunUpgradeType.None, reward.upgradeType);
                    // The count of upgrades per gun: 0 when the gun is newly added, otherwise one
                    // more than before. A gun owned before the test starts its count at 1.
                    upgrades[reward.gunId] = owned.Add(reward.gunId) ? 0 : upgrades.GetValueOrDefault(reward.gunId) + 1;
                    tiers[(int)GunInventoryTools.GetGun(reward.gunId).Tier]++;
                }
                // tierOdds[0..2] hold the percentages for tiers 1 to 3, so tier t is read at index
                // t - 1; slot 0 of the tally is not checked.
                int[] odds = LootBoxDataHandler.Instance.Config.GetBox(box).tierOdds;
                for (int tier = 1; tier <= 3; tier++)
                {
                    // With 200 boxes, count / 2 is the percentage seen. For example 90 tier-1 guns
                    // give 45, which passes for configured odds between 37 and 53.
                    Assert.InRange(tiers[tier] / 2f, odds[tier - 1] - 8f, odds[tier - 1] + 8f);
                }
            }
            // Relaunching reloads the save, so the check below reads the stored upgrade levels.
            Launch();
            // Stored levels must match the counted upgrades capped at 5. A gun upgraded 7 times
            // reads 5.
            Assert.All(upgrades, u => Assert.Equal(Math.Min(u.Value, 5), GunInventoryTools.GetGun(u.Key).UpgradeLevel));
        }

        [Fact]
        public void TheReelsAreFilledByTheRewardsWeights()
        {
            MenuAt(104);
            LuckyDrawData data = JsonUtility.FromJson<LuckyDrawData>(Resources.Load<TextAsset>("Data/LuckyDrawConfig").text);
            Click("MenuScene/BtnLuckyDraw");
            GameObject panel = GameObject.Find("MenuScene/LuckyDrawPanel");
            // Counts are indexed like the config's ids array. An element whose id is not in the
            // config gives IndexOf -1 and makes the test throw.
            int[] counts = new int[data.ids.Length];
            for (int i = 0; i < 100; i++)
            {
                foreach (LuckyDrawElement element in panel.transform.Find("Reels").GetComponentsInChildren<LuckyDrawElement>())
                {
                    counts[Array.IndexOf(data.ids, element.GetReward().id)]++;
                }
                // Turning the panel off and on again fills the reels anew before the next count.
                panel.SetActive(false);
                panel.SetActive(true);
            }
            for (int i = 0; i < counts.Length; i++)
            {
                // count / 10 is compared with the configured probability ±4. For example 150 hits
                // give 15, which passes for a weight between 11 and 19.
                Assert.InRange(counts[i] / 10f, data.probabilities[i] - 4f, data.probabilities[i] + 4f);
            }
        }

        [Fact]
        public void TicketsComeThreeADayAndOneAnHourAndWithoutOneFiveVideoSpinsADay()
        {
            Launch();
            // A fresh save starts with 3 tickets.
            Assert.Equal(3, Progress.LuckyTicket);
            Win(0, 1);
            Progress.LuckyTicket = 0;
            // Two seconds left until the hourly ticket, so the short wait below crosses it.
            Progress.TimeUntilNextTicket = 2;
            // Marks the last free-ticket day as yesterday's day of the year, so the next launch
            // grants the daily tickets.
            PlayerPrefs.SetInt("LastDayRecieveFreeTicket", DateTime.Now.AddDays(-1).DayOfYear);
            // Last ad-spin day is now with 5 spins used, so today's video spins are used up.
            PlayerPrefs.SetString("ggad_last_spin_day", Now.ToString());
            PlayerPrefs.SetInt("ggad_ad_spin_count", 5);
            GameHost.Quit();
            Launch();
            // The relaunch gives the 3 daily tickets on top of the 0 left.
            Assert.Equal(3, Progress.LuckyTicket);
            GameHost.Wait(2.5f);
            // After the 2-second countdown one more ticket arrives and the countdown restarts at
            // an hour.
            Assert.Equal(4, Progress.LuckyTicket);
            Assert.Equal(3600, Progress.TimeUntilNextTicket);

            Progress.LuckyTicket = 0;
            TapToPlay();
            Click("MenuScene/BtnLuckyDraw");
            Click("MenuScene/LuckyDrawPanel/BtnSpin");
            // With no ticket and the day's 5 video spins used, spinning shows no video.
            Assert.Equal(0, AdService.RewardedVideosShown);
            // Moving the ad-spin day back one day starts a new day. The next spin plays a video,
            // the count restarts at 1 and the spin counts toward the cycle.
            PlayerPrefs.SetString("ggad_last_spin_day", (Now - 86400).ToString());
            Click("MenuScene/LuckyDrawPanel/BtnSpin");
            Assert.Equal(1, AdService.RewardedVideosShown);
            Assert.Equal(1, PlayerPrefs.GetInt("ggad_ad_spin_count"));
            Assert.Equal(1, Progress.TotalSpinTimeInCycle);
        }

        [Fact]
        public void ThreeEligibleMissionsArePickedOnceADayAndFewerIfFewerAreEligible()
        {
            MenuAt(101);
            // The mission objects are taken once and read again after each reload below.
            DailyMission[] missions = Object.FindObjectOfType<DailyMissionController>().registerMissions.ToArray();
            // At level 101 only missions 1 and 2 are picked, and the mission button stays hidden.
            Assert.Equal(new[] { 1, 2 }, missions.Where(m => m.isActivated).Select(m => m.id));
            Assert.False(Shown("MenuScene/DailyMissionBtn"));

            OpenLevelsTo(103, 1);
            ReloadMenu();
            // Opening more levels without a new day leaves the picks as they were; picks change
            // only once a day.
            Assert.Equal(new[] { 1, 2 }, missions.Where(m => m.isActivated).Select(m => m.id));
            // The reset time is stored as DateTime.ToBinary text; setting it to yesterday makes
            // the next menu load pick again.
            PlayerPrefs.SetString(DailyMissionController.LAST_TIME_RESET, DateTime.Now.AddDays(-1).ToBinary().ToString());
            ReloadMenu();
            int[] picked = missions.Where(m => m.isActivated).Select(m => m.id).ToArray();
            Assert.Equal(3, picked.Length);
            // Mission 5 is never among the three picked at level 103.
            Assert.DoesNotContain(5, picked);
            // The pick stores today as the new reset date.
            Assert.Equal(DateTime.Now.Date, DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(DailyMissionController.LAST_TIME_RESET, "0"))).Date);
        }

        [Fact]
        public void OnePackADayBecomesCurrentByItsRulesAndExpiresByTimeOrLevel()
        {
            Launch();
            Win(0, 1);
            OpenLevelsTo(105, 1);
            SpecialOfferController offers = SpecialOfferController.Instance;
            // The offer state lives in a private field, read by reflection so its times can be
            // moved.
            SpecialOfferProgress progress = (SpecialOfferProgress)Inspector.Get(offers, "progress");
            Assert.Equal(1, offers.GetCurrentPack().id);
            // Once the expiration time is in the past, no pack is current.
            progress.expirationTime = Now - 1;
            Assert.Null(offers.GetCurrentPack());
            Assert.False(offers.HasCurrentPack);

            // Activation a day ago counts as a new day, so the unclaimed pack 1 becomes current
            // again.
            progress.activationTime = Now - 86400;
            Assert.Equal(1, offers.GetCurrentPack().id);
            offers.ClaimPack(1);
            // After pack 1 is claimed, the next day makes pack 2 current with between 47 and 48
            // hours left.
            progress.activationTime = Now - 86400;
            Assert.Equal(2, offers.GetCurrentPack().id);
            Assert.InRange(offers.GetRemainingTime(), 47 * 3600, 48 * 3600);
            // Reaching level 110 ends the offer without any change of time.
            OpenLevelsTo(110, 1);
            Assert.Null(offers.GetCurrentPack());
        }

        [Fact]
        public void ASignboardMakesOneDayClaimableADayUntilItExpires()
        {
            Launch();
            Win(0, 1);
            SubcriptionProgress boards = PlayerDataHandler.Instance.Data.EventProgress.Subcription;
            boards.Init();
            SignboardProgress board = boards.GetBoard(1);
            // The first claim returns day index 0; a second claim on the same day returns -1.
            Assert.Equal(0, boards.ClaimBoard(1));
            Assert.Equal(-1, boards.ClaimBoard(1));

            // Backdating the last claim by a day lets ActivateRewards complete the next day.
            board.lastClaimTime = Now - 86400;
            boards.ActivateRewards();
            // A second call on the same day completes nothing more: only day 2 becomes Completed
            // and day 3 stays InProgress.
            boards.ActivateRewards();
            Assert.Equal(new[] { EventRewardState.Claimed, EventRewardState.Completed, EventRewardState.InProgress }, board.states.Take(3));
            TapToPlay();
            Assert.True(Shown("MenuScene/SubcriptionButton1/Claimable"));

            // An expired board 1 is hidden after the reload, and board 2's button shows instead.
            board.expirationTime = Now - 1;
            ReloadMenu();
            Assert.False(Shown("MenuScene/SubcriptionButton1"));
            Assert.True(Shown("MenuScene/SubcriptionButton2"));
        }

        [Fact]
        public void RechargedAmountsCompleteTheRewardsTheyReachWithinTheEventWindow()
        {
            Launch();
            Win(0, 1);
            RechargeEventProgress recharge = PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent;
            // 4.98 is enough for reward 1 but not reward 2; the extra 0.02 makes 5.00, which
            // completes reward 2.
            recharge.UpdateRechargeAmount(4.98f);
            Assert.Equal(EventRewardState.Completed, recharge.GetRewardState(1));
            Assert.Equal(EventRewardState.InProgress, recharge.GetRewardState(2));
            recharge.UpdateRechargeAmount(0.02f);
            Assert.Equal(EventRewardState.Completed, recharge.GetRewardState(2));
            recharge.ClaimReward(1);
            // The total reaches 10.00. Reward 1 keeps its Claimed state, reward 3 completes and
            // reward 4 stays InProgress.
            recharge.UpdateRechargeAmount(5f);
            Assert.Equal(EventRewardState.Claimed, recharge.GetRewardState(1));
            Assert.Equal(EventRewardState.Completed, recharge.GetRewardState(3));
            Assert.Equal(EventRewardState.InProgress, recharge.GetRewardState(4));

            TapToPlay();
            // The event window ends 7 days after today's midnight.
            Assert.Equal(DateTime.Today.AddDays(7), TimeUtilites.ConvertEpochTimeToDateTime(recharge.ExpirationTime));
            Assert.True(Shown("MenuScene/RechargeEventButton/Claimable"));
            // A private expiration time in the past hides the event button after the reload.
            Inspector.Set(recharge, "expirationTime", Now - 1);
            ReloadMenu();
            Assert.False(Shown("MenuScene/RechargeEventButton"));
        }
    }
}
