using System;
using UnityEngine;

/// <summary>The game's ads. (Comes with the menu issue.)</summary>
public class AdsCtr : MonoBehaviour
{
    public static AdsCtr Instance;

    public Action adRewardAction;

    public static void loadAd(int type)
    {
        throw new NotImplementedException();
    }

    public static bool isAdAvai()
    {
        throw new NotImplementedException();
    }

    public static GameObject FindGameObject(GameObject parent, string name)
    {
        throw new NotImplementedException();
    }

    public bool checkVideoReadyAddGold()
    {
        throw new NotImplementedException();
    }

    public void ShowRewardedVideoAd(int type)
    {
        throw new NotImplementedException();
    }
}
