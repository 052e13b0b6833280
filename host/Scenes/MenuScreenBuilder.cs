/*
 * Builds the main menu hierarchy under a root "MenuScene" object. The MenuController sits on the
 * root, and many buttons send their click message to it. Sub-builders create the chapter galaxy,
 * the level panel, the special-level popups, daily missions and settings, and Build stores what
 * they return on the controller. Fields are filled either by direct assignment or through
 * Inspector.Set, which takes the field name as a plain string that the compiler does not check
 * against the component. Popups and panels that start hidden are switched off only after their
 * children are wired, and an inactive GameObject can still be referenced.
 */
using UnityEngine;

namespace Host.Scenes
{
    /// <summary>
    /// MenuScreen: the MenuController under "MenuScene" with the galaxy of chapters, the level panel, the special
    /// levels, the settings, the daily missions, the gold bar and the popups, wired as the scene file wires them.
    /// </summary>
    public static class MenuScreenBuilder
    {
        public static void Build()
        {
            Transform root = Ui.Go(null, "MenuScene").transform;
            // The controller is added before any button because the buttons below take it as their
            // message target.
            MenuController menu = root.gameObject.AddComponent<MenuController>();
            // The ambient music component gets its clip through Inspector.Set, keyed by the field
            // name "audioClip".
            Inspector.Set(Ui.Add<AmbientMusicData>(root, "Music"), "audioClip", AudioClip.Create("music_menu", 120f));

            // Each Ui.Button call names a MenuController method as a string, so renaming one of
            // those methods leaves the button pointing at a name the controller no longer has. The
            // same OnClickStartLevel handler is also used by the level panel's Play, the treasure
            // popup and the endless popup.
            menu.btnStart = Ui.Button(root, "BtnStart", "Play", menu, "OnClickStartLevel").gameObject;
            menu.btnShop = Ui.Button(root, "BtnShop", "Shop", menu, "ClickShopScreen").gameObject;
            menu.btnArmony = Ui.Button(root, "BtnArmory", "Armory", menu, "ClickInventoryScreen").gameObject;
            // The armory button also carries a BtnInventory whose notiNewGun is a "new" badge
            // sprite parented to the button, so the badge moves and deactivates with it.
            menu.btnArmony.AddComponent<BtnInventory>().notiNewGun = Ui.Sprite(menu.btnArmony.transform, "NewGun", "new").gameObject;
            menu.btnLuckyDraw = Ui.Button(root, "BtnLuckyDraw", "Lucky draw", menu, "OnClickLuckyDrawButton").gameObject;
            // The free-gold video button is assembled by hand rather than through Ui.Button. The
            // BtnShowVideo root holds an icon and a "+500" gold text, and a child button forwards
            // the click to OnClickFreeAds on the menu.
            BtnShowVideo video = Ui.Add<BtnShowVideo>(root, "BtnVideo");
            video.objIcon = Ui.Sprite(video.transform, "Icon", "video").gameObject;
            video.txtGold = Ui.Text(video.transform, "Gold", "+500").transform;
            Ui.Button(video.transform, "Button", "Free gold", menu, "OnClickFreeAds");
            menu.btnVideo = video.gameObject;
            // Hidden only after it is fully wired; the controller keeps it as btnVideo.
            menu.btnVideo.SetActive(false);
            Ui.Button(root, "BtnSetting", "Settings", menu, "OnClickSettingBtn");
            Ui.Button(root, "BtnFanpage", "Fanpage", menu, "OpenFanpage");
            // The loot-point bar is a captionless button whose GameObject also gets the
            // MasteryPointDisplayBar, so clicks reach OnClickLootPoinBar while the label and
            // clipped bar are its children.
            MasteryPointDisplayBar mastery = Ui.Button(root, "BtnLootPoint", null, menu, "OnClickLootPoinBar").gameObject.AddComponent<MasteryPointDisplayBar>();
            Inspector.Set(mastery, "label", Ui.Text(mastery.transform, "Points", ""));
            Inspector.Set(mastery, "bar", Ui.Add<tk2dClippedSprite>(mastery.transform, "Bar"));
            menu.btnEventNoen = Ui.Button(root, "BtnEvent", "Event", menu, "clickBtnEvent").gameObject;

            // Character level text and XP bar, then the gold amount with a "+" button that targets
            // GoldBarView itself rather than the menu.
            CharacterInfoView info = Ui.Add<CharacterInfoView>(root, "CharacterInfo");
            Inspector.Set(info, "labelLevel", Ui.Text(info.transform, "Level", ""));
            Inspector.Set(info, "xpBarForground", Ui.Add<tk2dClippedSprite>(info.transform, "XpBar"));
            GoldBarView gold = Ui.Add<GoldBarView>(root, "GoldBar");
            Inspector.Set(gold, "labelAmount", Ui.Text(gold.transform, "Amount", ""));
            Ui.Button(gold.transform, "BtnAddGold", "+", gold, "OnClickAddGold");

            // The sub-builders run after the top buttons exist. SpecialLevels registers its
            // objects on the menu itself, while FreeAdsPopup, DailyMissions and Settings return
            // theirs to be stored here through Inspector.Set.
            menu.chapterView = ChapterView(root, menu);
            SpecialLevels(root, menu);
            Inspector.Set(menu, "freeAdsPopup", FreeAdsPopup(root, menu));
            Inspector.Set(menu, "dailyMissionBtn", DailyMissions(root));
            Inspector.Set(menu, "settingPanel", Settings(root));
            RewardsBuilder.Build(root, menu);

            PopupMoreGame moreGame = Ui.Add<PopupMoreGame>(root, "PopupMoreGame");
            moreGame.spriteBg = Ui.Add<SpriteRenderer>(moreGame.transform, "Image");
            Ui.Button(moreGame.transform, "BtnPlay", "Play", moreGame, "clickPlay");
            Ui.Button(moreGame.transform, "BtnContinue", "Continue", moreGame, "clickContinue");
            menu.popupMoreGame = moreGame;
        }

