/*
 * Tracks story progress as a fixed grid of 3 chapters by 10 levels, along with mastery points,
 * boxes, lucky tickets, XP, and the endless and treasure level data. FinishCurrentLevel sends a
 * finished level, by its id type, to a handler that adds mastery points and advances unlock
 * states. A normal level pushes the next level up. Clearing the last level of a chapter raises
 * that chapter's first level, which carries the chapter's difficulty, and can open the next
 * chapter. The endless data is not saved; it is rebuilt at construction and whenever
 * CurrentChapter is set. The XP section derives player level, level progress and HP from currentXP
 * alone.
 */
using UnityEngine;
using System;
using ApplicationCore.Singletons;

namespace PlayerData
{
[Serializable]
public class Progress
{
	//current xp status in game
	[SerializeField]
	private int currentXP;
	
	[SerializeField]
	private bool finishedTutorialLevel;
	
	//data of endless
	[NonSerialized]
	private EndlessLevel endlessLevel;
	
	/// <summary>
	/// Public so the loader can replace the array when an older save holds fewer than NUM_CHAP
	/// chapters.
	/// </summary>
	[SerializeField]
	public ChapterState[] chapters;
	
	//current chapter choosen by user
	[SerializeField]
	private int currentChapter; //start from 0
	
	[SerializeField]
	private int masteryPoint;
	
	[SerializeField]
	private int currentBox;
	
	[SerializeField]
	private bool isExtraStoryPointActivated;
	
	/// <summary>
	/// Level ids are built from these counts: chapter c with index i gives c * 100 + i + 1, so the
	/// last level of chapter 3 is 310.
	/// </summary>
	public const int NUM_CHAP = 3;
	public const int NUM_LEVELS_IN_CHAP = 10;
	public const int NUM_BOSS_LEVELS_IN_CHAP = 1;
	
	/// <summary>
	/// Multiplier on normal-level mastery rewards once ActivateExtraStoryPoint has set the flag;
	/// nothing here clears that flag.
	/// </summary>
	public const int STORY_POINT_MULTIPLY = 2;
	
	[SerializeField]
	private int luckyTicket;
	
	[SerializeField]
	private int totalSpinTimeInCycle;
	
	[SerializeField]
	private int timeUntilNextTicket = 60 * 60;

    //3/7/2018 : save current treasure level data
    [SerializeField]
    private TreasureLevelData treasure;

    public Progress()
    {
        this.finishedTutorialLevel = false;	
		this.InitLevels ();
	}
	
	public int MasteryPoint { get { return masteryPoint; } }
	public int CurrentBox { get { return currentBox; } }
	public int LuckyTicket {
		get { return luckyTicket; }
		// Values above 5 are clamped to 5, and lower values are stored as given.
		set { luckyTicket = Mathf.Min (value, 5); }
	}
	public int TimeUntilNextTicket { 
		get { return timeUntilNextTicket; }
		set { timeUntilNextTicket = value; }
	}
	public int TotalSpinTimeInCycle { 
		get { return totalSpinTimeInCycle; } 
		set { totalSpinTimeInCycle = value; } 
	}
	
	/// <summary>
	/// The chapter is stored zero-based but exposed one-based: stored 0 reads as chapter 1, and
	/// setting 2 stores 1.
	/// </summary>
	public int CurrentChapter { get { return currentChapter + 1; }
		set
		{ 
			// Setting the chapter rebuilds endlessLevel from the newest level; that field is
			// NonSerialized, so it is not kept in the saved data.
			currentChapter = value - 1;
			
			//endless
			UpdateEndlessLevelData();
		}
	}
	
	public bool FinishedTutorialLevel { get { return this.finishedTutorialLevel; } }
	
	//3/7/2018 public getter treasure data
	public TreasureLevelData Treasure { get { return this.treasure; } }

	//getter and setter for endless
	public EndlessLevel EndLess { get { return this.endlessLevel; } }
	
