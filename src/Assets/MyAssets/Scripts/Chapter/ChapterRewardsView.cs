/*
 * Fills the chapter reward row for one difficulty. It reads the player's star total for the
 * current chapter and marks each threshold box as collectable or not. The progress bar is then
 * clipped to the star total divided by the last, highest threshold. LoadData must run before
 * Display, because Display reads the chapter it stores.
 */
using UnityEngine;
using PlayerData;
using GlobalData;

public class ChapterRewardsView : MonoBehaviour
{
    [SerializeField] tk2dClippedSprite progressBar;
    [SerializeField] ChapterRewardBox[] boxes;
    public void LoadData()
    {
        LevelDataHandler.Instance.CurrentChapter = LevelDataHandler.LoadChapterData(PlayerDataHandler.Instance.Data.PlayerProgress.CurrentChapter);
    }
    public void Display(LevelHardness hardness)
    {
        ChapterData chapterData = LevelDataHandler.Instance.CurrentChapter;
        Progress progress = PlayerDataHandler.Instance.Data.PlayerProgress;
        int currentValue = progress.GetTotalStar(chapterData.ID, (int)hardness);
        int[] thresholds = chapterData.GetRewardThresholds(hardness);
        for (int i = 0; i < thresholds.Length; i++)
        {
            // A box can be claimed when the star total has reached its threshold and its reward is
            // not already marked Collected.
            bool isCollectable = currentValue >= thresholds[i] && (progress.GetChapterConditionState(chapterData.ID, hardness, i) != ConditionState.Collected);
            // Boxes are matched to thresholds by index, so the boxes array must be at least as
            // long as the thresholds array.
            boxes[i].Display(hardness, i, thresholds[i], isCollectable);
        }
		// For example, 6 stars against a last threshold of 12 gives a clip width of 0.5, so the
		// bar shows half full.
		progressBar.ClipRect = new Rect(0, 0, (float)currentValue / (float)(thresholds[thresholds.Length - 1]), 1f);
    }
}