        /// <summary>
        /// Builds the galaxy: three worlds in a container, the step distance, duration and a
        /// straight 0-to-1 curve for moving between them, previous/next and swipe input, and a
        /// separate level container holding the level panel.
        /// </summary>
        private static ChapterViewController ChapterView(Transform root, MenuController menu)
        {
            ChapterViewController view = Ui.Add<ChapterViewController>(root, "ChapterView");
            view.moveDistancePerStep = 800f;
            view.moveDuration = 0.5f;
            view.moveCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            view.chapterContainer = Ui.Go(view.transform, "ChapterContainer").transform;
            view.worldContainer = Ui.Go(view.chapterContainer, "Worlds").transform;
            // The array length and the loop bound are both 3, so adding a world means changing
            // both.
            view.worlds = new WorldView[3];
            for (int i = 0; i < 3; i++)
            {
                WorldView world = Ui.Add<WorldView>(view.worldContainer, "World" + (i + 1));
                view.worlds[i] = world;
                // Worlds are placed one step apart along x, matching moveDistancePerStep: World1
                // at 0, World2 at 800 and World3 at 1600.
                world.transform.localPosition = new Vector3(i * view.moveDistancePerStep, 0f, 0f);
                world.unselectedColor = Color.gray;
                // Each world has a title that is always present. An Unlocked group holds
                // difficulty, progress and an Explore button, and a Locked group holds a lock
                // sprite. WorldView gets the two groups as unlockedContainer and lockedContainer.
                tk2dTextMesh title = Ui.Text(world.transform, "Name", "Chapter " + (i + 1));
                GameObject unlocked = Ui.Go(world.transform, "Unlocked");
                tk2dTextMesh difficulty = Ui.Text(unlocked.transform, "Difficulty", "");
                tk2dTextMesh progress = Ui.Text(unlocked.transform, "Progress", "");
                Ui.Button(unlocked.transform, "BtnExplore", "Explore", view, "OnClickExplorePlanet");
                GameObject locked = Ui.Go(world.transform, "Locked");
                Ui.Sprite(locked.transform, "Lock", "lock");
                Inspector.Set(world, "difficultyTitle", difficulty);
                Inspector.Set(world, "progress", progress);
                Inspector.Set(world, "unlockedContainer", unlocked);
                Inspector.Set(world, "lockedContainer", locked);
                // sprites and texts are one-element arrays: the planet sprite, named planet1 to
                // planet3, and the chapter title.
                Inspector.Set(world, "sprites", new tk2dBaseSprite[] { Ui.Sprite(world.transform, "Planet", "planet" + (i + 1)) });
                Inspector.Set(world, "texts", new[] { title });
            }
            // Previous and next send to the menu's PreviousChapter and NextChapter, not to the
            // view.
            view.btnBack = Ui.Button(view.chapterContainer, "BtnPrevious", "<", menu, "PreviousChapter").gameObject;
            view.btnNext = Ui.Button(view.chapterContainer, "BtnNext", ">", menu, "NextChapter").gameObject;
            // The swipe controller's input comes from a tk2dUIItem added to its own GameObject,
            // and it holds both the menu and the chapter view.
            ChapterSwipeController swipe = Ui.Add<ChapterSwipeController>(view.chapterContainer, "Swipe");
            swipe.swipeMultiplier = 1f;
            Inspector.Set(swipe, "menu", menu);
            Inspector.Set(swipe, "chapterController", view);
            Inspector.Set(swipe, "btnSwipe", swipe.gameObject.AddComponent<tk2dUIItem>());

            // The level container is a sibling of the chapter container under the view. Galaxy
            // goes back through the view's OnClickBackToGalaxy, while Play starts the level
            // through the menu.
            view.levelContainer = Ui.Go(view.transform, "LevelContainer", false).transform;
            Ui.Button(view.levelContainer, "BtnBackToGalaxy", "Galaxy", view, "OnClickBackToGalaxy");
            Ui.Button(view.levelContainer, "BtnPlay", "Play", menu, "OnClickStartLevel");
            LevelPanel(view.levelContainer);
            return view;
        }

