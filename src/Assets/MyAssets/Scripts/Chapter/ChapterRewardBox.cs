/*
 * Shows one chapter reward slot and lets the player claim it. The owning view fills it through
 * Display. A click claims the reward only while the slot is collectable. The claim is recorded in
 * the player's progress and the slot is hidden before the reward is granted, so a second click
 * finds the flag cleared and does nothing.
 */
using UnityEngine;
using PlayerData;
using GlobalData;
public class ChapterRewardBox : MonoBehaviour {
    [SerializeField] tk2dSprite icon;
    [SerializeField] tk2dTextMesh amount;
    [SerializeField] GameObject collectableObj;
    bool isCollectable;

    LevelHardness hardness;
    int rewardOrder;

    /// <summary>
    /// The order is which reward of this difficulty the slot stands for. The threshold is only
    /// shown as text. Whether the slot can be claimed is decided by the caller.
    /// </summary>
    public void Display(LevelHardness hardness, int order, int threshold, bool isCollectable)
    {
        this.hardness = hardness;
        this.rewardOrder = order;
        this.isCollectable = isCollectable;
        amount.text = threshold.ToString();
        DisplayState();
    }

    void OnClickCollect()
    {
        if (isCollectable)
        {
            ChapterData chapterData = LevelDataHandler.Instance.CurrentChapter;
            // The claim is recorded before the reward is granted, and the flag is cleared right
            // after. Together these keep a repeated click from granting the reward twice.
            PlayerDataHandler.Instance.Data.PlayerProgress.CollectChapterConditionReward(chapterData.ID, hardness, rewardOrder);
            isCollectable = false;
            DisplayState();
            RewardTools.CollectReward(chapterData.GetReward(hardness, rewardOrder));
        }
    }

    void DisplayState()
    {
        collectableObj.SetActive(isCollectable);
    }
}
