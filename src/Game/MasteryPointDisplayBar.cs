using System;
using UnityEngine;

/// <summary>The mastery point bar of the end popup. (Comes with the end-of-level issue.)</summary>
public class MasteryPointDisplayBar : MonoBehaviour
{
    public Action OnFinish;

    public void Init(int startMasteryPoint, bool exchangeBoxSuccess)
    {
        throw new NotImplementedException();
    }

    public void DisplayMPProgress()
    {
        throw new NotImplementedException();
    }
}