        /// <summary>
        /// Builds the list of ten clickable levels, the three star conditions with their rewards
        /// and suggestions, the three hardness buttons and the chapter star-reward boxes, then
        /// activates the panel once every field is set.
        /// </summary>
        private static void LevelPanel(Transform parent)
        {
            GameObject panel = Ui.Go(parent, "LevelView", false);
            // Ten elements spaced 100 apart occupy x = 0 to 900, inside the 1000 content length of
            // the scrollable area.
            panel.AddComponent<tk2dUIScrollableArea>().ContentLength = 1000f;
            LevelView view = panel.AddComponent<LevelView>();
            view.levels = new Transform[10];
            for (int i = 0; i < 10; i++)
            {
                LevelElement element = Ui.Add<LevelElement>(panel.transform, "Level" + (i + 1));
                element.transform.localPosition = new Vector3(i * 100f, 0f, 0f);
                // levelIndex is zero-based, while the name and number text are one-based: Level1
                // has index 0 and shows "1".
                element.levelIndex = i;
                // The click item sends OnClickLevel to the element's own GameObject, where the
                // LevelElement receives it. GetComponent on the next line fetches the item just
                // added.
                element.gameObject.AddComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OnClickLevel";
                element.GetComponent<tk2dUIItem>().sendMessageTarget = element.gameObject;
                Inspector.Set(element, "sprite", Ui.Sprite(element.transform, "Button", "level"));
                Inspector.Set(element, "tkText", Ui.Text(element.transform, "Number", (i + 1).ToString()));
                Inspector.Set(element, "indicator", Ui.Sprite(element.transform, "Gift", "gift").gameObject);
                view.levels[i] = element.transform;
            }
            view.indicator = Ui.Sprite(panel.transform, "Selected", "selected").transform;
            Inspector.Set(view, "levelTitle", Ui.Text(panel.transform, "Title", ""));
            Inspector.Set(view, "levelDescription", Ui.Text(panel.transform, "Description", ""));
            // Stars are stored in pairs per condition, empty first: condition i uses stars[2i] and
            // stars[2i+1], so the third condition (i = 2) fills stars[4] and stars[5].
            tk2dSprite[] stars = new tk2dSprite[6];
            tk2dTextMesh[] objectives = new tk2dTextMesh[3];
            tk2dSprite[] suggested = new tk2dSprite[3];
            view.rewardViews = new LevelRewardsView[3];
            for (int i = 0; i < 3; i++)
            {
                Transform condition = Ui.Go(panel.transform, "Condition" + (i + 1)).transform;
                stars[i * 2] = Ui.Sprite(condition, "StarEmpty", "star_empty");
                stars[i * 2 + 1] = Ui.Sprite(condition, "Star", "star");
                objectives[i] = Ui.Text(condition, "Objective", "");
                // Each reward view's stageObjects are ordered not completed, completed, collected,
                // and are shown as Locked, Collect and Collected.
                LevelRewardsView reward = Ui.Add<LevelRewardsView>(condition, "Reward");
                Ui.Button(reward.transform, "BtnCollect", null, reward, "OnClickCollect");
                Inspector.Set(reward, "icon", Ui.Sprite(reward.transform, "Icon", ""));
                Inspector.Set(reward, "stageObjects", new[]
                {
                    Ui.Text(reward.transform, "NotCompleted", "Locked").gameObject,
                    Ui.Text(reward.transform, "Completed", "Collect").gameObject,
                    Ui.Text(reward.transform, "Collected", "Collected").gameObject
                });
                view.rewardViews[i] = reward;
                // The suggestion icon sits under its own SuggestN object rather than under the
                // condition.
                suggested[i] = Ui.Sprite(Ui.Go(panel.transform, "Suggest" + (i + 1)).transform, "Icon", "");
            }
            Inspector.Set(view, "conditionStars", stars);
            Inspector.Set(view, "conditionTexts", objectives);
            Inspector.Set(view, "suggestSprites", suggested);
            // The order Normal, Hard, Insane matches the handlers OnClickEasyState,
            // OnClickHardState and OnClickInsaneState.
            Inspector.Set(view, "hardnessButtons", new[]
            {
                Ui.Button(panel.transform, "BtnNormal", "Normal", view, "OnClickEasyState").gameObject,
                Ui.Button(panel.transform, "BtnHard", "Hard", view, "OnClickHardState").gameObject,
                Ui.Button(panel.transform, "BtnInsane", "Insane", view, "OnClickInsaneState").gameObject
            });
            ChapterRewardsView chapterRewards = Ui.Add<ChapterRewardsView>(panel.transform, "ChapterRewards");
            Inspector.Set(chapterRewards, "progressBar", Ui.Add<tk2dClippedSprite>(chapterRewards.transform, "StarBar"));
            // Each of the three boxes gets a collect button targeting the box itself, a box icon,
            // a star count text and a Collect marker, and the boxes are then handed to the chapter
            // rewards view.
            ChapterRewardBox[] boxes = new ChapterRewardBox[3];
            for (int i = 0; i < 3; i++)
            {
                ChapterRewardBox box = Ui.Add<ChapterRewardBox>(chapterRewards.transform, "Box" + (i + 1));
                Ui.Button(box.transform, "BtnCollect", null, box, "OnClickCollect");
                Inspector.Set(box, "icon", Ui.Sprite(box.transform, "Icon", "box"));
                Inspector.Set(box, "amount", Ui.Text(box.transform, "Stars", ""));
                Inspector.Set(box, "collectableObj", Ui.Text(box.transform, "Collectable", "Collect").gameObject);
                boxes[i] = box;
            }
            Inspector.Set(chapterRewards, "boxes", boxes);
            Inspector.Set(view, "chapterRewardsView", chapterRewards);
            // Activated only at the end, after LevelView and ChapterRewardsView have all their
            // references.
            panel.SetActive(true);
        }