	private void InitLevels()
	{
		chapters = new ChapterState[NUM_CHAP];
		for (int i = 0; i < NUM_CHAP; ++i)
		{
			chapters[i] = new ChapterState(NUM_LEVELS_IN_CHAP);
			for (int j = 0; j < NUM_LEVELS_IN_CHAP; ++j)
			{
				// Index j is zero-based, so chapter index 0 with j = 0 becomes level id 101.
				int levelID = LevelState.GetLevelID(i + 1, j);
				
				chapters[i].SetLevel(j, new LevelState(levelID, LevelState.LOCKED));
			}
		}
		
		
		// On a fresh grid every level is LOCKED, so CheckEndlessCondition is false and no endless
		// data is built yet.
		UpdateEndlessLevelData();
		
		//3/7/2018 init treasure level data object
		this.treasure = new TreasureLevelData();
	}
	
	public void UpdateEndlessLevelData()
	{
		// When the condition holds, the endless object is replaced, so numberOfKilledEnemy starts
		// over at 0; when it fails, the previous endlessLevel is kept as it was.
		if (CheckEndlessCondition())
		{
			this.endlessLevel = new EndlessLevel();
			LevelState newestLevel = GetNewestLevel();
			LevelData newestData = GlobalData.LevelDataHandler.LoadLevelDataFromFirebase(
				newestLevel.LevelID, newestLevel.State
			);
			
			this.endlessLevel.CalcEndlessLevelData(newestData);
		}
	}

	//method to check whether endless level is unlocked
	public bool CheckEndlessCondition()
	{
        //endless unlocks once the second level of chapter 2 is unlocked
        if (this.chapters[1].Level(1).State > LevelState.LOCKED)
        {
            // chapters[1].Level(1) is level 202, and any state above LOCKED there enables endless.
            return true;
        }
        return false;
    }
	
	public override string ToString ()
	{
		string str = "Finished tutorial level: " + this.FinishedTutorialLevel + "\n";
		str += "Mastery Point: " + this.MasteryPoint + "\n";
		for (int i = 0; i < NUM_CHAP; ++i)
		{
			for (int j = 0; j < NUM_LEVELS_IN_CHAP; ++j)
			{
				str += " " + this.chapters[i].Level(j).ToString() + ",";
			}
			str += "\n";
		}
		
		return str;
	}
	
	public void FinishCurrentLevel(int levelID, int hardness, bool[] consState)
	{
		Debug.Log("FinishLevel : ------------------------");
		// The type comes from the id's hundreds value, so 2017 goes to FinishEndlessLevel, 0 to
		// FinishTutorial, and ids such as 105 to FinishNormalLevel.
		switch (LevelIDTypeChecker.GetType(levelID))
		{
			//if finished tutorial level
			case LevelIDType.Tutorial:
				FinishTutorial();
				break;
			//if finished normal level
			case LevelIDType.Normal:
				FinishNormalLevel(levelID, hardness, consState);
				break;
			//if is treasure level
			case LevelIDType.Treasure:
				FinishTreasureLevel();
				break;
			//if finished endless level, count score
			case LevelIDType.Endless:
				FinishEndlessLevel();
				break;
		}
	}
	
	public bool ExchangeMasteryPointForBox(int threshold)
	{
		// Spends threshold points on one box only when the balance covers it; otherwise nothing
		// changes. For example, with 150 points and a threshold of 100, 50 points remain and
		// currentBox rises by 1.
		if (this.masteryPoint >= threshold)
		{
			this.masteryPoint -= threshold;
			++this.currentBox;
			
			return true;
		}
		
		return false;
	}
	
	public void ActivateExtraStoryPoint()
	{
		isExtraStoryPointActivated = true;
	}
	
