/*
 * The level selection panel of the current chapter. On enable it loads the chapter, works out the
 * highest unlocked level and difficulty from the newest level, selects that level and switches to
 * that difficulty. Selecting a level fills the title, condition stars, condition texts, reward
 * views and suggested items for the current difficulty. It also colours the level buttons.
 * Changing difficulty recolours the difficulty buttons, recomputes the highest unlocked level for
 * that difficulty, reselects it and redraws the chapter rewards. The state field holds the
 * difficulty from 1 to 3, and index state - 1 is used throughout.
 */
using UnityEngine;
using GlobalData;
using PlayerData;

public class LevelView : MonoBehaviour
{
    public Transform indicator;
    public Transform[] levels;

    /// <summary>
    /// The difficulty currently shown, from 1 to 3. It keeps its value between enables.
    /// </summary>
    int state = 1;
    int highestUnlockedState;
    int highestUnlockedlevel;
    tk2dUIScrollableArea scroll;

    [SerializeField] tk2dTextMesh levelTitle;
    [SerializeField] tk2dTextMesh levelDescription;
    [SerializeField] tk2dSprite[] conditionStars;
    [SerializeField] tk2dTextMesh[] conditionTexts;
    [SerializeField] tk2dSprite[] suggestSprites;
    public LevelRewardsView[] rewardViews;

    [SerializeField] GameObject[] hardnessButtons;

    [SerializeField] ChapterRewardsView chapterRewardsView;
    /// <summary>
    /// A static counter of how many times the panel has been enabled.
    /// </summary>
    public static int countQC;
    void OnEnable()
    {
        scroll = GetComponent<tk2dUIScrollableArea>();
        // This must run before ChangeState, because ChangeState leads to
        // ChapterRewardsView.Display, which reads the chapter loaded here.
        chapterRewardsView.LoadData();

        int currentChapter = PlayerDataHandler.Instance.Data.PlayerProgress.CurrentChapter;
        PlayerData.LevelState newestLevel = PlayerData.PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevel(currentChapter);
        int levelIndex = PlayerData.LevelState.ExtractLevelNumber(newestLevel.LevelID) - 1;
        highestUnlockedlevel = levelIndex;
        highestUnlockedState = GetHighestUnlockState(newestLevel);
        // This first selection uses the difficulty kept from before. ChangeState then selects
        // again, using the highest unlocked level of the new difficulty.
        OnClickLevel(levels[levelIndex].GetComponent<LevelElement>());
        ChangeState(highestUnlockedState);

        Debug.Log(highestUnlockedState + " ****************levelIndex :------------ " + levelIndex + "----------" + highestUnlockedlevel);

        countQC++;
        // The counter goes 1, 2, 3, and at 3 it resets and an interstitial ad is requested, so
        // this happens on every third enable.
        if(countQC > 2){
            countQC = 0;
            AdsCtr.loadAd(AdsCtr.INTERSTITIAL);
        }
        
    }

