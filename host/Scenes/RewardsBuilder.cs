/*
 * Builds the menu's reward interfaces under a given root and the reward assets they use, and wires
 * each part to its controller by setting fields by name through Inspector.Set. Build puts the
 * lucky draw panel, the special offer popup, the signboard popup with its three buttons, and the
 * recharge bonus button and popup under root, and stores the lucky draw panel and recharge popup
 * on the MenuController. RegisterAssets registers builder delegates for the recharge reward row
 * and for one daily mission per row of Missions. DailyMissions then loads those missions back
 * through the same MissionPath names, so both sides stay in step as long as both go through
 * MissionPath.
 */
using System.Collections.Generic;
using SpecialOffer;
using UnityEngine;
using UnityEngine.StandIn;

namespace Host.Scenes
{
    /// <summary>
    /// The menu's reward systems as the scene and prefab files hold them: the lucky draw, the special offer popup,
    /// the signboard (subscription) buttons and popup, the recharge bonus button, popup and row prefab; and their
    /// assets: the special offer packs and the daily missions.
    /// </summary>
    public static class RewardsBuilder
    {
        /// <summary>The daily mission assets: (survival threshold in seconds, level id the newest level must be past).</summary>
        private static readonly int[,] Missions = { { 60, 100 }, { 90, 100 }, { 120, 101 }, { 180, 102 }, { 240, 103 } };

        /// <summary>
        /// Only two of the four parts end up in MenuController fields; the special offer popup and
        /// the signboards are reached through the components set up inside them.
        /// </summary>
        public static void Build(Transform root, MenuController menu)
        {
            Inspector.Set(menu, "luckyDrawController", LuckyDraw(root));
            SpecialOfferPopup(root);
            Signboards(root);
            // RechargeBonus takes the menu as well because it also builds the recharge button,
            // whose click goes to the menu.
            Inspector.Set(menu, "rechargeBonusPopup", RechargeBonus(root, menu));
        }

        /// <summary>
        /// Each registration hands over a delegate rather than a built object, so each object is
        /// made by the delegate whenever the engine builds that path.
        /// </summary>
        public static void RegisterAssets()
        {
            Engine.RegisterAsset("UiGame/Event/RechargeBonusContentRow", RechargeBonusContentRow);
            for (int i = 0; i < Missions.GetLength(0); i++)
            {
                // A for loop has a single i for all its passes, so a lambda that captured i would
                // see 5 after the loop and fail on Missions[5, 0]; the copy gives each delegate
                // its own index.
                int index = i;
                Engine.RegisterAsset(MissionPath(i), () => Mission(index));
            }
        }

        /// <summary>
        /// Turns the zero-based row into a one-based name: row 0 gives "DailyMissions/Endless
        /// Challenge 1".
        /// </summary>
        private static string MissionPath(int index)
        {
            return "DailyMissions/Endless Challenge " + (index + 1);
        }

        /// <summary>The daily mission assets the DailyMissionController registers (the same objects in every scene).</summary>
        public static List<DailyMission> DailyMissions()
        {
            // The list follows the order of the Missions rows, so mission i + 1 sits at index i.
            List<DailyMission> missions = new List<DailyMission>();
            for (int i = 0; i < Missions.GetLength(0); i++)
            {
                missions.Add(Resources.Load<DailyMission>(MissionPath(i)));
            }
            return missions;
        }

        /// <summary>
        /// Id, name and reward grow with the row: i = 2 gives id 3, "Endless Challenge 3", 300
        /// mastery points, a 120 threshold and unlock level 101.
        /// </summary>
        private static DailyMission Mission(int i)
        {
            EndlessChallenge mission = ScriptableObject.CreateInstance<EndlessChallenge>();
            mission.name = "Endless Challenge " + (i + 1);
            mission.id = i + 1;
            mission.description = "Survive * seconds in the endless level";
            mission.masteryPointReward = 100 * (i + 1);
            // These fields are set by name, so the strings must match the field names declared on
            // EndlessChallenge.
            Inspector.Set(mission, "timeSurvivalThreshold", Missions[i, 0]);
            // Inspector.Set hands back the object it was given, so the last set also serves as the
            // method's result.
            return Inspector.Set(mission, "unlockLevel", Missions[i, 1]);
        }

