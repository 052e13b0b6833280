/*
 * Shows one condition reward of a level for a given difficulty and lets the player claim it. The
 * reward is picked from the level's flat reward list, and the slot hides itself when that entry is
 * empty. The matching state object is switched on, and a click on a Completed reward records it,
 * marks it Collected, grants it and refreshes the level list markers.
 */
using UnityEngine;
using PlayerData;
using GlobalData;

public class LevelRewardsView : MonoBehaviour {
    [SerializeField] tk2dSprite icon;
    [SerializeField] GameObject[] stageObjects;

    ConditionState state;
    int levelId;
    int hardness;
    int rewardOrder;
    BoxElement rewardBox;

    public void Display(LevelData levelData, int hardness, int order, ConditionState conditionState)
    {
        BoxElement[] itemRewards = levelData.ItemRewards;
        // Three rewards are stored per difficulty, with difficulty starting at 1. For example,
        // difficulty 2 and order 1 give index 4.
        int index = (hardness - 1) * 3 + order;
        if(itemRewards[index] == null || itemRewards[index].id == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        state = conditionState;
        levelId = levelData.ID;
        this.hardness = hardness;
        rewardOrder = order;
        rewardBox = levelData.ItemRewards[index];

        // The sprite is chosen by id. The EveryThing id uses the enum name as the sprite name, ids
        // from COIN_START_ID up go through ItemHelper, and any other id uses its number as the
        // sprite name.
        if(rewardBox.id == (int)ItemType.EveryThing)
        {
            icon.SetSprite(((ItemType)levelData.ItemRewards[index].id).ToString());
        }
        else if(rewardBox.id >= ItemHelper.COIN_START_ID)
        {
            ItemHelper.SetItemIcon(icon, (ItemType)rewardBox.id);
        }
        else
        {
            icon.SetSprite(levelData.ItemRewards[index].id.ToString());
        }

        DisplayState();
    }

    public void OnClickCollect()
    {
        // Only a Completed reward can be claimed. Incompleted and Collected rewards ignore the
        // click.
        if(state == ConditionState.Completed)
        {
            PlayerDataHandler.Instance.Data.PlayerProgress.CollectLevelConditionReward(levelId, hardness, rewardOrder);
            state = ConditionState.Collected;
            DisplayState();

            RewardTools.CollectReward(rewardBox);
            Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@ : " + rewardBox.id + "-----------------" + rewardBox.quantity);

            // The level list is redrawn so the gift marker of this level reflects the new
            // Collected state.
            FindObjectOfType<LevelView>().SetLevelsDisplay(PlayerData.LevelState.ExtractLevelNumber(this.levelId)-1);
            
        }
    }

    void DisplayState()
    {
        // Exactly the object whose index equals the state's numeric value is shown, so
        // stageObjects must follow the ConditionState order.
        for (int i = 0; i < stageObjects.Length; i++)
        {
            stageObjects[i].SetActive(i == (int)state);
            
        }
    }
}