        /// <summary>
        /// Wires the treasure and endless modes on the menu. Each mode gets a menu button and a
        /// popup that starts hidden, and three alert panels announce the unlocks.
        /// </summary>
        private static void SpecialLevels(Transform root, MenuController menu)
        {
            GameObject treasureButton = Ui.Button(root, "BtnTreasure", "Treasure", menu, "OnClickTreasureBtn").gameObject;
            // A DOTweenAnimation on a Glow child of the treasure button.
            Ui.Add<DG.Tweening.DOTweenAnimation>(treasureButton.transform, "Glow");
            Inspector.Set(menu, "treasureLevelBtn", treasureButton);
            Inspector.Set(menu, "treasureLevelCountdown", Ui.Text(treasureButton.transform, "Countdown", ""));
            TreasureMapPopup treasure = Ui.Add<TreasureMapPopup>(root, "TreasurePopup");
            treasure.modeDescription = Ui.Text(treasure.transform, "Mode", "");
            treasure.xpText = Ui.Text(treasure.transform, "Xp", "");
            treasure.countdown = Ui.Text(treasure.transform, "Countdown", "");
            treasure.playableContainer = Ui.Go(treasure.transform, "Playable");
            // Only the Playable group gets a Play button, again routed to OnClickStartLevel; the
            // Unplayable group has no children here.
            Ui.Button(treasure.playableContainer.transform, "BtnPlay", "Play", menu, "OnClickStartLevel");
            treasure.unplayableContainer = Ui.Go(treasure.transform, "Unplayable");
            // Close sits outside both groups and calls the popup's own Hide.
            Ui.Button(treasure.transform, "BtnClose", "Close", treasure, "Hide");
            treasure.gameObject.SetActive(false);
            Inspector.Set(menu, "treasurePopup", treasure);

            Inspector.Set(menu, "endlessLevelBtn", Ui.Button(root, "BtnEndless", "Endless", menu, "OnClickEndlessBtn").gameObject);
            // The endless popup is a plain GameObject with no component of its own, and its Close
            // calls the menu's RefreshLevel.
            GameObject endless = Ui.Go(root, "EndlessPopup");
            Ui.Text(endless.transform, "Title", "Endless: survive as long as you can");
            Ui.Button(endless.transform, "BtnPlay", "Play", menu, "OnClickStartLevel");
            Ui.Button(endless.transform, "BtnClose", "Close", menu, "RefreshLevel");
            endless.SetActive(false);
            Inspector.Set(menu, "endlessPopup", endless);

            Inspector.Set(menu, "endlessAlertPanel", Ui.Alert(root, "EndlessAlert", "Endless mode unlocked!"));
            Inspector.Set(menu, "treasureAlertPanel", Ui.Alert(root, "TreasureAlert", "Treasure levels unlocked!"));
            AlertPanel daily = Ui.Alert(root, "DailyAlert", "Daily missions unlocked!");
            Ui.Text(daily.transform, "Reward", "");
            Ui.Text(daily.transform, "Reward amount", "");
            // The extra text goes under a child named BtnClose, which must already exist in what
            // Ui.Alert builds, because Transform.Find returns null when no such child exists.
            Ui.Text(daily.transform.Find("BtnClose"), "TextMesh1", "");
            Inspector.Set(menu, "dailyAlertPanel", daily);
        }

