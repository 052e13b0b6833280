using System;
using UnityEngine;

/// <summary>
/// The game's ads over the ad network: loadAd(0) shows an interstitial; a rewarded video of type 1 gives the free
/// gold, any other type runs adRewardAction (e.g. the lucky draw's spin) when watched to the end.
/// </summary>
public class AdsCtr : MonoBehaviour
{
    public const int INTERSTITIAL = 0;
    public const int FREE_GOLD_VIDEO = 1;

    public static AdsCtr Instance;

    public Action adRewardAction;

    [SerializeField]
    private int freeGoldAmount = 500;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static void loadAd(int type)
    {
        if (type == INTERSTITIAL)
        {
            AdService.ShowInterstitial();
        }
        else
        {
            Instance.ShowRewardedVideoAd(type);
        }
    }

    public static bool isAdAvai()
    {
        return AdService.IsRewardedVideoReady();
    }

    public static GameObject FindGameObject(GameObject parent, string name)
    {
        foreach (Transform child in parent.transform)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindGameObject(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public bool checkVideoReadyAddGold()
    {
        return isAdAvai();
    }

    public void ShowRewardedVideoAd(int type)
    {
        AdService.ShowRewardedVideo(completed =>
        {
            if (!completed)
            {
                return;
            }
            if (type == FREE_GOLD_VIDEO)
            {
                GoldHelper.AddGold(freeGoldAmount);
            }
            else if (adRewardAction != null)
            {
                adRewardAction();
            }
        });
    }
}