	/// <summary>
	/// The reward is the per-kill rate times the kills, so 20 per enemy for 15 kills gives 300;
	/// endlessLevel must already be built.
	/// </summary>
	private void FinishEndlessLevel()
	{
		//calc the lp point user get from endless
		this.UpdateMasteryPoint (this.endlessLevel.LpRewardPerEnemy * this.endlessLevel.numberOfKilledEnemy);
	}
	
	private void FinishTreasureLevel()
	{
		//stop counting time spawn left until next opening
		this.Treasure.DisablePlayingTreasureLevelUntilNextUnlock();
		// The treasure is locked until its next unlock first, and only the first entry of its
		// MasteryPointRewards is paid.
		this.UpdateMasteryPoint (this.Treasure.CurrentTreasureLevel.MasteryPointRewards[0]);
	}
	
	private void FinishTutorial()
	{
		// Replaying the tutorial gives no second reward, unlock, signal or analytics event.
		if (this.finishedTutorialLevel)
		{
			return;
		}            
		
		this.finishedTutorialLevel = true;
		
		this.UpdateMasteryPoint (SingletonMonoBehaviour<GlobalData.LevelDataHandler>.Instance.CurrentLevel.MasteryPointRewards [0]);
		
		// Opens level 101 at normal difficulty; UpdateLevelState ignores this if the level is
		// already at or above that state.
		this.chapters[0].Level(0).UpdateLevelState(LevelState.NORMAL_DIFFICULTY_UNLOCKED);
		
		SignalManager.Instance.createDefaultItemsSignal.Dispatch();
		
		AnalyticsClient.Instance.setAnalyticValue ("In_Game","Tutorial_Map","Pass");
	}

	/// <summary>
	/// Applies the same next-chapter step that FinishNormalLevel uses, for a chapter's last level.
	/// If that level is still at NORMAL_DIFFICULTY_UNLOCKED and the chapter index is below 2, the
	/// next chapter's first level goes up one state. The hardness argument only appears in the log
	/// line.
	/// </summary>
	public void CheckLockMapChoMayBanCu(int levelID, int hardness)
	{
		int chapterIndex = GlobalData.LevelDataHandler.GetChapterIndex (levelID);
		int levelIndex = GlobalData.LevelDataHandler.GetLevelIndex (levelID);

		if (levelIndex == (NUM_LEVELS_IN_CHAP-1))
		{
            Debug.Log(levelIndex+"----2222222222--------" + NUM_LEVELS_IN_CHAP + "-----" + hardness);
			if (chapterIndex <= 2)
			{
                if (this.chapters[chapterIndex].Level(levelIndex).State == LevelState.NORMAL_DIFFICULTY_UNLOCKED && chapterIndex < 2)
				{
					LevelState nextChapterFirstLevel = this.chapters[chapterIndex + 1].Level(0);
					nextChapterFirstLevel.UpdateLevelState(nextChapterFirstLevel.State + 1);
				}
			}
		}
	}