        /// <summary>The special offer packs (the SpecialOfferConfig asset set on the SpecialOfferController).</summary>
        public static SpecialOfferConfig SpecialOffers()
        {
            // Each call makes a new config with three packs; fields a pack leaves unset keep their
            // defaults.
            SpecialOfferConfig config = ScriptableObject.CreateInstance<SpecialOfferConfig>();
            config.packs = new[]
            {
                new SpecialOfferPack { id = 1, name = "offer_starter", sku = "special.offer.starter", shopSku = "", price = 1.99f, boxIds = new[] { 1 }, items = Items(ItemType.Gold, 5000, ItemType.Heal, 3), existTimeByHour = 24 },
                new SpecialOfferPack { id = 2, name = "offer_hunter", sku = "special.offer.hunter", shopSku = "", price = 4.99f, boxIds = new[] { 2, 2 }, items = Items(ItemType.AttackBooster, 3), targetLevel = 105, targetPack = 1, existTimeByHour = 48, expiryAtLevel = 110 },
                new SpecialOfferPack { id = 3, name = "offer_night", sku = "special.offer.night", shopSku = "", price = 2.99f, boxIds = new[] { 3 }, items = Items(ItemType.Revive, 2), targetLevel = 106, targetHourOfTheDay = 18, existTimeByHour = 6 }
            };
            return config;
        }

        /// <summary>
        /// Reads the arguments as alternating type and quantity: Items(Gold, 5000, Heal, 3) gives
        /// two offers, Gold × 5000 and Heal × 3. Each even slot must hold an ItemType and each odd
        /// slot an int for the unboxing casts to succeed, and a trailing unpaired value is dropped
        /// by the integer halving.
        /// </summary>
        private static ItemOffer[] Items(params object[] typesAndQuantities)
        {
            ItemOffer[] items = new ItemOffer[typesAndQuantities.Length / 2];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new ItemOffer { type = (ItemType)typesAndQuantities[i * 2], quantity = (int)typesAndQuantities[i * 2 + 1] };
            }
            return items;
        }