        /// <summary>
        /// Returned hidden and stored on the menu as freeAdsPopup; both of its buttons target the
        /// menu.
        /// </summary>
        private static GameObject FreeAdsPopup(Transform root, MenuController menu)
        {
            GameObject popup = Ui.Go(root, "FreeAdsPopup");
            Ui.Text(popup.transform, "Message", "Watch a video for free gold");
            Ui.Button(popup.transform, "BtnWatch", "Watch", menu, "OnClickWatchAds");
            Ui.Button(popup.transform, "BtnClose", "Close", menu, "OnClickCloseAds");
            popup.SetActive(false);
            return popup;
        }

        /// <summary>
        /// Builds the daily-mission controller, the three-row mission list and the missions button;
        /// the list and the button reference each other, and both start hidden.
        /// </summary>
        private static DailyMissionBtn DailyMissions(Transform root)
        {
            DailyMissionController controller = Ui.Add<DailyMissionController>(root, "DailyMissionController");
            // The mission definitions come from RewardsBuilder.DailyMissions, and the controller
            // is not otherwise referenced here.
            controller.registerMissions = RewardsBuilder.DailyMissions();
            ListDailyMissionPanel panel = Ui.Add<ListDailyMissionPanel>(root, "ListDailyMissionPanel");
            DailyMissionBtn button = Ui.Add<DailyMissionBtn>(root, "DailyMissionBtn");
            GameObject[] rows = new GameObject[3];
            tk2dTextMesh[] descriptions = new tk2dTextMesh[3];
            tk2dTextMesh[] rewards = new tk2dTextMesh[3];
            tk2dUIItem[] claims = new tk2dUIItem[3];
            GameObject[] claimed = new GameObject[3];
            // The arrays are filled in parallel, so index i in rows, descriptions, rewards,
            // claimButtons and claimedMarks all refer to row i.
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = Ui.Go(panel.transform, "Mission" + (i + 1));
                descriptions[i] = Ui.Text(rows[i].transform, "Description", "");
                rewards[i] = Ui.Text(rows[i].transform, "Reward", "");
                // Claim buttons get a null target and method here; the panel receives them only
                // through the claimButtons array.
                claims[i] = Ui.Button(rows[i].transform, "BtnClaim", "Claim", null, null);
                claimed[i] = Ui.Sprite(rows[i].transform, "Claimed", "check").gameObject;
            }
            Inspector.Set(panel, "rows", rows);
            Inspector.Set(panel, "descriptions", descriptions);
            Inspector.Set(panel, "rewards", rewards);
            Inspector.Set(panel, "claimButtons", claims);
            Inspector.Set(panel, "claimedMarks", claimed);
            // A two-way link: the panel keeps the button's GameObject and the button keeps the
            // panel.
            Inspector.Set(panel, "dailyMissionBtn", button.gameObject);
            Ui.Button(panel.transform, "BtnClose", "x", panel, "Close");
            panel.gameObject.SetActive(false);
            Ui.Button(button.transform, "Button", "Missions", button, "OnClickDailyMissionBtn");
            Inspector.Set(button, "redDotSprite", Ui.Sprite(button.transform, "RedDot", "red_dot"));
            Inspector.Set(button, "yellowDotSprite", Ui.Sprite(button.transform, "YellowDot", "yellow_dot"));
            Inspector.Set(button, "listDailyMissionPanel", panel);
            button.gameObject.SetActive(false);
            return button;
        }

