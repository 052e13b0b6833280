using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The popup that offers a rewarded video for "x" times the gold and mastery points of the level just won: the
/// video gives the extra as a reward (with its box when the points reach one; the gold, given last, saves both).
/// Not shown when no video is ready.
/// The end popup's choice (actionClickNext) runs after the video or the skip.
/// </summary>
public class PopupXendReward : MonoBehaviour
{
    private const int END_REWARD_VIDEO = 2;

    public Action actionClickNext;

    [SerializeField] private int multiply = 2;
    [SerializeField] private tk2dTextMesh goldText;
    [SerializeField] private tk2dTextMesh masteryPointText;

    private int gold;
    private int masteryPoint;

    public void CheckShowPopup(int gold, int masteryPoint)
    {
        if (!AdsCtr.isAdAvai())
        {
            Next();
            return;
        }
        this.gold = gold;
        this.masteryPoint = masteryPoint;
        goldText.text = (gold * multiply).ToString();
        masteryPointText.text = (masteryPoint * multiply).ToString();
        gameObject.SetActive(true);
        QuanLyScene.Instance.addInfoAction(gameObject, "Next");
    }

    private void WatchVideo()
    {
        AdsCtr.Instance.adRewardAction = Reward;
        AdsCtr.loadAd(END_REWARD_VIDEO);
    }

    private void Reward()
    {
        RewardTools.CollectRewards(new[]
        {
            new BoxElement { id = (int)ItemType.EveryThing, quantity = masteryPoint * (multiply - 1) },
            new BoxElement { id = (int)ItemType.Gold, quantity = gold * (multiply - 1) }
        });
        StartCoroutine(NextAfterBox());
    }

    /// <summary>A box that the extra points open shows first; the end popup's choice comes when it is closed.</summary>
    private IEnumerator NextAfterBox()
    {
        while (FindObjectOfType<OpenBoxPopup>() != null)
        {
            yield return null;
        }
        Next();
    }

    private void Next()
    {
        QuanLyScene.Instance.removeInfoAction(gameObject);
        gameObject.SetActive(false);
        actionClickNext();
    }
}