	private void FinishNormalLevel(int levelID, int hardness, bool[] consState)
	{
		int chapterIndex = GlobalData.LevelDataHandler.GetChapterIndex (levelID);
		int levelIndex = GlobalData.LevelDataHandler.GetLevelIndex (levelID);
		
		
		if (chapterIndex > NUM_CHAP || levelIndex > NUM_LEVELS_IN_CHAP)
		{
			return;
		}
		
		
		//update so nao cho 12 dieu kien
		this.chapters [chapterIndex].Level (levelIndex).SetConditionArrayState (hardness, consState);
		
		//cap nhat mastery
		this.UpdateMasteryPoint (SingletonMonoBehaviour<GlobalData.LevelDataHandler>.Instance.CurrentLevel.MasteryPointRewards[hardness - 1] * (isExtraStoryPointActivated ? STORY_POINT_MULTIPLY : 1));
		
		// GetNewestLevel(int) takes a one-based chapter, which matches what CurrentChapter
		// returns.
		int maxUnlockChapter = PlayerDataHandler.Instance.Data.PlayerProgress.CurrentChapter;
		LevelState newestLevel = PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevel(maxUnlockChapter);
		
		//if finished map boss level
		if (levelIndex == NUM_LEVELS_IN_CHAP - 1)
		{ 
			// Unlocks advance only when the last level is cleared at the difficulty equal to the
			// newest level's state. Clearing it at another difficulty still records the conditions
			// and the mastery points, but stops here.
			if (hardness != newestLevel.State)
			{
				return;
			}
			
			Debug.Log(levelIndex+"-------------"+ NUM_LEVELS_IN_CHAP + "-----" + hardness);

			if (chapterIndex + 1 <= NUM_CHAP)
			{
				//mo khoa map cho may bán cu
				if (this.chapters[chapterIndex].Level(levelIndex).State == LevelState.NORMAL_DIFFICULTY_UNLOCKED && chapterIndex < 2)
				{
					LevelState nextChapterFirstLevel = this.chapters[chapterIndex + 1].Level(0);
					// Raises the next chapter's first level by one step, for example from LOCKED
					// to NORMAL_DIFFICULTY_UNLOCKED.
					nextChapterFirstLevel.UpdateLevelState(nextChapterFirstLevel.State + 1);
				}
				
				// The chapter's first level carries the chapter's difficulty. Each qualifying
				// clear raises it one step, for example NORMAL to HARD, and GetNewestLevel() reads
				// it to pick the newest chapter.
				LevelState nextLevel = this.chapters[chapterIndex].Level(0);
				nextLevel.UpdateLevelState(nextLevel.State + 1);
				
				// Once the first level reaches FINISHED_ALL_DIFFICULTY, every level in the chapter
				// is raised to it as well.
				if (nextLevel.State == LevelState.FINISHED_ALL_DIFFICULTY)
				{
					for (int i = 0; i < NUM_LEVELS_IN_CHAP; ++i)
					{
						this.chapters[chapterIndex].Level(i).UpdateLevelState(LevelState.FINISHED_ALL_DIFFICULTY);
					}
				}
			}
		}
		
		//if level normal : compare state save with latest normal level in current chapter
		else if (this.chapters[chapterIndex].Level(levelIndex).State > this.chapters[chapterIndex].Level(levelIndex + 1).State)
		{ 
			//unlock next one, but remain at max hardness
			LevelState nextLevel = this.chapters[chapterIndex].Level(levelIndex + 1);
			// The next level rises one step only while its state is below the finished level's
			// state. For example, if the finished level is at HARD and the next is at NORMAL, the
			// next becomes HARD.
			nextLevel.UpdateLevelState(nextLevel.State + 1);
		}
		
		//if finished one of the first levels (101 to 103) update analytic
		if (levelID >= 101 && levelID <= 103)
		{
			AnalyticsClient.Instance.setAnalyticValue ("In_Game", "Level_" + levelID, "Pass");
		}
	}
	
	public void UpdateMasteryPoint (int incrementAmount)
	{
		// The amount is added as given, with no cap and no sign check.
		masteryPoint += incrementAmount;
	}
	
	public int GetTotalStar (int chapter, int hardness)
	{
		int result = 0;
		// Counts, over all levels of the one-based chapter, the condition slots for this
		// difficulty that are Completed or Collected; 10 levels give at most 30.
		for (int i = this.chapters[chapter - 1].Levels.Length - 1; i >= 0; i--)
		{
			int subtotal = 0;
			ConditionState[] arrState;

			arrState = this.chapters[chapter - 1].Levels[i].GetConditionArrayState(hardness);
			subtotal = 0;
			for (int j = arrState.Length - 1; j >= 0; j--)
			{
				if (arrState[j] != ConditionState.NotCompleted)
				{
					subtotal += 1;
				}
			}
			result += subtotal;
		}

		return result;
	}