        /// <summary>
        /// Lays out two reels, 750 apart on x, with five elements each, 150 apart; Reel2's third
        /// element sits at local x 300 inside a reel at x 750. The stop marker is one reel offset
        /// to the left of Reel1, and the indicator is at 300.
        /// </summary>
        private static LuckyDrawPanelController LuckyDraw(Transform root)
        {
            LuckyDrawPanelController panel = Ui.Add<LuckyDrawPanelController>(root, "LuckyDrawPanel");
            Transform t = panel.transform;
            Transform reels = Ui.Go(t, "Reels").transform;
            for (int r = 0; r < 2; r++)
            {
                Transform reel = Ui.Go(reels, "Reel" + (r + 1)).transform;
                reel.localPosition = new Vector3(750f * r, 0f, 0f);
                for (int i = 0; i < 5; i++)
                {
                    Element(reel, "Element" + (i + 1)).transform.localPosition = new Vector3(150f * i, 0f, 0f);
                }
                // The loop runs only twice, so the first pass fills firstReel and the second fills
                // secondReel.
                Inspector.Set(panel, r == 0 ? "firstReel" : "secondReel", reel);
            }
            Transform stop = Ui.Go(reels, "ReelStop").transform;
            stop.localPosition = new Vector3(-750f, 0f, 0f);
            Inspector.Set(panel, "reelStopPos", stop);
            Transform indicator = Ui.Sprite(reels, "Indicator", "indicator").transform;
            indicator.localPosition = new Vector3(300f, 0f, 0f);
            Inspector.Set(panel, "indicator", indicator);
            // The field and message names are strings and must match the panel's fields and
            // methods exactly as they are spelled there.
            Inspector.Set(panel, "spinButton", GraphicButton(t, "BtnSpin", "Spin", panel, "OnClickSpin"));
            tk2dUIItem gift = GraphicButton(t, "BtnRecieveGift", "Get", panel, "OnClickRecieveGift");
            // The gift button starts hidden while the spin button stays shown.
            gift.gameObject.SetActive(false);
            Inspector.Set(panel, "recieveButton", gift);
            // The three counters start with empty text.
            Inspector.Set(panel, "ticketCounter", Ui.Text(t, "Tickets", ""));
            Inspector.Set(panel, "timeCounter", Ui.Text(t, "NextTicket", ""));
            Inspector.Set(panel, "spinCounter", Ui.Text(t, "Spins", ""));
            Inspector.Set(panel, "giftElement", Element(t, "Gift"));
            // This reward button is not stored on the panel; it reaches the panel only through the
            // OnClickRewardBtn message.
            GraphicButton(Ui.Go(t, "BtnContainer").transform, "Reward", "Rewards", panel, "OnClickRewardBtn");
            Ui.Button(t, "BtnClose", "x", panel, "OnClickClosePanel");

            // The reward list is a child of the panel, holds eight elements and an OK button, and
            // starts hidden.
            RewardListPanel list = Ui.Add<RewardListPanel>(t, "LuckyDrawRewardListPanel");
            for (int i = 0; i < 8; i++)
            {
                Element(list.transform, "Reward" + (i + 1));
            }
            GraphicButton(list.transform, "BtnClose", "OK", list, "OnClickCloseBtn");
            list.gameObject.SetActive(false);
            Inspector.Set(panel, "rewardListPanel", list);
            // The whole panel starts inactive, and it is returned for the menu's
            // luckyDrawController field.
            panel.gameObject.SetActive(false);
            return panel;
        }

        /// <summary>
        /// Makes an element with an icon sprite and a quantity text, both empty, and returns it
        /// through the last Inspector.Set.
        /// </summary>
        private static LuckyDrawElement Element(Transform parent, string name)
        {
            LuckyDrawElement element = Ui.Add<LuckyDrawElement>(parent, name);
            Inspector.Set(element, "itemIcon", Ui.Sprite(element.transform, "Icon", ""));
            return Inspector.Set(element, "itemQuantity", Ui.Text(element.transform, "Quantity", ""));
        }

        /// <summary>A button whose label is at ButtonGraphic/text, as the lucky draw finds it.</summary>
        private static tk2dUIItem GraphicButton(Transform parent, string name, string label, Component target, string method)
        {
            // A null label keeps Ui.Button from adding its own Text child, so the only label is
            // the one under ButtonGraphic.
            tk2dUIItem button = Ui.Button(parent, name, null, target, method);
            Ui.Text(Ui.Sprite(button.transform, "ButtonGraphic", "button").transform, "text", label);
            return button;
        }

        /// <summary>
        /// Builds a full and a simple container; pack background, icon, time and the close and buy
        /// buttons go under Full, and the open button goes under Simple.
        /// </summary>
        private static void SpecialOfferPopup(Transform root)
        {
            SpecialOfferPopup popup = Ui.Add<SpecialOfferPopup>(root, "SpecialOfferPopup");
            GameObject full = Ui.Go(popup.transform, "Full");
            GameObject simple = Ui.Go(popup.transform, "Simple");
            Inspector.Set(popup, "fullPackContainer", full);
            Inspector.Set(popup, "simplePackContainer", simple);
            Inspector.Set(popup, "packBg", Ui.Sprite(full.transform, "Background", ""));
            Inspector.Set(popup, "packIcon", Ui.Sprite(full.transform, "Icon", ""));
            // These buttons get no target and an empty method name, so no click message is set for
            // them here.
            Inspector.Set(popup, "closeBtn", Ui.Button(full.transform, "BtnClose", "x", null, null));
            Inspector.Set(popup, "buyBtn", Ui.Button(full.transform, "BtnBuy", "", null, null));
            Inspector.Set(popup, "openBtn", Ui.Button(simple.transform, "BtnOpen", "Offer", null, null));
            Inspector.Set(popup, "timeText", Ui.Text(full.transform, "Time", ""));
            // Congrat starts inactive; the next line finds it by name, so the two names must stay
            // the same.
            Inspector.Set(popup, "congratContainer", Ui.Go(popup.transform, "Congrat", false));
            Ui.Text(popup.transform.Find("Congrat"), "Text", "Thank you for your purchase!");
            Inspector.Set(popup, "congratDuration", 1f);
        }

