using UnityEngine;

/// <summary>
/// A daily mission asset: picked for the day (Active), it listens to the game's messages while registered
/// (Register/Deactive) until it is completed and claimed for its mastery points; kept in persistentDataPath/DailyMission/.
/// </summary>
public abstract class DailyMission : ScriptableObject, IMessageHandler
{
    public const string SAVE_FOLDER = "/DailyMission/";

    public int id;
    public string description = string.Empty;
    public int masteryPointReward;
    public bool isActivated;
    public bool isClaimed;
    protected DuumMessageType type;

    public abstract void Register();
    public abstract void Deactive();
    public abstract void Active();
    public abstract void Reset();
    public abstract bool IsCompleted();
    public abstract void Handler(DuumMessage message);
    public abstract string Description();
    public abstract bool MeetUnlockRequirement();
    public abstract void SaveToJson();
    public abstract void LoadFromJson();
}
