/*
 * Win variant of the end-game popup. SetBonusFactor and Init must be called before Open. Open's
 * UpdateProgress uses the recorded time, kills and HP to score the three objectives, record the
 * level finish and add gold, and Init records the level used to detect a level-up. DisplayProgress
 * then animates mastery points, gold, stars and stats, may grant golden-box and treasure items,
 * saves again and shows the level-up banner. The click handlers may send navigation through a
 * reward popup first.
 */
using ApplicationCore.Singletons;
using GlobalData;
using PlayerData;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;

public class WinPopupController : EndGamePopupController
{
	public GameObject			levelUpContainer;

	int	startupLevel;

	int		gameTime;
	int		killedEnemies;
	int		hpPercentRemain;

	bool[]	conditionStates;

    [SerializeField]
    private tk2dSprite[] rewardItemSprites;

    public LevelData currentLevelTest;

    public PopupXendReward popupXEndReward;

    public tk2dTextMesh txtEventNoen;

	protected override void	UpdateProgress ()
	{
		base.UpdateProgress ();
		LevelData currentLevel = LevelDataHandler.Instance.CurrentLevel;

        // Levels with IDs 200 through 299 show the event text, if it is assigned, and below they
        // pay the gold reward twice.
        if(txtEventNoen != null)
        {
            if (currentLevel.ID >= 200 && currentLevel.ID < 300)
            {
                txtEventNoen.gameObject.SetActive(true);
            }
        }
        

        // currentLevelTest comes from GameController rather than LevelDataHandler, and it decides
        // the treasure reward in DisplayProgress.
        currentLevelTest = GameController.Instance.testShow;

        Progress progress = PlayerDataHandler.Instance.Data.PlayerProgress;
		
		// conditionStates is kept so DisplayProgress can light the stars.
		conditionStates = GetConditionStates (currentLevel);
		progress.FinishCurrentLevel (currentLevel.ID, currentLevel.currentHardness, conditionStates);

		CollectGold (currentLevel);

        if (currentLevel.ID >= 200 && currentLevel.ID < 300)
        {
            CollectGold(currentLevel);
        }
    }

	protected override void DisplayProgress ()
	{
		PlayLootPointAnim ();

		// Reads the current gold before the golden-box and treasure grants below, so that gold is
		// not part of this count-up; checkShowPopupXEndReward does include it.
		goldView.DisplayGoldProgress ();
		objectivesContainer.DisplayProgress (conditionStates);
		battleStatsContainer.DisplayProgress (killedEnemies, gameTime, hpPercentRemain);
        if(currentLevelTest.ID > 1000)
        {
            // Treasure rewards are granted only for levels whose ID is above 1000.
            checkItemRewardTreasure();
        }   

        DisplayGoldenBoxRewards ();
        // Saves a second time, because the rewards granted here come after the save in
        // UpdatePlayerData.
        PlayerDataHandler.Instance.SaveData ();
		DisplayLevelUp ();
	}

	void	PlayLootPointAnim()
	{
		// The won-box popup opens only once the mastery-point bar has finished animating.
		mpDisplayBar.OnFinish += OpenBox;
		mpDisplayBar.DisplayMPProgress ();
	}

	void	DisplayGoldenBoxRewards()
	{
        GoldenCallItem      goldenCallItem = FindObjectOfType<GoldenCallItem>();
        if (goldenCallItem != null && goldenCallItem.isGoldenBoxSpawn)
        {
            Box goldenBox = goldenCallItem.GetGoldenBox();
            // Takes the golden box's first three items. Gold goes to GoldHelper and other items to
            // the item inventory, and each slot shows its icon and quantity.
            for (int i = 0; i < 3; i++)
            {
                rewardItemSprites[i].gameObject.SetActive(true);


                if (goldenBox.items[i].id != (int)ItemType.Gold)
                {
                    ItemHelper.SetItemIcon(rewardItemSprites[i], (ItemType)goldenBox.items[i].id);
                    PlayerDataHandler.Instance.Data.ItemInventory.AddItem((ItemType)goldenBox.items[i].id, goldenBox.items[i].quantity);
                }
                else
                {
                    rewardItemSprites[i].SetSprite("gold");
                    GoldHelper.AddGold(goldenBox.items[i].quantity);
                }
                rewardItemSprites[i].GetComponentInChildren<tk2dTextMesh>().text = goldenBox.items[i].quantity.ToString();
           
            }

        }
    }

	void	DisplayLevelUp()
	{
		// startupLevel comes from Init. The banner shows only if the player's level rose during
		// UpdateProgress.
		levelUpContainer.SetActive(PlayerDataHandler.Instance.Data.PlayerProgress.CurrentLevel > startupLevel);
	}

	bool[]	GetConditionStates(LevelData currentLevel)
	{
		// The kill objective is always met on a win; the other two start unmet.
		bool[]	result = new bool[]{true, false, false};
        Debug.Log("-----currentLevel.currentHardness : " + currentLevel.currentHardness);
        // Example: at hardness 2, a 90 s clear against a limit of 100 at index 1 meets the time
        // objective. A time equal to the limit also counts.
        if (gameTime <= currentLevel.TimeClearMapCons[currentLevel.currentHardness - 1])
		{
			result[1] = true; // complete objective 'time'
		}

		if (hpPercentRemain >= currentLevel.HpRemainCons[currentLevel.currentHardness - 1])
		{
			result[2] = true; // complete objective 'hpRemain'
		}

		return result;
	}