        /// <summary>
        /// Builds one popup with 14 day views, then three buttons with board ids 1 to 3 that all
        /// point to that same popup.
        /// </summary>
        private static void Signboards(Transform root)
        {
            SubcriptionPopup popup = Ui.Add<SubcriptionPopup>(root, "SubcriptionPopup");
            GameObject container = Ui.Go(popup.transform, "Container");
            Transform c = container.transform;
            Inspector.Set(popup, "container", container);
            Inspector.Set(popup, "titleText", Ui.Text(c, "Title", ""));
            Inspector.Set(popup, "descriptionText", Ui.Text(c, "Description", ""));
            Inspector.Set(popup, "priceText", Ui.Text(c, "Price", ""));
            Inspector.Set(popup, "timeText", Ui.Text(c, "Time", ""));
            Inspector.Set(popup, "btnClaim", Ui.Button(c, "BtnClaim", "Claim", popup, "Claim").gameObject);
            Inspector.Set(popup, "btnBuy", Ui.Button(c, "BtnBuy", "Buy", popup, "Buy").gameObject);
            Ui.Button(c, "BtnClose", "x", popup, "Hide");
            // The Shine tweener blends from white to a yellow tint along a straight 0 to 1 curve,
            // with a time step of 0.2.
            MultiSpriteColorTweener tweener = Ui.Add<MultiSpriteColorTweener>(c, "Shine");
            Ui.Sprite(tweener.transform, "Glow", "glow");
            tweener.startColor = Color.white;
            tweener.endColor = new Color(1f, 0.9f, 0.2f, 1f);
            tweener.timeStep = 0.2f;
            tweener.curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            Inspector.Set(popup, "tweener", tweener);
            SubcriptionRewardView[] days = new SubcriptionRewardView[14];
            for (int i = 0; i < days.Length; i++)
            {
                SubcriptionRewardView day = Ui.Add<SubcriptionRewardView>(c, "Day" + (i + 1));
                Inspector.Set(day, "lbDay", Ui.Text(day.transform, "Day", ""));
                Inspector.Set(day, "boxView", Box(day.transform, "Reward"));
                // The Ready sprite fills the completed slot of each day's states.
                Inspector.Set(day, "objectStates", States(day.transform, Ui.Sprite(day.transform, "Ready", "ready").gameObject));
                days[i] = day;
            }
            Inspector.Set(popup, "rewardViews", days);
            // Only the container is hidden, so the popup component itself stays active.
            container.SetActive(false);

            for (int id = 1; id <= 3; id++)
            {
                // The button is made with no target, and only its method name is set here.
                SubcriptionButton button = Ui.Button(root, "SubcriptionButton" + id, "Signboard " + id, null, "OpenSubcriptionPopup").gameObject.AddComponent<SubcriptionButton>();
                // The click message goes to the button's own GameObject, where the
                // SubcriptionButton was just added; without this line the target would stay null.
                button.GetComponent<tk2dUIItem>().sendMessageTarget = button.gameObject;
                Inspector.Set(button, "boardID", id);
                Inspector.Set(button, "popup", popup);
                Inspector.Set(button, "objClaimable", Ui.Sprite(button.transform, "Claimable", "red_dot").gameObject);
            }
        }

