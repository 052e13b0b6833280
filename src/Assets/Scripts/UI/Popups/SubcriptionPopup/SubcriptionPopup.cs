/*
 * Shows one subscription signboard: title, description, price, buy or claim button, per-day reward
 * states and a time line. Show loads the signboard config by ID and registers Hide with
 * QuanLyScene. Refresh, also run by the refresh signal, reads the player's board progress to
 * toggle the buttons, set the time text and redraw the rewards. While the board is unlocked but
 * not claimable, Update counts down to the next midnight after the last claim and refreshes at
 * zero. Claim grants the reward at the index ClaimBoard returns and dispatches the refresh signal.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;

public class SubcriptionPopup : View
{
    [SerializeField]
    private GameObject container;

    [SerializeField]
    private tk2dTextMesh titleText;

    [SerializeField]
    private tk2dTextMesh descriptionText;

    [SerializeField]
    private tk2dTextMesh priceText;

    [SerializeField]
    private tk2dTextMesh timeText;

    [SerializeField]
    private GameObject btnClaim;

    [SerializeField]
    private GameObject btnBuy;

    [SerializeField]
    private MultiSpriteColorTweener tweener;

    [SerializeField]
    private SubcriptionRewardView[] rewardViews;

    private SignboardData boardData;
    /// <summary>
    /// Seconds until the next claim; 0 or below stops the countdown in Update.
    /// </summary>
    private float nextClaimTime;
    private int remainingDays;

    private const string PRICE_FORMAT = "{0}$";
    private const string TIME_FORMAT = "signboard_time_format";
    private const string TIME_FORMAT_CLAIMED = "signboard_time_format_claimed";

    protected override void Awake()
    {
        // Prepares the player's subscription progress once, when the popup is created.
        ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.EventProgress.Subcription.Init();
        ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.EventProgress.Subcription.ActivateRewards();
        tweener.Init();
    }

    public void Show(int boardID)
    {
        QuanLyScene.Instance.addInfoAction(this.gameObject, "Hide");

        boardData = ApplicationCore.Singletons.SingletonMonoBehaviour<GlobalData.EventDataHandler>.Instance.Subcription.GetSignboard(boardID);
        // An unknown ID leaves the container closed and boardData null.
        if (boardData == null)
        {
            return;
        }

        container.SetActive(true);
        titleText.text = LanguageManager.GetText(boardData.name);
        descriptionText.text = LanguageManager.GetText(boardData.description);
        // The format appends a dollar sign: a price of 4.99 shows as 4.99$.
        priceText.text = string.Format(PRICE_FORMAT, boardData.price);

        Refresh();
    }

    public void Refresh()
    {
        var subcription = ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.EventProgress.Subcription;
        var unlocked = subcription.IsBoardUnlocked(boardData.id);

        // Reset before DisplayTime, so a locked or claimable board leaves the countdown stopped.
        nextClaimTime = -1;
        btnBuy.SetActive(!unlocked);
        btnClaim.SetActive(subcription.IsBoardClaimable(boardData.id));

        DisplayTime();
        DisplayRewards();
    }

    public void Hide()
    {
        container.SetActive(false);
        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }

    public void Claim()
    {
        var subcription = ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.EventProgress.Subcription;
        if (subcription.IsBoardClaimable(boardData.id))
        {
            var boardIndex = subcription.ClaimBoard(boardData.id);

            // ClaimBoard's return value indexes boardData.rewards, so it must fall within the
            // signboard's reward array.
            RewardTools.CollectReward(boardData.rewards[boardIndex]);
            SignalManager.Instance.refreshSubcriptionPopupSignal.Dispatch();
        }
    }

    public void Buy()
    {
        // Only starts the store purchase for the signboard SKU; this method does not update the
        // view.
        InAppPurchaseMain.Instance.BuyItemInApp(boardData.sku);
    }

    private void Update()
    {
        // The countdown pauses while the container is hidden; the next Show recomputes it through
        // Refresh.
        if (nextClaimTime > 0 && container.activeSelf)
        {
            nextClaimTime -= Time.deltaTime;
            UpdateCountdown();

            if (nextClaimTime <= 0)
            {
                // At zero, Refresh recomputes claimability and the time text from progress data.
                Refresh();
            }
        }
    }

    private void DisplayTime()
    {
        var subcription = ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.EventProgress.Subcription;
        if (subcription.IsBoardUnlocked(boardData.id))
        {
            var board = subcription.GetBoard(boardData.id);
            nextClaimTime = GetNextClaimableTime(board.lastClaimTime);
            remainingDays = GetRemainingDays(board.expirationTime);

            // A claimable board shows only days left; otherwise the countdown to the next claim is
            // shown with days left.
            if (subcription.IsBoardClaimable(boardData.id))
            {
                timeText.text = string.Format(LanguageManager.GetText(TIME_FORMAT), remainingDays);
            }
            else
            {
                UpdateCountdown();
            }
        }
        else
        {
            timeText.text = string.Empty;
        }
    }

    private void UpdateCountdown()
    {
        // Covers the frame where Update has already subtracted past zero before calling Refresh.
        if (nextClaimTime <= 0)
        {
            return;
        }

        var time = TimeSpan.FromSeconds(nextClaimTime);
        // Arguments are hours, minutes, seconds and days left, in that order, for the localized
        // format string.
        timeText.text = string.Format(LanguageManager.GetText(TIME_FORMAT_CLAIMED), time.Hours, time.Minutes, time.Seconds, remainingDays);
    }

    private void DisplayRewards()
    {
        var board = ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.EventProgress.Subcription.GetBoard(boardData.id);
        for (int i = 0; i < rewardViews.Length; i++)
        {
            if (i < boardData.rewards.Length)
            {
                // Without player board data each reward shows as InProgress; day labels start at
                // 1.
                var state = EventRewardState.InProgress;
                if (board != null)
                {
                    state = board.states[i];
                }

                rewardViews[i].Show(boardData.rewards[i], state, i + 1);
            }
            else
            {
                rewardViews[i].Hide();
            }
        }
    }

    private float GetNextClaimableTime(long lastClaimTime)
    {
        // Adds a day to the last claim and truncates to midnight: a claim at 15:30 gives midnight
        // of the next day, 8.5 hours away if it is now 15:30 on the claim day.
        var lastTime = TimeUtilites.ConvertEpochTimeToDateTime(lastClaimTime);
        lastTime = lastTime.AddDays(1);
        var updateTime = new DateTime(lastTime.Year, lastTime.Month, lastTime.Day);
        var span = updateTime - DateTime.Now;
        return (float)span.TotalSeconds;
    }

    private int GetRemainingDays(long expirationTime)
    {
        var time = TimeUtilites.ConvertEpochTimeToDateTime(expirationTime);
        // Partial days round up: 2.1 days left gives 3, and an expired board gives 0 or less.
        return Mathf.CeilToInt((float)(time - DateTime.Now).TotalDays);
    }
}
