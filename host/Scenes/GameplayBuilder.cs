/*
 * Builds the gameplay scene's object tree in code. Build makes a UI group, with a canvas for the
 * HUD and a bundle for the popups. It then makes the player with its camera, aim assist and gun
 * list, and a GameController object that carries the enemy and gun factories, the game controller
 * and the enemy introduction. Hud, Bar and EndPopup return the component they made, so the caller
 * can wire it into further fields. BuildTerrain stands apart and builds the map with gates, boss
 * point, walls and music. Prefab paths go through GameplayPrefabs.Load, and many private fields
 * are filled by name through Inspector.Set, which the compiler does not check.
 */
using System;
using System.Collections.Generic;
using EZCameraShake;
using Enemies;
using Guns;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host.Scenes
{
    /// <summary>
    /// GameplayLogic, loaded beside a level's terrain: the HUD ("UIGroup/Canvas/GameplayUI") and the popups
    /// ("UIGroup/Tk2dBundle"), the player (camera, guns, aim assist) and the level's controller with its factories.
    /// The terrain scenes (one builder for all) hold the map: gates, boss point, cut-scene, ground and walls.
    /// </summary>
    public static class GameplayBuilder
    {
        public static void Build()
        {
            // The HUD goes under the canvas and the popups under its sibling Tk2dBundle. Hud takes
            // both because the tutorial sits on the canvas while the pause, end and revive popups
            // sit in the bundle.
            Transform group = Ui.Go(null, "UIGroup").transform;
            Transform canvas = Ui.Add<CanvasScaler>(group, "Canvas").transform;
            Transform bundle = Ui.Go(group, "Tk2dBundle").transform;
            UiGameplayController hud = Hud(canvas, bundle);

            // The "Player" tag is the one Rocket lists in its ignoredTags in GameplayPrefabs, so
            // rockets pass through the player.
            Transform player = Ui.Add<BaseMainCharacter>(null, "Player").transform;
            player.gameObject.tag = "Player";
            player.gameObject.AddComponent<AttackTarget>();
            SphereCollider body = player.gameObject.AddComponent<SphereCollider>();
            body.radius = 0.4f;
            body.center = new Vector3(0f, 1.5f, 0f);
            Camera camera = Ui.Add<Camera>(player, "Camera");
            // The camera sits at the body's centre, 1.5 above the player's origin, so changing
            // body.center also moves the eye point.
            camera.transform.localPosition = body.center;
            camera.gameObject.tag = "MainCamera";
            camera.gameObject.AddComponent<CameraShaker>();
            // Aim assist targets objects tagged "Enemy", the tag GameplayPrefabs.Enemy gives each
            // enemy. This one instance is shared by the character and the gun list.
            AimAssist aim = camera.gameObject.AddComponent<AimAssist>();
            Inspector.Set(aim, "aimSensitivityRatio", 2f);
            Inspector.Set(aim, "targetTags", new List<string> { "Enemy" });
            BaseMainCharacter character = player.GetComponent<BaseMainCharacter>();
            character.mainCamera = camera;
            character.aim = aim;
            // Pitch (X) is held between -40 and 20, and yaw (Y) between -60 and 60; only the X
            // range is asymmetric.
            Inspector.Set(character, "rotationLimits", new PlayerRotation { minRotationX = -40f, maxRotationX = 20f, minRotationY = -60f, maxRotationY = 60f });
            // The gun list and its "Guns" parent are children of the camera, so the guns turn with
            // the view.
            GunList guns = Ui.Add<GunList>(camera.transform, "GunList");
            guns.gunParent = Ui.Go(camera.transform, "Guns").transform;
            Inspector.Set(guns, "aimAssist", aim);

            GameObject controller = Ui.Go(null, "GameController");
            EnemyFactory enemies = controller.AddComponent<EnemyFactory>();
            // The element type is found by name in EnemyFactory's assembly and built by Activator,
            // where true also admits a non-public constructor. Entry i holds the prefabs of
            // EnemyIds[i], giving five entries with 6, 4, 3, 1 and 1 prefabs; for example, entry 0
            // loads "Enemy/101" to "Enemy/106".
            Type arrayType = typeof(EnemyFactory).Assembly.GetType("Enemies.EnemyArrayBasedOnType");
            Array arrays = Array.CreateInstance(arrayType, GameplayPrefabs.EnemyIds.Length);
            for (int i = 0; i < arrays.Length; i++)
            {
                object array = Activator.CreateInstance(arrayType, true);
                Inspector.Set(array, "enemyPrefabs", Array.ConvertAll(GameplayPrefabs.EnemyIds[i], id => GameplayPrefabs.Load<GameObject>("Enemy/" + id)));
                arrays.SetValue(array, i);
            }
            Inspector.Set(enemies, "enemyTypePrefabs", arrays);
            GunFactory factory = controller.AddComponent<GunFactory>();
            // Three families of three tiers each are filled below, family by family.
            factory.gunFamilies = new GunFamily.GunFamily[3];
            for (int family = 0; family < 3; family++)
            {
                factory.gunFamilies[family] = new GunFamily.GunFamily { tiers = new GunFamily.GunTier[3] };
                for (int tier = 0; tier < 3; tier++)
                {
                    // A gun belongs to a family and tier when id / 10 equals (family + 1) * 10 +
                    // tier + 1. Family 0, tier 0 gives 11 and takes 111 and 112, while family 0,
                    // tier 2 gives 13 and takes 131. Family 2, tier 2 gives 33, which no id in
                    // GunIds matches, so that tier gets an empty prefab array.
                    int[] ids = Array.FindAll(GameplayPrefabs.GunIds, id => id / 10 == (family + 1) * 10 + tier + 1);
                    factory.gunFamilies[family].tiers[tier] = new GunFamily.GunTier { gunPrefabs = Array.ConvertAll(ids, id => GameplayPrefabs.Load<GameObject>("Gun/" + id)) };
                }
            }
            // The time panel is found with GetComponentInChildren, which skips inactive objects,
            // so TimePanel has to be active under the HUD when Hud returns.
            GameController game = controller.AddComponent<GameController>();
            Inspector.Set(game, "enemyFactory", enemies);
            Inspector.Set(game, "timeline", controller.AddComponent<TimelineSystem>());
            Inspector.Set(game, "timePanel", hud.GetComponentInChildren<TimePanelController>());
            // 501 is the id of the last EnemyIds group, the group whose prefab
            // GameplayPrefabs.Enemy builds without move or attack controllers.
            Inspector.Set(game, "minionId", 501);
            EnemyIntroductionController introduction = controller.AddComponent<EnemyIntroductionController>();
            // The introduction panel starts inactive in the popup bundle, and its name text starts
            // empty.
            GameObject panel = Ui.Go(bundle, "EnemyIntroduction", false);
            Inspector.Set(introduction, "panel", panel);
            Inspector.Set(introduction, "enemyName", Ui.Text(panel.transform, "Name", string.Empty));
        }

        /// <summary>A level's terrain: the map with its four gates ahead of the player, the boss point and the ground.</summary>
        public static void BuildTerrain()
        {
            // The gates, boss point, cut-scene, ground, walls and music are all made as children
            // of the map object.
            MapManager map = Ui.Add<MapManager>(null, "Map");
            PathsNoisesController gates = Ui.Add<PathsNoisesController>(map.transform, "Gates");
            PathNoisesController[] gate = new PathNoisesController[4];
            for (int i = 0; i < gate.Length; i++)
            {
                gate[i] = Ui.Add<PathNoisesController>(gates.transform, "Gate" + i);
                // Gates 0 to 3 stand at x 0, -10, 10 and -20, all at z 25, and are turned 180
                // degrees about Y to face toward negative z. They are handed to the controller as
                // one array in this order.
                gate[i].transform.position = new Vector3(new[] { 0f, -10f, 10f, -20f }[i], 0f, 25f);
                gate[i].transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            }
            Inspector.Set(gates, "pathNoises", gate);
            Inspector.Set(map, "pathsNoisesController", gates);
            Transform boss = Ui.Go(map.transform, "BossSpawnPoint").transform;
            // The boss point lies 5 further along z than the gates and faces the same way.
            boss.position = new Vector3(0f, 0f, 30f);
            boss.rotation = Quaternion.Euler(0f, 180f, 0f);
            Inspector.Set(map, "bossSpawnPoint", boss);
            map.cutSceneManager = Ui.Add<CutSceneManager>(map.transform, "CutScene");
            // The first-meeting cut-scene object is created inactive.
            Inspector.Set(map.cutSceneManager, "firstMetCutscene", Ui.Go(map.cutSceneManager.transform, "FirstMet", false));
            // The ground is 200 by 200 and 1 thick, centred at y -0.5, so its top face is at y 0.
            Wall(map.transform, "Ground", new Vector3(0f, -0.5f, 0f), new Vector3(200f, 1f, 200f));
            for (int i = 0; i < 4; i++)
            {
                // Rotating (0, 5, 60) by 90 degrees per step places walls 0 to 3 at z 60, x 60, z
                // -60 and x -60. The even walls span 120 along x and the odd ones 120 along z,
                // each 10 high from y 0 to 10.
                Vector3 side = Quaternion.Euler(0f, 90f * i, 0f) * new Vector3(0f, 5f, 60f);
                Wall(map.transform, "Wall" + i, side, i % 2 == 0 ? new Vector3(120f, 10f, 1f) : new Vector3(1f, 10f, 120f));
            }
            Inspector.Set(Ui.Add<AmbientMusicData>(map.transform, "Music"), "audioClip", AudioClip.Create("music_battle", 120f));
        }

        /// <summary>
        /// Each wall is a bare box collider tagged "Terrain", the tag that bullets stop at and
        /// rockets explode on in GameplayPrefabs. Its extent comes from the collider size, not from
        /// the transform's scale.
        /// </summary>
        private static void Wall(Transform parent, string name, Vector3 position, Vector3 size)
        {
            BoxCollider box = Ui.Add<BoxCollider>(parent, name);
            box.gameObject.tag = "Terrain";
            box.transform.position = position;
            box.size = size;
        }

        private static UiGameplayController Hud(Transform canvas, Transform bundle)
        {
            UiGameplayController hud = Ui.Add<UiGameplayController>(canvas, "GameplayUI");
            Transform t = hud.transform;
            hud.touchpad = Ui.Add<ETCTouchPad>(t, "TouchPad");
            // The touchpad and the joystick report moves to different handlers but share
            // OnMoveEnd.
            hud.touchpad.onMove.AddListener(hud.OnMove);
            hud.touchpad.onMoveEnd.AddListener(hud.OnMoveEnd);
            hud.joystick = Ui.Add<ETCJoystick>(t, "Joystick");
            hud.joystick.onMove.AddListener(hud.OnMoveJoystick);
            hud.joystick.onMoveEnd.AddListener(hud.OnMoveEnd);

            hud.crosshair = Ui.Add<CrossHairController>(t, "Crosshair");
            Inspector.Set(hud.crosshair, "hit", Ui.Add<Image>(hud.crosshair.transform, "Hit").gameObject);
            Inspector.Set(hud.crosshair, "outerRing", Ui.Add<Image>(hud.crosshair.transform, "OuterRing").gameObject);
            // The element list is read after Hit and OuterRing are added, so both are in it; an
            // Image added to the crosshair afterwards would not be.
            Inspector.Set(hud.crosshair, "crosshairElements", hud.crosshair.GetComponentsInChildren<Image>());
            Inspector.Set(hud.crosshair, "attackBoostColor", Color.red);

            // The ammo panel controller goes on the GameObject that Bar returns, so the ammo panel
            // is a ten-unit bar as well.
            hud.ammoPanelController = Bar(t, "AmmoPanel").gameObject.AddComponent<AmmoPanelController>();
            Inspector.Set(hud.ammoPanelController, "ammoStateText", Ui.Add<Text>(hud.ammoPanelController.transform, "Ammo"));
            // The Reloading text is found by path under the reload bar just made, and is then
            // hidden.
            Inspector.Set(Ui.Add<Image>(t, "ReloadBar").gameObject.AddComponent<ReloadBarController>(), "reloadText", Ui.Add<Text>(t.Find("ReloadBar"), "Reloading"));
            t.Find("ReloadBar/Reloading").gameObject.SetActive(false);
            hud.healthBar = Bar(t, "HealthBar");
            hud.shieldBar = Bar(t, "ShieldBar");
            // This TimePanel is the one Build later finds and hands to the game controller.
            Inspector.Set(Ui.Add<TimePanelController>(t, "TimePanel"), "timeText", Ui.Add<Text>(t.Find("TimePanel"), "Time"));
            ComboCounter combo = Ui.Add<ComboCounter>(t, "Combo");
            Inspector.Set(combo, "comboTime", 3);
            Image comboBar = Ui.Add<Image>(combo.transform, "Bar");
            Ui.Add<Image>(comboBar.transform, "Fill");
            // The combo bar and the kills text both start hidden.
            comboBar.gameObject.SetActive(false);
            Inspector.Set(combo, "comboBar", comboBar);
            Inspector.Set(combo, "comboText", Ui.Add<Text>(combo.transform, "Kills"));
            combo.transform.Find("Kills").gameObject.SetActive(false);
            hud.textCountEnemy = Ui.Add<Text>(t, "EnemyCount");

            hud.harmEffect = Ui.Add<HarmEffectController>(t, "HarmEffect");
            // HarmInformation is found by name and built the same way as the enemy arrays. Entries
            // 0 and 1 are Blood and BrokenGlass, each with a blank 1280 by 720 texture named after
            // the effect. That texture becomes a sprite with its pivot at the lower-left corner
            // and 100 pixels per unit.
            Type harmType = typeof(HarmEffectController).Assembly.GetType("HarmInformation");
            Array harms = Array.CreateInstance(harmType, 2);
            HarmEffects[] effects = { HarmEffects.Blood, HarmEffects.BrokenGlass };
            for (int i = 0; i < effects.Length; i++)
            {
                HarmEffects effect = effects[i];
                object harm = Activator.CreateInstance(harmType, true);
                Inspector.Set(harm, "type", effect);
                Texture2D texture = new Texture2D(1280, 720) { name = effect.ToString() };
                Inspector.Set(harm, "sprite", Sprite.Create(texture, new Rect(0f, 0f, 1280f, 720f), Vector2.zero, 100f));
                harms.SetValue(harm, i);
            }
            Inspector.Set(hud.harmEffect, "harmEffects", harms);
            Image harmImage = Ui.Add<Image>(hud.harmEffect.transform, "Effect");
            // The effect image is disabled rather than deactivated, so the harm effect's object
            // stays active.
            harmImage.enabled = false;
            Inspector.Set(hud.harmEffect, "effectImage", harmImage);

            hud.bossHealthBar = Ui.Add<BossHealthBarController>(t, "BossHealthBar");
            Inspector.Set(hud.bossHealthBar, "topFillImage", Ui.Add<Image>(hud.bossHealthBar.transform, "Top"));
            Inspector.Set(hud.bossHealthBar, "middleFillImage", Ui.Add<Image>(hud.bossHealthBar.transform, "Middle"));
            Inspector.Set(hud.bossHealthBar, "damageEffectPrefab", GameplayPrefabs.Load<DamageEffect>("DamageEffect"));
            Inspector.Set(hud.bossHealthBar, "bossName", Ui.Add<Text>(hud.bossHealthBar.transform, "Name"));
            // The boss bar is hidden only after all its fields are set.
            hud.bossHealthBar.gameObject.SetActive(false);

            hud.actionButtonGroup = Ui.Add<ActionButtonGroup>(t, "ActionButtons");
            Transform actions = hud.actionButtonGroup.transform;
            // The fire button gets no click method. Instead it sends OnClickButtonFire to the HUD
            // on press and OnClickButtonFireUp on release.
            tk2dUIItem fire = Ui.Button(actions, "BtnFire", "Fire", hud, null);
            fire.SendMessageOnDownMethodName = "OnClickButtonFire";
            fire.SendMessageOnReleaseMethodName = "OnClickButtonFireUp";
            Ui.Button(actions, "BtnReload", "Reload", hud, "OnClickButtonReload");
            hud.switchGunButton = Ui.Button(actions, "BtnSwitch", "Switch", hud, "OnClickButtonSwitch").gameObject;
            hud.pauseButton = Ui.Add<PauseButtonController>(t, "BtnPause");
            Ui.Button(hud.pauseButton.transform, "Button", "||", hud.pauseButton, "OnClick");
            ItemOverlay overlay = Ui.Add<ItemOverlay>(t, "ItemOverlay");
            Inspector.Set(hud, "itemOverlay", overlay);
            // The item overlay gets two slots, Slot1 and Slot2, as transforms.
            overlay.gameObject.AddComponent<ItemButtonsInitializer>().itemButtonSlots = new[] { Ui.Go(overlay.transform, "Slot1").transform, Ui.Go(overlay.transform, "Slot2").transform };

            hud.tutorial = TutorialBuilder.Popup(canvas, hud);

            hud.pausePopup = Ui.Add<PausePopupController>(bundle, "PausePopup");
            hud.pausePopup.gameObject.SetActive(false);
            // The pause, revive and buy-revive popups get empty tween arrays.
            hud.pausePopup.tweeners = new DG.Tweening.DOTweenAnimation[0];
            Transform pause = hud.pausePopup.transform;
            // The Continue and Menu buttons are made with no target. Each then gets a controller
            // on its own object and is pointed at that object, so OnClick reaches
            // ContinueButtonController or MenuButtonController.
            tk2dUIItem resume = Ui.Button(pause, "BtnContinue", "Continue", null, "OnClick");
            resume.sendMessageTarget = resume.gameObject.AddComponent<ContinueButtonController>().gameObject;
            hud.pausePopup.btnMenu = Ui.Button(pause, "BtnMenu", "Menu", null, "OnClick").gameObject;
            hud.pausePopup.btnMenu.GetComponent<tk2dUIItem>().sendMessageTarget = hud.pausePopup.btnMenu.AddComponent<MenuButtonController>().gameObject;

            hud.winPopup = EndPopup<WinPopupController>(bundle, "WinPopup");
            hud.losePopup = EndPopup<LosePopupController>(bundle, "LosePopup");
            // The RevivePopUp holder stays active, while both popups in it are hidden once set up.
            GameObject revive = Ui.Go(bundle, "RevivePopUp");
            hud.revivePopup = Ui.Add<RevivePopUpController>(revive.transform, "RevivePopup");
            hud.revivePopup.tweeners = new DG.Tweening.DOTweenAnimation[0];
            Inspector.Set(hud.revivePopup, "message", Ui.Text(hud.revivePopup.transform, "Message", string.Empty));
            Ui.Button(hud.revivePopup.transform, "BtnUse", "Use", hud.revivePopup, "UseReviveItem");
            Ui.Button(hud.revivePopup.transform, "BtnContinue", "Continue", hud.revivePopup, "Continue");
            hud.revivePopup.gameObject.SetActive(false);
            hud.buyRevivePopup = Ui.Add<BuyRevivePopUpController>(revive.transform, "BuyRevivePopup");
            hud.buyRevivePopup.tweeners = new DG.Tweening.DOTweenAnimation[0];
            Transform bg = Ui.Go(hud.buyRevivePopup.transform, "bg").transform;
            // Each buy-revive button gets no label but a ButtonGraphic child holding an empty text
            // mesh.
            Ui.Text(Ui.Go(Ui.Button(bg, "BuyButton", null, hud.buyRevivePopup, "BuyReviveItem").transform, "ButtonGraphic").transform, "TextMesh0", string.Empty);
            Ui.Text(Ui.Go(Ui.Button(bg, "ContinueButton", null, hud.buyRevivePopup, "Continue").transform, "ButtonGraphic").transform, "TextMesh1", string.Empty);
            hud.buyRevivePopup.gameObject.SetActive(false);
            return hud;
        }

        /// <summary>A bar of ten units, each shown while the percent is over its tenth.</summary>
        private static UnitBarController Bar(Transform parent, string name)
        {
            // Unit i gets amount i * 10, so the ten units carry 0, 10, up to 90, and each has a
            // Fill image.
            UnitBarController bar = Ui.Add<UnitBarController>(parent, name);
            GameObject units = Ui.Go(bar.transform, "Units");
            for (int i = 0; i < 10; i++)
            {
                HealthUnit unit = Ui.Add<HealthUnit>(units.transform, "Unit" + i);
                Inspector.Set(unit, "amount", i * 10);
                Ui.Add<Image>(unit.transform, "Fill");
            }
            Inspector.Set(bar, "unitsGroup", units);
            return bar;
        }

        /// <summary>The win or lose popup: the Spine banner, the objective stars, the battle stats, mastery points, gold and the buttons.</summary>
        private static T EndPopup<T>(Transform parent, string name) where T : EndGamePopupController
        {
            T popup = Ui.Add<T>(parent, name);
            Transform t = popup.transform;
            popup.spineAnimation = Ui.Add<SkeletonAnimation>(t, "Banner");
            popup.foregroundContainer = Ui.Go(t, "Foreground", false);
            Transform fg = popup.foregroundContainer.transform;
            // The foreground animator loops a 0.1 idle clip and plays a 0.5 show clip once through
            // a "show" parameter. The foreground itself starts inactive.
            popup.foregroundAnimator = popup.foregroundContainer.AddComponent<Animator>();
            popup.foregroundAnimator.AddClip("idle", 0.1f, true);
            popup.foregroundAnimator.AddClip("show", 0.5f, false);
            popup.foregroundAnimator.BindParameter("show", "show");
            popup.delayShowContainer = 0.5f;
            // The sound is sfx_win only when T is exactly WinPopupController; any other T gets
            // sfx_lose.
            popup.sfx = AudioClip.Create(typeof(T) == typeof(WinPopupController) ? "sfx_win" : "sfx_lose", 2f);
            popup.objectivesContainer = Ui.Add<EndGameObjectivesContainer>(fg, "Objectives");
            string[] stars = { "killStar", "timeStar", "hpRemainStar" };
            for (int i = 0; i < stars.Length; i++)
            {
                // Stars are named Star1 to Star3, keyed objective_1 to objective_3, and stored in
                // the container's killStar, timeStar and hpRemainStar in that order. Each star
                // loops an empty clip and plays collectStar once.
                ObjectiveStarView star = Ui.Add<ObjectiveStarView>(popup.objectivesContainer.transform, "Star" + (i + 1));
                Animator anim = star.gameObject.AddComponent<Animator>();
                anim.AddClip("empty", 0.1f, true);
                anim.AddClip("collectStar", 0.3f, false);
                anim.BindParameter("collectStar", "collectStar");
                Inspector.Set(star, "anim", anim);
                Inspector.Set(star, "description", Ui.Text(star.transform, "Text", string.Empty));
                Inspector.Set(star, "key", "objective_" + (i + 1));
                Inspector.Set(popup.objectivesContainer, stars[i], star);
            }
            popup.battleStatsContainer = Ui.Add<BattleStatsContainer>(fg, "BattleStats");
            foreach (string stat in new[] { "killBar", "timeBar", "hpRemainBar" })
            {
                // Each stat name serves three purposes: the bar's object name, its icon's sprite
                // name and the container field it fills.
                BattleStatBar bar = Ui.Add<BattleStatBar>(popup.battleStatsContainer.transform, stat);
                Inspector.Set(bar, "icon", Ui.Sprite(bar.transform, "Icon", stat));
                Inspector.Set(bar, "labelValue", Ui.Text(bar.transform, "Value", string.Empty));
                Inspector.Set(bar, "foreGround", Ui.Add<tk2dClippedSprite>(bar.transform, "Fill"));
                Inspector.Set(popup.battleStatsContainer, stat, bar);
            }
            popup.mpDisplayBar = Ui.Add<MasteryPointDisplayBar>(fg, "MasteryPoints");
            Inspector.Set(popup.mpDisplayBar, "label", Ui.Text(popup.mpDisplayBar.transform, "Points", string.Empty));
            Inspector.Set(popup.mpDisplayBar, "bar", Ui.Add<tk2dClippedSprite>(popup.mpDisplayBar.transform, "Bar"));
            popup.goldView = Ui.Add<EndGameGoldView>(fg, "Gold");
            Inspector.Set(popup.goldView, "labelGold", Ui.Text(popup.goldView.transform, "Value", string.Empty));
            Transform buttons = Ui.Go(fg, "Buttons").transform;
            // Win and lose popups call different methods for replay and menu, but Armory calls
            // BackToArmory on both.
            bool win = popup is WinPopupController;
            Ui.Button(buttons, "BtnReplay", "Replay", popup, win ? "ClickBtnReplay" : "Replay");
            Ui.Button(buttons, "BtnMenu", "Menu", popup, win ? "ClickBtnMenu" : "BackToMenu");
            popup.btnArmory = Ui.Button(buttons, "BtnArmory", "Armory", popup, "BackToArmory").gameObject;
            WinPopupController winPopup = popup as WinPopupController;
            if (winPopup != null)
            {
                // Only the win popup gets these: a Next button, an inactive level-up container,
                // three hidden reward sprites each with a quantity text, the hidden video-offer
                // popup with watch and skip buttons, and a hidden "x2" bonus text.
                Ui.Button(buttons, "BtnNext", "Next", popup, "ClickBtnNext");
                winPopup.levelUpContainer = Ui.Go(fg, "LevelUp", false);
                tk2dSprite[] rewards = new tk2dSprite[3];
                for (int i = 0; i < rewards.Length; i++)
                {
                    rewards[i] = Ui.Sprite(fg, "Reward" + i, string.Empty);
                    Ui.Text(rewards[i].transform, "Quantity", string.Empty);
                    rewards[i].gameObject.SetActive(false);
                }
                Inspector.Set(winPopup, "rewardItemSprites", rewards);
                winPopup.popupXEndReward = Ui.Add<PopupXendReward>(t, "PopupXEndReward");
                Transform video = winPopup.popupXEndReward.transform;
                Inspector.Set(winPopup.popupXEndReward, "goldText", Ui.Text(video, "Gold", string.Empty));
                Inspector.Set(winPopup.popupXEndReward, "masteryPointText", Ui.Text(video, "Points", string.Empty));
                Ui.Button(video, "BtnWatch", "Watch video", winPopup.popupXEndReward, "WatchVideo");
                Ui.Button(video, "BtnSkip", "No, thanks", winPopup.popupXEndReward, "Next");
                winPopup.popupXEndReward.gameObject.SetActive(false);
                winPopup.txtEventNoen = Ui.Text(fg, "EventBonus", "x2");
                winPopup.txtEventNoen.gameObject.SetActive(false);
            }
            // Every end popup is built active and hidden at the end.
            popup.gameObject.SetActive(false);
            return popup;
        }
    }
}
