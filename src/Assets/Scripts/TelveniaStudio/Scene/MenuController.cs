/*
 * Runs the main menu scene. Awake claims the static Instance, loads the newest level of the saved
 * chapter into LevelDataHandler.Instance.CurrentLevel, may redirect to a tutorial screen, then
 * builds the chapter view and the treasure, endless and daily-mission buttons. Chapter arrows,
 * level choice, the endless button and the treasure button each overwrite that same CurrentLevel
 * slot, so whichever ran last decides the level held there. Opened panels are passed to
 * QuanLyScene.addInfoAction with the name of a method, and RefreshLevel removes the menu's own
 * entry. The treasure button alternates between a countdown driven by a per-frame coroutine and a
 * ready state with playing tweens.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using TelveniaStudio.CoreSystem;
using GlobalData;
using PlayerData;
using Soomla.Profile;
using ApplicationCore.Singletons;
using DG.Tweening;

public class MenuController : MonoBehaviour
{
    //BUTTONS
    public GameObject btnStart, btnShop, btnArmony, btnLuckyDraw, btnVideo;

    public ChapterViewController chapterView;

    [Header("Special levels")]
    [SerializeField]
    private GameObject treasureLevelBtn;
    [SerializeField]
    private tk2dTextMesh treasureLevelCountdown;
    [SerializeField]
    private TreasureMapPopup treasurePopup;
    [SerializeField]
    private GameObject endlessLevelBtn;
    [SerializeField]
    private GameObject endlessPopup;
    [Header("AlertPanel")]
    [SerializeField]
    private AlertPanel endlessAlertPanel;
    [SerializeField]
    private GameObject freeAdsPopup;
    [SerializeField]
    private AlertPanel treasureAlertPanel;
    [SerializeField]
    private AlertPanel dailyAlertPanel;
    [SerializeField]
    private DailyMissionBtn dailyMissionBtn;

    [SerializeField]
    private SettingPanelController settingPanel;
    [SerializeField]
    private LuckyDrawPanelController luckyDrawController;

    [SerializeField]
    private RechargeBonusPopup rechargeBonusPopup;


    /// <summary>
    /// Chapter shown in the menu, 1-based; the chapter handlers keep it between 1 and 3, and
    /// LoadNewestLevelData and RefreshLevel reload it from saved progress.
    /// </summary>
    int currentChapterIndex = 1;
    float backBtnTimeCount = 0f;

    public GameObject btnEventNoen;
    public PopupMoreGame popupMoreGame;

    public static MenuController Instance
    {
        get { return instance; }
    }

    static MenuController instance;

    /// <summary>
    /// Only the first menu becomes Instance; a later one asks Unity to destroy its GameObject.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }

        DailyMissionController dailyMissionController = GameObject.FindObjectOfType<DailyMissionController>();

        // Must come before CreateUIView, which initialises the chapter view with the chapter index
        // set here.
        LoadNewestLevelData();

        CreateUIView();
    }

    // Use this for initialization
    void Start()
    {

        // Broadcasts the current mastery points, followed by 0, so listeners can show the starting
        // value.
        DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.OnMasteryPointChange, new int[] { PlayerDataHandler.Instance.Data.PlayerProgress.MasteryPoint, 0 }));

        // The free-gold video button is only switched on here, when an ad reports ready; otherwise
        // it keeps its scene state.
        if (AdsCtr.Instance.checkVideoReadyAddGold())
        {
            btnVideo.SetActive(true);
        }

        CheckShowQC();

        // The popup starts hidden; its background loads only when the game list exists, is
        // non-empty and has finished loading, and CheckOpenMoreGame agrees, using the entry at
        // indexMoreGame for the image name.
        popupMoreGame.gameObject.SetActive(false);
        if (MoreGame.Instance.allMoreGame != null)
        {
            if (MoreGame.Instance.allMoreGame.listgame != null)
            {
                if (MoreGame.Instance.allMoreGame.listgame.Length > 0)
                {
                    if (MoreGame.Instance.isCheckDoneLoadData)
                    {
                        if (MoreGame.Instance.CheckOpenMoreGame())
                        {
                            StartCoroutine(popupMoreGame.loadBgImage(MoreGame.Instance.allMoreGame.listgame[MoreGame.Instance.indexMoreGame].name));
                        }
                    }
                }
            }
        }


        if (btnEventNoen != null)
        {
            btnEventNoen.SetActive(false);

            if (PlayerPrefs.GetInt("phaseTut8", 0) != 0)
            {
                btnEventNoen.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Static, so the count persists across menu loads. Starting at 1, the 2nd CheckShowQC call
    /// takes it to 3, resets it to 0 and loads an ad; after that every 3rd call does.
    /// </summary>
    public static int countQC = 1;

    public void CheckShowQC()
    {
        int chapter = PlayerDataHandler.Instance.Data.PlayerProgress.CurrentChapter;
        LevelState newestLevel = PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevel(chapter);
        int level = LevelState.ExtractLevelNumber(newestLevel.LevelID);
        int highestUnlockState = GetHighestUnlockState(newestLevel);

        countQC++;
        if (countQC > 2)
        {
            countQC = 0;
            AdsCtr.loadAd(0);
        }
    }

    /// <summary>
    /// Caps a level's state at 3 with no lower bound, e.g. 5 gives 3 and 2 stays 2.
    /// </summary>
    private int GetHighestUnlockState(LevelState levelState)
    {
        int state = levelState.State;
        if (state > 3)
        {
            state = 3;
        }
        return state;
    }


    void Update()
    {
    }

    /// <summary>
    /// Loads the newest level of the saved chapter and fires the tutorial event with its id and
    /// state. The tutorial flags are then checked in order, so only the first one equal to 1
    /// redirects: phaseTut5 opens the gun shop, while phaseTut8 or phaseTut10 loads
    /// InventoryScreen.
    /// </summary>
    void LoadNewestLevelData()
    {
        currentChapterIndex = PlayerDataHandler.Instance.Data.PlayerProgress.CurrentChapter;
        LevelState levelState = PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevel(currentChapterIndex);
        LevelDataHandler.Instance.CurrentLevel = LevelDataHandler.LoadLevelDataFromFirebase(levelState.LevelID, levelState.State);

        DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.OnTutorialEventFire, new int[] { levelState.LevelID, levelState.State }));

        if (PlayerPrefs.GetInt("phaseTut5", 0) == 1)
        {
            ShopHelper.OpenShop(ShopProductType.Gun);
        }
        else if (PlayerPrefs.GetInt("phaseTut8", 0) == 1)
        {
            SceneTools.LoadScene("InventoryScreen");
        }
        else if (PlayerPrefs.GetInt("phaseTut10", 0) == 1)
        {
            SceneTools.LoadScene("InventoryScreen");
        }
    }

    /// <summary>
    /// Builds the menu from the chapter chosen in LoadNewestLevelData; the treasure, endless and
    /// daily-mission steps each decide their own button's visibility.
    /// </summary>
    void CreateUIView()
    {
        chapterView.Init(currentChapterIndex);
        ProcessTreasureLevel();
        ProcessEndlessLevel();
        ProcessDailyMission();
        RefreshBtns();

        // GameObject.Find returns null when no active object has this path, so this line needs
        // that object to exist and be active.
        GameObject.Find("MenuScene/BtnFanpage").SetActive(false);
    }

    /// <summary>
    /// The start button shows only while the newest level of the displayed chapter is unlocked.
    /// </summary>
    void RefreshBtns()
    {
        LevelState newestLevel = PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevel(currentChapterIndex);

        btnStart.SetActive(newestLevel.IsUnlocked);
    }

    /// <summary>
    /// Browsing to a locked chapter still moves the view and refreshes the start button, but leaves
    /// the saved chapter and the current level unchanged.
    /// </summary>
    void RefreshChapter()
    {
        if (PlayerDataHandler.Instance.Data.PlayerProgress.IsChapterUnlocked(currentChapterIndex))
        {
            PlayerDataHandler.Instance.Data.PlayerProgress.CurrentChapter = currentChapterIndex;
            RefreshLevel();
        }
        chapterView.MoveToChapter(currentChapterIndex);
        RefreshBtns();
    }

    /// <summary>
    /// Indices outside 1 to 3 are ignored without moving the view.
    /// </summary>
    public void SetChapter(int chapter)
    {
        if (chapter > 3 || chapter < 1)
            return;

        currentChapterIndex = chapter;
        RefreshChapter();
    }

    /// <summary>
    /// Ignored while the chapter view is still animating; at chapter 3 the index stays 3 and the
    /// same chapter is refreshed again.
    /// </summary>
    public void NextChapter()
    {
        if (chapterView.IsMoving)
            return;

        currentChapterIndex++;

        if (currentChapterIndex > 3)
        {
            currentChapterIndex = 3;
        }

        RefreshChapter();
    }

    /// <summary>
    /// Mirrors NextChapter, clamping at chapter 1.
    /// </summary>
    public void PreviousChapter()
    {
        if (chapterView.IsMoving)
            return;

        currentChapterIndex--;

        if (currentChapterIndex < 1)
        {
            currentChapterIndex = 1;
        }

        RefreshChapter();
    }

    /// <summary>
    /// Returns the menu to the normal level flow: closes the treasure and endless popups, removes
    /// the menu's QuanLyScene entry added by OnClickEndlessBtn, rereads the saved chapter and
    /// reloads its newest level, or a random level of the chapter once IsFinishAll is set.
    /// </summary>
    public void RefreshLevel()
    {
        treasurePopup.Hide();
        endlessPopup.SetActive(false);

        QuanLyScene.Instance.removeInfoAction(this.gameObject);

        currentChapterIndex = PlayerDataHandler.Instance.Data.PlayerProgress.CurrentChapter;

        LevelState levelState = PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevel(currentChapterIndex);

        //Jumpt random level
        if (levelState.IsFinishAll)
        {
            levelState = PlayerDataHandler.Instance.Data.PlayerProgress.GetRandomLevel(currentChapterIndex);
        }

        LevelDataHandler.Instance.CurrentLevel = LevelDataHandler.LoadLevelDataFromFirebase(levelState.LevelID, levelState.State);
    }

    /// <summary>
    /// Builds the level id from the displayed chapter and the given index, using the given state;
    /// no unlock check happens here.
    /// </summary>
    public void ChooseLevel(int index, int state)
    {
        LevelState levelState = new LevelState(LevelState.GetLevelID(currentChapterIndex, index), state);
        LevelDataHandler.Instance.CurrentLevel = LevelDataHandler.LoadLevelDataFromFirebase(levelState.LevelID, levelState.State);
    }

    public void OnClickSettingBtn()
    {
        settingPanel.gameObject.SetActive(true);
        QuanLyScene.Instance.addInfoAction(settingPanel.gameObject, "ClosePanel");
    }

    public void OnClickStartLevel()
    {
        SceneTools.LoadGameplayScene();
    }

    void ClickInventoryScreen()
    {
        SceneTools.LoadScene("InventoryScreen");
    }

    public void ClickShopScreen()
    {
        ShopHelper.OpenShop(ShopProductType.Pack);
    }

    private void ClickAchieScreen()
    {
        LoadingScene.nameNextScene = "AchievementScreen";
        LoadScene("LoadingScene");
    }

    void LoadScene(string sceneName)
    {
        SceneTools.LoadScene(sceneName);
    }


    /// <summary>
    /// Shows the endless button only when progress meets the endless condition, and opens the
    /// unlock alert when EndlessLevel reports a first unlock.
    /// </summary>
    private void ProcessEndlessLevel()
    {
        Progress progress = PlayerDataHandler.Instance.Data.PlayerProgress;

        if (progress.CheckEndlessCondition())
        {
            endlessLevelBtn.SetActive(true);

            if (EndlessLevel.FirstTimeUnlockEndlessLevel())
                OnFirstTimeUnlockEndless();
        }
        else
        {
            endlessLevelBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Registers the menu with RefreshLevel as its action, which RefreshLevel removes again. The
    /// endless data is updated before it is copied into CurrentLevel, so the current level holds
    /// the updated data.
    /// </summary>
    public void OnClickEndlessBtn()
    {
        endlessPopup.SetActive(true);
        QuanLyScene.Instance.addInfoAction(this.gameObject, "RefreshLevel");

        PlayerDataHandler.Instance.Data.PlayerProgress.UpdateEndlessLevelData();

        LevelDataHandler.Instance.CurrentLevel = PlayerDataHandler.Instance.Data.PlayerProgress.EndLess.EndlessLevelData;
    }

    private void ProcessDailyMission()
    {
        StartCoroutine(_ProcessDailyMission());
    }

    /// <summary>
    /// The one-frame wait lets every object in the scene finish Awake and Start before
    /// DailyMissionController is looked up. firstTime is read before the missions register, and the
    /// button appears only after RegisterAllMission has finished.
    /// </summary>
    private IEnumerator _ProcessDailyMission()
    {
        yield return null;
        if (DailyMissionController.IsDailyMissionUnlocked())
        {
            // Needs a DailyMissionController in the scene whenever daily missions are unlocked;
            // otherwise the next line throws.
            DailyMissionController dailyMissionController = GameObject.FindObjectOfType<DailyMissionController>();
            bool firstTime = dailyMissionController.FirstTimeUnlockDailyMission();
            yield return StartCoroutine(dailyMissionController.RegisterAllMission());
            dailyMissionBtn.gameObject.SetActive(true);

            if (firstTime)
            {
                OnFirstTimeUnlockDailyMision();
            }
        }
        else
        {
            dailyMissionBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the treasure popup and makes the current treasure level the current level at hardness
    /// 1.
    /// </summary>
    public void OnClickTreasureBtn()
    {
        treasurePopup.Show();
        LevelDataHandler.Instance.CurrentLevel = PlayerDataHandler.Instance.Data.PlayerProgress.Treasure.CurrentTreasureLevel;
        LevelDataHandler.Instance.CurrentLevel.currentHardness = 1;
    }

    /// <summary>
    /// Decides the treasure button state. An unmet requirement hides it. Otherwise a new level is
    /// unlocked if allowed; if not, the button is ready when the current level is playable, or else
    /// a countdown to the next unlock time starts.
    /// </summary>
    private void ProcessTreasureLevel()
    {
        Progress progress = PlayerDataHandler.Instance.Data.PlayerProgress;
        TreasureLevelData treasureData = progress.Treasure;

        LevelState newestLevel = progress.GetNewestLevelInCurrentChapter();

        if (treasureData.PlayerHasMetMinimumRequirementToPlayTreasureLevels(newestLevel))
        {
            if (TreasureLevelData.FirstTimeUnlockTreasureLevel())
                OnFirstTimeUnlockTreasure();

            if (treasureData.CanUnlockNewTreasureLevel())
                UnlockTreasureLevel();
            else
            {
                if (treasureData.CanPlayCurrentTreasureLevel)
                {
                    MakeTreasureLevelButtonInterractable();
                }
                else
                {
                    DateTime nextUnlockTime = treasureData.GetNextUnlockTimeFrom(System.DateTime.Now);
                    MakeTreasureLevelButtonNonInterractable();
                    StartCoroutine(StartTreasureLevelCountdown(nextUnlockTime));
                }
            }
        }
        else
        {
            HideTreasureLevelButton();
        }
    }

    /// <summary>
    /// Redraws the remaining time every frame as hours, minutes and seconds, e.g. 1 h 5 min 9 s
    /// shows 01:05:09, and unlocks a treasure level once the clock passes the target.
    /// </summary>
    private IEnumerator StartTreasureLevelCountdown(DateTime nextUnlockTime)
    {
        while (System.DateTime.Now.CompareTo(nextUnlockTime) < 0)
        {
            TimeSpan difference = nextUnlockTime.Subtract(System.DateTime.Now);
            treasureLevelCountdown.text = String.Format("{0:D2}:{1:D2}:{2:D2}", difference.Hours, difference.Minutes, difference.Seconds);
            treasureLevelCountdown.Commit();
            yield return null;
        }

        UnlockTreasureLevel();
    }

    /// <summary>
    /// Marks the button ready, then asks the treasure data for a random new level based on the id
    /// and state of the newest level in the current chapter.
    /// </summary>
    private void UnlockTreasureLevel()
    {
        MakeTreasureLevelButtonInterractable();
        PlayerDataHandler.Instance.Data.PlayerProgress.Treasure.UnlockNewTreasureLevelRandomly(PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevelInCurrentChapter().LevelID,
            PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevelInCurrentChapter().State);
    }

    private void HideTreasureLevelButton()
    {
        treasureLevelBtn.SetActive(false);
    }

    private void MakeTreasureLevelButtonInterractable()
    {
        treasureLevelCountdown.text = "Ready";
        treasureLevelCountdown.Commit();
        treasureLevelBtn.SetActive(true);
        SetButtonAlphaChannel(treasureLevelBtn, 1.0f);
        SetButtonInteractableState(treasureLevelBtn, true);
        SetButtonAnimation(treasureLevelBtn, true);
    }

    /// <summary>
    /// Keeps the button visible at full alpha but pauses its tweens; the countdown coroutine fills
    /// in the text.
    /// </summary>
    private void MakeTreasureLevelButtonNonInterractable()
    {
        treasureLevelBtn.SetActive(true);
        SetButtonAlphaChannel(treasureLevelBtn, 1.0f);
        SetButtonInteractableState(treasureLevelBtn, true);
        SetButtonAnimation(treasureLevelBtn, false);
    }

    /// <summary>
    /// Replaces only the alpha of every tk2dSprite under the button, keeping each sprite's RGB.
    /// </summary>
    private void SetButtonAlphaChannel(GameObject button, float alpha)
    {
        tk2dSprite[] sprites = button.GetComponentsInChildren<tk2dSprite>();

        foreach (tk2dSprite spr in sprites)
        {
            Color color = spr.color;
            spr.color = new Color(color.r, color.g, color.b, alpha);
        }
    }

    /// <summary>
    /// Requires a tk2dUIItem on the button object itself.
    /// </summary>
    private void SetButtonInteractableState(GameObject button, bool state)
    {
        button.GetComponent<tk2dUIItem>().enabled = state;
    }

    /// <summary>
    /// Covers inactive children too; enabling restarts each tween from its beginning, and disabling
    /// pauses it where it is.
    /// </summary>
    private void SetButtonAnimation(GameObject button, bool enableAnim)
    {
        DOTweenAnimation[] tweens = button.GetComponentsInChildren<DOTweenAnimation>(true);

        for (int i = 0; i < tweens.Length; i++)
        {
            if (enableAnim)
            {
                tweens[i].DORestart();
                tweens[i].DOPlay();
            }
            else
            {
                tweens[i].DOPause();
            }
        }
    }

    private void OnFirstTimeUnlockEndless()
    {
        endlessAlertPanel.Open(); ;
    }

    private void OnFirstTimeUnlockTreasure()
    {
        treasureAlertPanel.Open();
    }

    /// <summary>
    /// Opens the alert and writes fixed labels into its children named Reward, Reward amount and
    /// TextMesh1.
    /// </summary>
    private void OnFirstTimeUnlockDailyMision()
    {
        dailyAlertPanel.Open();
        AdsCtr.FindGameObject(dailyAlertPanel.gameObject, "Reward").GetComponent<tk2dTextMesh>().text = "每日任务";
        AdsCtr.FindGameObject(dailyAlertPanel.gameObject, "Reward amount").GetComponent<tk2dTextMesh>().text = "解锁";
      AdsCtr.FindGameObject(dailyAlertPanel.gameObject, "TextMesh1").GetComponent<tk2dTextMesh>().text = "确定";
    }

    public void OnClickLootPoinBar()
    {
        SignalManager.Instance.showLootPointPopupSignal.Dispatch();
    }

    public void OnClickLuckyDrawButton()
    {
        luckyDrawController.gameObject.SetActive(true);
        QuanLyScene.Instance.addInfoAction(luckyDrawController.gameObject, "OnClickClosePanel");
    }

    public void OnClickRechargeBonusButton()
    {
        rechargeBonusPopup.Show();
    }

    public void OnClickFreeAds()
    {
        freeAdsPopup.SetActive(true);
    }

    public void OnClickCloseAds()
    {
        freeAdsPopup.SetActive(false);
    }

    /// <summary>
    /// The button and the popup both close before the rewarded video with argument 1 is requested.
    /// </summary>
    public void OnClickWatchAds()
    {
        btnVideo.SetActive(false);
        freeAdsPopup.SetActive(false);
        AdsCtr.Instance.ShowRewardedVideoAd(1);
    }

    public void HiddenFreeAdsBtn()
    {
        btnVideo.SetActive(false);
    }

    public void ShowFreeAdsBtn()
    {
        btnVideo.SetActive(true);
    }


    public void OpenFanpage()
    {
        PlayerPrefs.SetInt("ggad_sv_count", 10);
        RewardTools.CollectReward(new BoxElement{id = (int)ItemType.EveryThing, quantity = 3000});
    }

    public void clickBtnEvent()
    {
        InAppPurchaseMain.Instance.BuyItemInApp("special.event.noen.2018");
    }
}
