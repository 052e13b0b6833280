using System;
using UnityEngine;

/// <summary>The popup that offers a video for more of the level's reward. (Comes with the end-of-level issue.)</summary>
public class PopupXendReward : MonoBehaviour
{
    public Action actionClickNext;

    public void CheckShowPopup(int gold, int masteryPoint)
    {
        throw new NotImplementedException();
    }
}