	public int GetLevelState (int levelID)
	{
		if (levelID == LevelState.TUTORIAL_ID)
		{
			return LevelState.NORMAL_DIFFICULTY_UNLOCKED;
		}

		// Decodes the id directly, so 205 gives chapter index 1 and level index 4. Ids that fall
		// outside the grid throw inside the try and are reported as LOCKED.
		int chapterArrayIndex = (int)((float)levelID / (float)100) - 1;
		int levelArrayIndex = (int)((float)levelID % (float)100) - 1;

		try
		{
            
			return this.chapters[chapterArrayIndex].Level(levelArrayIndex).State;
		}
		
		catch (System.Exception e)
		{            
            return LevelState.LOCKED;
		}
	}
	
	public LevelState GetNewestLevelInCurrentChapter ()
	{
		return this.GetNewestLevel (this.CurrentChapter);
	}
	
	public LevelState GetNewestLevel (int chapter)
	{
		if (chapter > this.chapters.Length)
		{
			// A chapter past the grid returns null, so callers have to handle that.
			return null;
		}
		
		if (FinishedTutorialLevel == false)
		{
			// Before the tutorial is done, this returns a new locked tutorial state that is not
			// stored in the grid.
			return new LevelState (LevelState.TUTORIAL_ID, LevelState.LOCKED);
		}
		
		ChapterState chapterState = this.chapters [chapter - 1];
		// Scans from the end for the last drop in state and returns the level just before it. For
		// example, states 1, 1, 0, 0, ... stop at index 2 and return index 1. With no drop, the
		// last level is returned.
		for (int labelLevel = NUM_LEVELS_IN_CHAP - 1; labelLevel > 0; --labelLevel)
		{
			if (chapterState.Level (labelLevel).State < chapterState.Level (labelLevel - 1).State)
			{
				return chapterState.Level (labelLevel - 1);
			}
		}
		
		return chapterState.Level (NUM_LEVELS_IN_CHAP - 1);
	}
	
	public LevelState GetNewestLevel ()
	{
		if (FinishedTutorialLevel == false)
		{
			return new LevelState (LevelState.TUTORIAL_ID, LevelState.LOCKED);
		}
		
		for (int chapter = NUM_CHAP - 1; chapter >= 0 ; chapter--)
		{
			// Picks the highest chapter whose first level is above NORMAL_DIFFICULTY_UNLOCKED and
			// passes it one-based, falling back to chapter 1. For example, chapter 2's first level
			// at HARD and chapter 3's at NORMAL gives chapter 2.
			if (this.chapters[chapter].Level(0).State > LevelState.NORMAL_DIFFICULTY_UNLOCKED)
			{
				return GetNewestLevel(chapter + 1);
			}
		}
		
		return GetNewestLevel(1);
	}
	
	public LevelState GetLastestLevel (int chapter, int state)
	{
		// Index 9 is the chapter's last level. It is returned if it has reached the requested
		// state; otherwise the newest level in the chapter is returned.
		LevelState lastestLevel = this.chapters[chapter - 1].Level(9);
		if (lastestLevel.State >= state)
		{
			return lastestLevel;
		}
		else
		{
			return this.GetNewestLevel(chapter);
		}
	}
	
	public LevelState GetRandomLevel(int chapter)
	{
		if (FinishedTutorialLevel == false)
		{
			return new LevelState (LevelState.TUTORIAL_ID, LevelState.LOCKED);
		}
		
		ChapterState chapterState = this.chapters [chapter - 1];
		// Range's upper bound is exclusive, so any of the ten levels can be picked, locked or not.
		return chapterState.Level(UnityEngine.Random.Range(0, NUM_LEVELS_IN_CHAP));
	}

