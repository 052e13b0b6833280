/*
 * Chooses and tracks the day's missions. Start draws up to three eligible missions from
 * registerMissions once per calendar day, activates them and saves them to disk. If daily missions
 * are unlocked, it then reloads the saved state, lists the active missions in dailyMissions and
 * subscribes the unclaimed ones to game events. The query methods read dailyMissions, and
 * ClaimMission pays a mission's reward. Mission state lives in per-mission files, while the unlock
 * flag and last reset time live in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;
using Random = UnityEngine.Random;

public class DailyMissionController : MonoBehaviour
{
    public const int UNLOCK_LEVEL = 3;
    public const int TIME_RESET = 4;
    /// <summary>
    /// PlayerPrefs key holding the last reset time as a DateTime.ToBinary value stored as a decimal
    /// string.
    /// </summary>
    public const string LAST_TIME_RESET = "Last_Time_Reset";
    private const string UNLOCKED = "Daily_Mission_Unlocked";
    public List<DailyMission> dailyMissions = new List<DailyMission>();
    public List<DailyMission> registerMissions;
    private ShowOpenBoxParameters openBoxParam;

    public bool FirstTimeUnlockDailyMission()
    {
        // Returns true only on the first call ever, because the flag is set to 1 right after it is
        // read.
        bool firstTime = PlayerPrefs.GetInt(UNLOCKED, 0) == 0;
        PlayerPrefs.SetInt(UNLOCKED, 1);
        return firstTime;
    }

    private IEnumerator Start()
    {
        // Missions are drawn and saved before registration, because RegisterAllMission reloads
        // every mission from its file and would otherwise read back the previous draw.
        yield return StartCoroutine(ActiveNewMissions());
        if (IsDailyMissionUnlocked())
        {
            StartCoroutine(RegisterAllMission());
        }
    }

    private void OnApplicationQuit()
    {
        if (IsDailyMissionUnlocked())
        {
            SaveToJson();
        }
    }

    public bool HasClaimableMission()
    {
        var result = false;
        foreach (var dailyMission in dailyMissions)
            if (dailyMission.IsCompleted() && !dailyMission.isClaimed)
                result = true;

        return result;
    }

    public bool HasUncompleteMission()
    {
        var result = false;
        foreach (var dailyMission in dailyMissions)
            if (!dailyMission.IsCompleted() && !dailyMission.isClaimed)
                result = true;

        return result;
    }

    public int NumMissionRemain()
    {
        var count = 0;
        foreach (var dailyMission in dailyMissions)
            if (!dailyMission.isClaimed && !dailyMission.IsCompleted())
                count += 1;

        return count;
    }

    public static bool IsDailyMissionUnlocked()
    {
        var progress = PlayerDataHandler.Instance.Data.PlayerProgress;
        var newLevel = progress.GetNewestLevelInCurrentChapter();
        // Unlocked once the player is past chapter one, or the newest level in the current chapter
        // is numbered above UNLOCK_LEVEL, or that level's State is above 1.
        return progress.CurrentChapter > 1 ||
               LevelState.ExtractLevelNumber(newLevel.LevelID) > UNLOCK_LEVEL ||
               newLevel.State > 1;
    }

    public IEnumerator RegisterAllMission()
    {
        LoadFromJson();

        yield return new WaitForSeconds(0.1f);

        // The list is rebuilt from activation flags just loaded from disk; claimed missions stay
        // listed but are not subscribed, so they get no further progress.
        dailyMissions.Clear();
        foreach (var dailyMission in registerMissions)
            if (dailyMission.isActivated)
                dailyMissions.Add(dailyMission);

        foreach (var dailyMission in dailyMissions)
            if (dailyMission.isClaimed == false)
                dailyMission.Register();

    }

    private IEnumerator ActiveNewMissions()
    {
        var lastResetTime = long.Parse(PlayerPrefs.GetString(LAST_TIME_RESET, "0"));

        // A missing key parses as 0 and is replaced by yesterday's time, so the first run always
        // draws missions.
        if (lastResetTime == 0) lastResetTime = DateTime.Now.AddDays(-1).ToBinary();

        // Only the day of year is compared; a different value triggers a new draw and stores now
        // as the reset time.
        if (DateTime.Now.DayOfYear != DateTime.FromBinary(lastResetTime).DayOfYear)
        {
            lastResetTime = DateTime.Now.ToBinary();
            PlayerPrefs.SetString(LAST_TIME_RESET, lastResetTime.ToString());

            var randomMissions = new List<DailyMission>();
            // Random picks that fail the unlock requirement or repeat an id are skipped until the
            // list holds min(3, eligible count) missions; with two eligible missions, for example,
            // the loop ends once both have been drawn.
            do
            {
                var mission = registerMissions[Random.Range(0, registerMissions.Count)];
                if (mission.MeetUnlockRequirement())
                {
                    var dupplicate = false;
                    for (var i = 0; i < randomMissions.Count; ++i)
                        if (randomMissions[i].id == mission.id)
                        {
                            dupplicate = true;
                            break;
                        }

                    if (dupplicate == false) randomMissions.Add(mission);
                }
            } while (randomMissions.Count < Mathf.Min(3, registerMissions.FindAll(m => m.MeetUnlockRequirement()).Count));

            // Every mission is deactivated first so that only the new picks end up active.
            foreach (var regMission in registerMissions) regMission.Deactive();

            foreach (var randomMission in randomMissions) randomMission.Active();

            SaveToJson();
        }

        yield return null;
    }

    public void ClaimMission(DailyMission mission)
    {
        AnalyticsClient.Instance.setAnalyticValue("Daily_Mission", "Complete: " + mission.name);
        // The reward is granted as ItemType.EveryThing with masteryPointReward as its quantity,
        // and only this mission's file is rewritten.
        mission.isClaimed = true;

        UpdatePlayerData(mission);
        OpenBox();
        mission.SaveToJson();
    }

    public void SaveToJson()
    {
        var dirPath = Application.persistentDataPath + "/DailyMission/";
        // Makes sure the DailyMission folder exists before each mission writes its own file into
        // it.
        if (File.Exists(Application.persistentDataPath + "/DailyMission/") == false)
            Directory.CreateDirectory(dirPath);

        for (int i = 0; i < registerMissions.Count; ++i)
        {
            registerMissions[i].SaveToJson();
        }
    }

    private void LoadFromJson()
    {
        for (var i = 0; i < registerMissions.Count; ++i)
        {
            registerMissions[i].LoadFromJson();
        }
    }

    private void UpdatePlayerData(DailyMission mission)
    {

        RewardTools.CollectReward(new BoxElement() {id = (int)ItemType.EveryThing, quantity = mission.masteryPointReward});
    }

    private void OpenBox()
    {
        if (openBoxParam != null) SignalManager.Instance.showOpenBoxPopupSignal.Dispatch(openBoxParam);
    }
}
