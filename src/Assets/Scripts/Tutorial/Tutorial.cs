/*
 * Base ScriptableObject for guided tutorials. Subclasses subscribe in Register, react in Handler,
 * unsubscribe in Deactive, and persist isCompleted through SaveToJson and LoadFromJson.
 */
using System.IO;
using UnityEngine;

public abstract class Tutorial : ScriptableObject, IMessageHandler, System.IComparable<Tutorial>
{
    public const string SAVE_FOLDER = "/TUTORIALS/";
    public int id = 0;
    public bool isCompleted = false;
    [SerializeField] protected GameObject[] tutorials;
    protected DuumMessageType type;
    protected GameObject lastTutorialPanel;

    public abstract void Register();
    public abstract void Deactive();    
    public abstract void Handler(DuumMessage message);
    public void SaveToJson()
    {
        string data = JsonUtility.ToJson(this, true);
        // An asset named "Phase 2" is saved as TUTORIALS/Phase_2.tut under persistentDataPath. The
        // folder must already exist, because File.WriteAllText does not create it.
        string path = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        File.WriteAllText(path, data);
    }
    public abstract void LoadFromJson();
    #region idk
    /// <summary>
    /// Orders by id, and null sorts before any tutorial.
    /// </summary>
    public int CompareTo(Tutorial other)
    {
        if(other == null)
        {
            return 1;
        }
        return this.id.CompareTo(other.id);
    }

    #endregion
}