	public bool IsChapterUnlocked (int chapter)
	{
		ChapterState chapterState = this.chapters[chapter - 1];
		for (int levelIndex = 0; levelIndex < NUM_LEVELS_IN_CHAP; ++levelIndex)
		{
			// A chapter counts as unlocked as soon as any one of its levels is above LOCKED.
			if (chapterState.Level(levelIndex).IsUnlocked)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public ConditionState[] GetLevelConsState (int levelID, int hardness)
	{
		int chapterArrayIndex = GlobalData.LevelDataHandler.GetChapterIndex (levelID);
		int levelArrayIndex = GlobalData.LevelDataHandler.GetLevelIndex (levelID);
		return this.chapters [chapterArrayIndex].Level (levelArrayIndex).GetConditionArrayState (hardness);
	}
	
	public void CollectLevelConditionReward (int levelID, int hardness, int rewardOrder)
	{
		int chapterArrayIndex = GlobalData.LevelDataHandler.GetChapterIndex (levelID);
		int levelArrayIndex = GlobalData.LevelDataHandler.GetLevelIndex (levelID);
		// Writes Collected over the slot without checking that it was Completed first.
		this.chapters [chapterArrayIndex].Level (levelArrayIndex).SetConditionState (hardness, rewardOrder, ConditionState.Collected);
	}
	
	//chapter conditions
	public ConditionState GetChapterConditionState (int chapterID, LevelHardness hardness, int rewardOrder)
	{
		return this.chapters[chapterID - 1].GetConditionState (hardness, rewardOrder);
	}
	
	public void CollectChapterConditionReward (int chapterID, LevelHardness hardness, int rewardOrder)
	{
		this.chapters[chapterID - 1].SetConditionState (hardness, rewardOrder, ConditionState.Collected);
	}


    //---------------------------------NEW XP SYSTEM 1/6/2018--------------------------------------
    public int CurrentXP
    {
        get { return this.currentXP; }
        set { this.currentXP = value; }
    }

    public int CurrentLevel
    {
        get
        {
            int level = 1;
            // Subtracts each level's requirement in turn until the XP runs out. For example, 100
            // XP: 100 - 40 = 60 gives level 2, then 60 - 100 = -40 stops, so the result is level
            // 2.
            int surPlusXP = this.currentXP - this.GetLevelUpRequiredXP(level);
            while (surPlusXP >= 0)
            {
                level++;
                surPlusXP -= this.GetLevelUpRequiredXP(level);
            }

            return level;
        }
    }

    public int GetLevelUpRequiredXP(int currentLevel)
    {
        if (currentLevel == 1)
        {
            return 40;
        }
        else
        {
            // Level 2 needs 2 * 5 * 10 = 100, level 3 needs 180, and level 4 needs 280.
            return currentLevel * (3 + currentLevel) * 10;
        }
    }
    private int GetSurPlusXP()
    {
        // Returns the XP earned inside the current level. With 200 XP the level is 3: 200 - 40 =
        // 160, one loop pass subtracts 100, leaving 60. At level 1 the first subtraction goes
        // negative, so all of currentXP is returned.
        int levelCounter = 1;
        int surPlusXP = this.currentXP - this.GetLevelUpRequiredXP(levelCounter);

        int currentLevel = this.CurrentLevel;
        while (levelCounter < currentLevel - 1)
        {
            levelCounter++;
            surPlusXP -= GetLevelUpRequiredXP(levelCounter);
        }

        if (surPlusXP < 0)
        {
            surPlusXP = this.currentXP;
        }

        return surPlusXP;
    }

    public float GetLevelUpProgress()
    {
        // The share of the current level's requirement already earned; 200 XP is 60 of 180 at
        // level 3, about 0.33.
        return this.GetSurPlusXP() * 1.0f / this.GetLevelUpRequiredXP(this.CurrentLevel);
    }
    public int PlayerHP
    {
        get
        {
            // HP grows by 10 per player level from a base of 300, so level 3 has 330.
            return 300 + this.CurrentLevel * 10;
        }
    }
    //--------------------------------END XP SYSTEM-----------------------------------------------
}
}