    void OnDisable()
    {
        // Each level object is switched back on when the panel is disabled.
        for (int i = levels.Length - 1; i >= 0; i--)
        {
            levels[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Levels above the highest unlocked index are grey with no marker, unlocked levels are green,
    /// and the given level is cyan. Each unlocked level then shows its marker when it has a reward
    /// that is Completed but not yet collected.
    /// </summary>
    public void SetLevelsDisplay(int levelIndex)
    {
        for (int i = levels.Length - 1; i > highestUnlockedlevel; i--)
        {
            levels[i].GetComponent<LevelElement>().SetIndicator(false);
            levels[i].GetComponent<LevelElement>().ChangeButtonColor(Color.gray);
        }
        for (int i = highestUnlockedlevel; i > -1; i--)
        {
            levels[i].GetComponent<LevelElement>().ChangeButtonColor(Color.green);
        }
        levels[levelIndex].GetComponent<LevelElement>().ChangeButtonColor(Color.cyan);

        for (int i = highestUnlockedlevel; i > -1; i--)
        {
            LevelElement element = levels[i].GetComponent<LevelElement>();
            element.SetIndicator(IsLevelHasUnclampGift(element));
        }

    }

    bool IsLevelHasUnclampGift(LevelElement element)
    {
        // The level ID is built from the current chapter and the element's levelIndex, and then
        // checked for the current difficulty.
        PlayerData.LevelState elementLevel = new PlayerData.LevelState(PlayerData.LevelState.GetLevelID(
            PlayerDataHandler.Instance.Data.PlayerProgress.CurrentChapter, element.levelIndex), this.state);
        ConditionState[] conds = PlayerDataHandler.Instance.Data.PlayerProgress.GetLevelConsState(elementLevel.LevelID, this.state);

        // Only the first three condition states are checked.
        for (int i = 0; i < 3; i++)
        {
            if (conds[i] == ConditionState.Completed)
            {
                return true;
            }
        }
        return false;
    }

    void ChangeButtonColor(GameObject btn, Color color)
    {
        tk2dSprite[] sprites = btn.GetComponentsInChildren<tk2dSprite>();
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].color = color;
        }
        tk2dTextMesh[] texts = btn.GetComponentsInChildren<tk2dTextMesh>();
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].color = color;
        }
    }

    public void OnClickLevel(LevelElement element)
    {


        // A tap on a level above the highest unlocked index does nothing.
        if (element.levelIndex <= highestUnlockedlevel)
        {
            indicator.SetParent(element.transform);
            indicator.localPosition = new Vector3(47f, -44f, 0f);
            FindObjectOfType<MenuController>().ChooseLevel(element.levelIndex, this.state);
            levelTitle.text = string.Format(LanguageManager.GetText("stage_name"), (element.levelIndex+1));
            // CurrentLevel is read right after ChooseLevel, so the panel shows the level that call
            // leaves current.
            LevelData levelData = LevelDataHandler.Instance.CurrentLevel;
            levelDescription.text = "";

            ConditionState[] conds = PlayerDataHandler.Instance.Data.PlayerProgress.GetLevelConsState(levelData.ID, this.state);
            for (int i = 0; i < 3; i++)
            {
                // Each condition has a pair of stars. Index i*2 is shown while the condition is
                // Incompleted, and index i*2+1 once it is Completed or Collected.
                if (conds[i] != ConditionState.Incompleted)
                {
                    conditionStars[i * 2].gameObject.SetActive(false);
                    conditionStars[i * 2 + 1].gameObject.SetActive(true);
                }else
                {
                    conditionStars[i * 2].gameObject.SetActive(true);
                    conditionStars[i * 2 + 1].gameObject.SetActive(false);
                }
                rewardViews[i].Display(levelData, this.state, i, conds[i]);
            }

            conditionTexts[0].text = string.Format(LanguageManager.GetText("objective_2"), levelData.TimeClearMapCons[this.state-1]);
            conditionTexts[1].text = string.Format(LanguageManager.GetText("objective_3"), levelData.HpRemainCons[this.state-1]);
            conditionTexts[2].text = LanguageManager.GetText("objective_1");

            // Three suggested items are stored per difficulty at (state - 1) * 3 + slot, and an id
            // of 0 hides the slot. Slot 0 uses its id as the sprite name, while slots 1 and 2 go
            // through ItemHelper.
            if (levelData.SuggestedItems[(this.state-1)*3] != 0)
            {
                suggestSprites[0].transform.parent.gameObject.SetActive(true);
                suggestSprites[0].SetSprite(levelData.SuggestedItems[ (this.state-1)*3].ToString());
            }else
            {
                suggestSprites[0].transform.parent.gameObject.SetActive(false);
            }
            if (levelData.SuggestedItems[(this.state-1)*3 + 1] != 0)
            {
                suggestSprites[1].transform.parent.gameObject.SetActive(true);
                ItemHelper.SetItemIcon(suggestSprites[1], (ItemType)levelData.SuggestedItems[ (this.state-1)*3 + 1]);
            }
            else
            {
                suggestSprites[1].transform.parent.gameObject.SetActive(false);
            }
            if (levelData.SuggestedItems[(this.state-1)*3 + 2] != 0)
            {
                suggestSprites[2].transform.parent.gameObject.SetActive(true);
                ItemHelper.SetItemIcon(suggestSprites[2], (ItemType)levelData.SuggestedItems[ (this.state-1)*3 + 2]);
            }
            else
            {
                 suggestSprites[2].transform.parent.gameObject.SetActive(false);
            }

            // The list scrolls so that the selected level's x, as a fraction of the content
            // length, becomes the scroll value.
            scroll.Value = element.transform.localPosition.x / scroll.ContentLength;
            SetLevelsDisplay(element.levelIndex);
        }
    }

    public void OnClickEasyState()
    {
        ChangeState(1);
    }

    public void OnClickHardState()
    {
        ChangeState(2);
    }

    public void OnClickInsaneState()
    {
        ChangeState(3);
    }

    void ChangeState(int state)
    {
        // A difficulty above the highest unlocked one is ignored.
        if (state > highestUnlockedState)
        {
            return;
        }
        this.state = state;
        // For example, with difficulty 2 as the highest unlocked, button index 2 turns grey,
        // indexes 1 and 0 turn green, and the selected difficulty's button is then overwritten
        // with cyan.
        for (int i = 2; i > highestUnlockedState - 1; i--)
        {
            ChangeButtonColor(hardnessButtons[i], Color.gray);
        }
        for (int i = highestUnlockedState - 1; i > -1; i--)
        {
            ChangeButtonColor(hardnessButtons[i], Color.green);
        }
        ChangeButtonColor(hardnessButtons[state-1], Color.cyan);

        int currentChapter = PlayerDataHandler.Instance.Data.PlayerProgress.CurrentChapter;
        // The highest unlocked level is recomputed for the chosen difficulty, so it can differ
        // between difficulties.
        int levelIndex = PlayerData.LevelState.ExtractLevelNumber(PlayerDataHandler.Instance.Data.PlayerProgress.GetLastestLevel(currentChapter, state).LevelID) - 1;
        highestUnlockedlevel = levelIndex;
        OnClickLevel(levels[levelIndex].GetComponent<LevelElement>());
        chapterRewardsView.Display((LevelHardness)state);

    }

    int GetHighestUnlockState(PlayerData.LevelState levelState)
    {
        int state = levelState.State;
        // A state above 3 is clamped to 3, so a state of 4 gives 3.
        if(state > 3)
        {
            state = 3;
        }
        return state;
    }
}