	void	CollectGold(LevelData currentLevel)
	{
		GoldHelper.AddGold (GetTotalCollectedGold (currentLevel));
	}

	int		GetTotalCollectedGold(LevelData currentLevel)
	{
		int	baseGold = GetBaseGold(currentLevel);
		int	bonusPercent = GoldRewardHandler.Instance.GetGoldBonusPercent (gameTime, killedEnemies, hpPercentRemain);
		// The bonus is a percentage on top of the base: a base of 200 with a 25% bonus gives
		// (int)(200 × 1.25) = 250, with fractions truncated.
		return (int) (baseGold * ((100 + bonusPercent) / 100f));
	}

	int	GetBaseGold(LevelData currentLevel)
	{
		return currentLevel.GoldRewards [currentLevel.currentHardness - 1];
	}

	/// <summary>
	/// hpPercentRemain arrives as a fraction and is stored as a whole percent, so 0.756 becomes 75.
	/// </summary>
	public void	SetBonusFactor(int gameTime, int killedEnemies, float hpPercentRemain)
	{
		this.gameTime = gameTime;
		this.killedEnemies = killedEnemies;
		this.hpPercentRemain = (int) (hpPercentRemain * 100);
	}

	public void	Init()
	{
        startupLevel = PlayerDataHandler.Instance.Data.PlayerProgress.CurrentLevel;
    }

    private void checkItemRewardTreasure()
    {
        // Random.Range with ints excludes the upper bound, so any Gift box can be picked. At most
        // three of its items are granted, one per reward slot.
        Box reward = currentLevelTest.Gift[Random.Range(0, currentLevelTest.Gift.Length)];
        Debug.Log(reward.items.Length + "------------------------------");
        int countReward = reward.items.Length;
        if (countReward > 3)
        {
            countReward = 3;
        }
        for (int i = 0; i < countReward; i++)
        {
            rewardItemSprites[i].gameObject.SetActive(true);


            if (reward.items[i].id != (int)ItemType.Gold)
            {
                ItemHelper.SetItemIcon(rewardItemSprites[i], (ItemType)reward.items[i].id);
                PlayerDataHandler.Instance.Data.ItemInventory.AddItem((ItemType)reward.items[i].id, reward.items[i].quantity);

            }
            else
            {
                rewardItemSprites[i].SetSprite("gold");
                GoldHelper.AddGold(reward.items[i].quantity);

            }
            rewardItemSprites[i].GetComponentInChildren<tk2dTextMesh>().text = reward.items[i].quantity.ToString();
        }
    }


    public void checkShowPopupXEndReward()
    {
        // The exchange spent the previous box's threshold in points, so that threshold is added
        // back. For example, 80 at start, 20 now and a threshold of 100 give 20 − 80 + 100 = 40.
        int diamondReward = PlayerDataHandler.Instance.Data.PlayerProgress.MasteryPoint - startMp + (exchangeBoxSuccess ? LootBoxDataHandler.Instance.Config.GetLpThreshold(PlayerDataHandler.Instance.Data.PlayerProgress.CurrentBox - 1) : 0);
        int goldReward = (GoldHelper.GetCurrentGold () - startGold);
        popupXEndReward.CheckShowPopup(goldReward, diamondReward);
    }

    public void ClickBtnReplay()
    {
        // When an ad is ready and the "firstTangGold" pref is 1, the reward popup is shown and
        // navigation waits for its actionClickNext. Otherwise navigation happens at once.
        if (AdsCtr.Instance.checkVideoReadyAddGold() && PlayerPrefs.GetInt("firstTangGold", 0) == 1)
        {
            popupXEndReward.actionClickNext += Replay;
            checkShowPopupXEndReward();
        }
        else
        {
            Replay();
        }
    }

    public void ClickBtnNext()
    {
        if (AdsCtr.Instance.checkVideoReadyAddGold() && PlayerPrefs.GetInt("firstTangGold", 0) == 1)
        {
            popupXEndReward.actionClickNext += Next;
            checkShowPopupXEndReward();
        }
        else
        {
            Next();
        }
    }

    public void ClickBtnMenu()
    {
        if (AdsCtr.Instance.checkVideoReadyAddGold() && PlayerPrefs.GetInt("firstTangGold", 0) == 1)
        {
            popupXEndReward.actionClickNext += BackToMenu;
            checkShowPopupXEndReward();
        }
        else
        {
            BackToMenu();
        }
    }


    /// <summary>
    /// These five methods repeat the steps of the base methods with the same names. The public ones
    /// hide the base versions for calls made through a WinPopupController reference.
    /// </summary>
    public void Replay()
    {
        ExitScene();
        SceneTools.LoadGameplayScene();
    }

    public void Next()
    {
        ExitScene();
        SceneTools.LoadScene("MenuScreen");
    }

    public void 	BackToMenu()
    {
        ExitScene();
        SceneTools.LoadScene("MenuScreen");

        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }

    void 	ExitScene()
    {
        Time.timeScale = 1;
        EnableAmbientMusic();
    }

    private void EnableAmbientMusic()
    {
        AmbientMusicPlayer musicPlayer = FindObjectOfType<AmbientMusicPlayer>();
        musicPlayer.UpdateVolume(PlayerDataHandler.Instance.Data.Config.MusicVolume);
    }
}