        /// <summary>
        /// Builds the settings panel under a tweened bg: links, close, Facebook and Google Play
        /// logins, three sliders, and the language picker with one flag per Language value. The
        /// panel is returned hidden.
        /// </summary>
        private static SettingPanelController Settings(Transform root)
        {
            SettingPanelController settings = Ui.Add<SettingPanelController>(root, "SettingPanel");
            Transform bg = Ui.Go(settings.transform, "bg").transform;
            settings.tweeners = new[] { bg.gameObject.AddComponent<DG.Tweening.DOTweenAnimation>() };
            Ui.Button(bg, "Support", "Support", null, null);
            Ui.Button(bg, "Rate us", "Rate us", settings, "OpenURL");
            tk2dUIItem close = Ui.Button(bg, "CloseBtn", null, settings, "ClosePanel");
            // The close button has no caption of its own; its OK text sits under a separate
            // ButtonGraphic child.
            Ui.Text(Ui.Go(close.transform, "ButtonGraphic").transform, "TextMesh1", "OK");
            Inspector.Set(settings, "facebookBtn", Ui.Button(bg, "BtnFacebook", "Facebook", settings, "LogInFacebook"));
            Inspector.Set(settings, "playServiceBtn", Ui.Button(bg, "BtnPlayService", "Google Play", settings, "LogInGooglePlayService"));

            // Each scrollbar sends its scroll message to its own GameObject, where the matching
            // slider component is attached. The sensitivity slider uses OnSensivityValueChange and
            // the other two use OnSliderValueChange.
            tk2dUIScrollbar music = Ui.Add<tk2dUIScrollbar>(bg, "MusicSlider");
            MusicVolumeSlider musicSlider = music.gameObject.AddComponent<MusicVolumeSlider>();
            music.sendMessageTarget = music.gameObject;
            music.SendMessageOnScrollMethodName = "OnSliderValueChange";
            tk2dUIScrollbar sfx = Ui.Add<tk2dUIScrollbar>(bg, "SfxSlider");
            SfxVolumeSlider sfxSlider = sfx.gameObject.AddComponent<SfxVolumeSlider>();
            // Only the sfx slider is given its scrollbar as slider, while both sfx and sensitivity
            // get a clipped Fill sprite as foreground.
            Inspector.Set(sfxSlider, "slider", sfx);
            Inspector.Set(sfxSlider, "foreground", Ui.Add<tk2dClippedSprite>(sfx.transform, "Fill"));
            sfx.sendMessageTarget = sfx.gameObject;
            sfx.SendMessageOnScrollMethodName = "OnSliderValueChange";
            tk2dUIScrollbar sensitivity = Ui.Add<tk2dUIScrollbar>(bg, "SensitivitySlider");
            SensitivitySlider sensitivitySlider = sensitivity.gameObject.AddComponent<SensitivitySlider>();
            Inspector.Set(sensitivitySlider, "foreground", Ui.Add<tk2dClippedSprite>(sensitivity.transform, "Fill"));
            sensitivity.sendMessageTarget = sensitivity.gameObject;
            sensitivity.SendMessageOnScrollMethodName = "OnSensivityValueChange";

            // The language button is clicked through its own tk2dUIItem, which sends OnClickFlag
            // to itself. Its tkTexts are the three slider labels, given as strings such as
            // setting_music.
            LanguageButtonController language = Ui.Add<LanguageButtonController>(bg, "BtnLanguage");
            tk2dUIItem languageButton = language.gameObject.AddComponent<tk2dUIItem>();
            languageButton.sendMessageTarget = language.gameObject;
            languageButton.SendMessageOnClickMethodName = "OnClickFlag";
            Ui.Sprite(language.transform, "ButtonGraphic", "button");
            Ui.Sprite(language.transform, "AnimatedSprite", "flag_glow");
            Ui.Text(language.transform, "IconText", "language");
            Inspector.Set(language, "flagSprite", Ui.Sprite(language.transform, "Flag", ""));
            Inspector.Set(language, "tkTexts", new[]
            {
                Ui.Text(bg, "MusicLabel", "setting_music"),
                Ui.Text(bg, "SfxLabel", "setting_sfx"),
                Ui.Text(bg, "SensitivityLabel", "setting_sensitivity")
            });
            GameObject flags = Ui.Go(bg, "FlagPanel");
            // A single highlight sprite is created before the loop and shared by every flag.
            tk2dSprite highlight = Ui.Sprite(flags.transform, "Highlight", "flag_highlight");
            // Enum.GetValues yields one FlagButton per Language value, named Flag plus the value
            // and using the value's name as its icon sprite. Each flag knows its language, the
            // shared highlight and the language button.
            foreach (Language l in System.Enum.GetValues(typeof(Language)))
            {
                FlagButton flag = Ui.Add<FlagButton>(flags.transform, "Flag" + l);
                Ui.Button(flag.transform, "Button", null, flag, "OnClickFlag");
                Ui.Sprite(flag.transform, "Icon", l.ToString());
                Inspector.Set(flag, "language", l);
                Inspector.Set(flag, "highlight", highlight);
                Inspector.Set(flag, "languageButton", language);
            }
            // OK calls OnClickOk on the language controller; the flag panel starts hidden and is
            // stored as flagCollectionPanel.
            Ui.Button(flags.transform, "BtnOk", "OK", language, "OnClickOk");
            flags.SetActive(false);
            Inspector.Set(language, "flagCollectionPanel", flags);
            settings.gameObject.SetActive(false);
            return settings;
        }
    }
}
