/*
 * A daily mission that is completed by surviving long enough in an endless level. While
 * registered, it receives EndlessLevelCompleted messages, keeps the best survival time reported,
 * and saves itself to its own file after each update.
 */
using System.IO;
using PlayerData;
using UnityEngine;

using ApplicationCore.Singletons;

[CreateAssetMenu(menuName = "DailyMission/EndlessChallenge")]
public class EndlessChallenge : DailyMission
{
    [SerializeField] private int timeSurvivalThreshold;
    [SerializeField] private int unlockLevel;

    [HideInInspector] public int timeSurvival;

    public override void Register()
    {
        type = DuumMessageType.EndlessLevelCompleted;
        DuumEventManager.Instance.AddSubcriber(type, this);
    }

    public override void Deactive()
    {
        Reset();
        isActivated = false;
        isClaimed = false;
        DuumEventManager.Instance.RemoveSubcriber(type, this);
    }

    public void OnEnlessLevelEnd(int timeSurvival)
    {
        // Keeps the longest time seen, so a shorter later run never lowers progress.
        this.timeSurvival = Mathf.Max(this.timeSurvival, timeSurvival);
    }

    public override bool IsCompleted()
    {
        return timeSurvival >= timeSurvivalThreshold;
    }

    public override void Reset()
    {
        timeSurvival = 0;
    }

    public override void Handler(DuumMessage message)
    {
        // The first data entry is read as the survival time.
        OnEnlessLevelEnd(message.data[0]);
        SaveToJson();
    }

    public override string Description()
    {
        // Puts the threshold where the '*' is: with description "Survive * seconds" and threshold
        // 60, the result is "Survive 60 seconds".
        var splitDescription = description.Split('*');
        return splitDescription[0] + timeSurvivalThreshold + splitDescription[1];
    }

    public override void Active()
    {
        isActivated = true;
    }

    public override bool MeetUnlockRequirement()
    {
        return PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevelInCurrentChapter().LevelID > unlockLevel;
    }

    public override void SaveToJson()
    {
        string json = JsonUtility.ToJson(this, true);
        // The file name is the asset name with spaces turned into underscores, plus
        // ".dailymission".
        string filePath = Application.persistentDataPath + SAVE_FOLDER + name.Replace(' ', '_') +
                          ".dailymission";
        File.WriteAllText(filePath, json);
    }

    public override void LoadFromJson()
    {
        string filePath = Application.persistentDataPath + SAVE_FOLDER + name.Replace(' ', '_') +
                          ".dailymission";
        // Without a saved file, the asset keeps its current field values.
        if (!File.Exists(filePath))
        {
            return;
        }
        string fileContent = File.ReadAllText(filePath);
        JsonUtility.FromJsonOverwrite(fileContent, this);
    }
}
