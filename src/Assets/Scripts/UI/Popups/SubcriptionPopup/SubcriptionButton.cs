/*
 * Entry button for one subscription signboard. Start destroys the button when the player's board
 * has expired or the signboard's target level does not match; otherwise Refresh sets the claimable
 * marker. The marker shows when a reward can be claimed or the board is not yet unlocked. A click
 * opens the shared popup for this board ID.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class SubcriptionButton : View
{
    [SerializeField]
    private int boardID;

    [SerializeField]
    private SubcriptionPopup popup;

    [SerializeField]
    private GameObject objClaimable;

    protected override void Start()
    {
        if (ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.EventProgress.Subcription.IsBoardExpiried(boardID)
            || !IsMatchedLevel(boardID))
        {
            Destroy(this.gameObject);
            return;
        }

        Refresh();
    }

    bool IsMatchedLevel(int boardID)
    {
        var signboardData = ApplicationCore.Singletons.SingletonMonoBehaviour<GlobalData.EventDataHandler>.Instance.Subcription.GetSignboard(boardID);
        return EventHelper.IsMatchedTargetLevel(signboardData.targetLevel);
    }

    public void OpenSubcriptionPopup()
    {
        popup.Show(boardID);
    }

    public void Refresh()
    {
        var subcription = ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.EventProgress.Subcription;
        objClaimable.SetActive(subcription.IsBoardClaimable(boardID) || !subcription.IsBoardUnlocked(boardID));
    }
}