        /// <summary>The objects of a reward's states, by EventRewardState: in progress, completed (given), claimed.</summary>
        private static GameObject[] States(Transform parent, GameObject completed)
        {
            return new[] { Ui.Text(parent, "InProgress", "Not yet").gameObject, completed, Ui.Sprite(parent, "Claimed", "check").gameObject };
        }

        /// <summary>
        /// Follows the same pattern as Element, with an empty icon and quantity, and returns the
        /// box through the last Inspector.Set.
        /// </summary>
        private static BoxElementView Box(Transform parent, string name)
        {
            BoxElementView box = Ui.Add<BoxElementView>(parent, name);
            Inspector.Set(box, "icon", Ui.Sprite(box.transform, "Icon", ""));
            return Inspector.Set(box, "quantity", Ui.Text(box.transform, "Quantity", ""));
        }

        private static RechargeBonusPopup RechargeBonus(Transform root, MenuController menu)
        {
            // The click goes to the menu's OnClickRechargeBonusButton, not to the
            // RechargeEventButton added here; that component only gets the red dot shown next.
            RechargeEventButton button = Ui.Button(root, "RechargeEventButton", "Recharge bonus", menu, "OnClickRechargeBonusButton").gameObject.AddComponent<RechargeEventButton>();
            Inspector.Set(button, "objClaimable", Ui.Sprite(button.transform, "Claimable", "red_dot").gameObject);

            RechargeBonusPopup popup = Ui.Add<RechargeBonusPopup>(root, "RechargeBonusPopup");
            GameObject container = Ui.Go(popup.transform, "Container");
            Inspector.Set(popup, "container", container);
            Inspector.Set(popup, "totalRecharge", Ui.Text(container.transform, "Total", ""));
            Inspector.Set(popup, "eventTime", Ui.Text(container.transform, "Time", ""));
            RechargeBonusContentView content = Ui.Add<RechargeBonusContentView>(container.transform, "Content");
            // scrollArea is set directly, while the popup's other fields go through Inspector.Set.
            content.scrollArea = Ui.Add<tk2dUIScrollableArea>(content.transform, "Scroll");
            Inspector.Set(popup, "contentView", content);
            Ui.Button(container.transform, "BtnShop", "Recharge", popup, "OpenShop");
            Ui.Button(container.transform, "BtnClose", "x", popup, "Hide");
            // The popup starts with its container hidden, and it is returned for the menu's
            // rechargeBonusPopup field.
            container.SetActive(false);
            return popup;
        }

        /// <summary>UiGame/Event/RechargeBonusContentRow: a row of the four recharge rewards.</summary>
        private static GameObject RechargeBonusContentRow()
        {
            // The row is made with no parent, so it stands alone as the registered asset, and it
            // holds four reward views.
            RechargeBonusRewardRow row = Ui.Add<RechargeBonusRewardRow>(null, "RechargeBonusContentRow");
            row.itemViews = new BaseInventoryItemView[4];
            for (int i = 0; i < row.itemViews.Length; i++)
            {
                RechargeBonusRewardView view = Ui.Add<RechargeBonusRewardView>(row.transform, "Reward" + (i + 1));
                view.gameObject.AddComponent<tk2dUIItem>();
                view.lbName = Ui.Text(view.transform, "Progress", "");
                // Each reward shows three boxes, and its Claim button fills the completed slot of
                // its states.
                Inspector.Set(view, "boxViews", new[] { Box(view.transform, "Box1"), Box(view.transform, "Box2"), Box(view.transform, "Box3") });
                Inspector.Set(view, "stateObjects", States(view.transform, Ui.Button(view.transform, "BtnClaim", "Claim", view, "ClaimReward").gameObject));
                row.itemViews[i] = view;
            }
            return row.gameObject;
        }
    }
}
