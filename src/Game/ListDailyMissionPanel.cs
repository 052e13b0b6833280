using System;
using UnityEngine;

/// <summary>The list of today's daily missions. (Comes with the rewards issue.)</summary>
public class ListDailyMissionPanel : MonoBehaviour
{
    private void Close()
    {
        throw new NotImplementedException();
    }
}
