/*
 * Keeps one scene-wide reference to itself and exposes ad-related entry points. Both availability
 * checks return false, and every Show method has an empty body.
 */
using UnityEngine;

public class AdsUnityControl : MonoBehaviour
{
    private const string DReward = "rewardedVideo";
    private const string fullScreen = "video";
    private static AdsUnityControl instance;
    public static int typeVideoReward = 1;
    private int goldAdd;
    private int lpAdd;
    public static AdsUnityControl Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // Each Awake overwrites the static reference, so Instance returns the most recently
        // awakened component. It is null before any component has awoken.
        instance = this;
    }

    void Start()
    {

    }
    void Update()
    {

    }
    public bool checkX2RewardVideo()
    {
        return false;
    }
    public bool checkFullScreen()
    {
        return false;
    }

    public void ShowX2Reward()
    {
        
    }

     public void ShowX2Reward(int gold, int lp)
    {

    }

    public void ShowX2RewardCash()
        {

         }
     public void ShowVideoBuyGun()
    {

    }
    
     public void ShowVideoBuyHero()
    {

    }
    public void ShowFullScreen()
    {

    }



}
