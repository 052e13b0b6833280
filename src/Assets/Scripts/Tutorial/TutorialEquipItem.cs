/*
 * Guides the player through equipping an item across three panels, starting on an Equip tutorial
 * message when the newest level is 106. Handler first opens the character view of the armory popup
 * so the panel's targets are on screen. The steps then select item slot 1, put the item inventory
 * into tutorial mode for GoldenCall, and finally dispatch the equip signal for that item and slot.
 * Each step swaps lastTutorialPanel for the next prefab from tutorials, so that array needs three
 * entries.
 */
using ApplicationCore.Singletons;
using PlayerData;
using System.IO;
using UnityEngine;
[CreateAssetMenu(menuName = "Tutorial/TutorialEquipItem")]
public class TutorialEquipItem : Tutorial
{
    public override void Register()
    {
        type = DuumMessageType.OnTutorialEventFire;
        DuumEventManager.Instance.AddSubcriber(type, this);
    }
    public override void Deactive()
    {
        DuumEventManager.Instance.RemoveSubcriber(type, this);
    }
    public override void Handler(DuumMessage message)
    {
        if (message.data[0] == (int)MenuTutorial.Equip && PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevel().LevelID == 106)
        {
            ArmoryPopup armoryPopup = Object.FindObjectOfType<ArmoryPopup>();
            armoryPopup.OpenCharacter();

            GameObject tut = Object.Instantiate(tutorials[0]);
            tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickItemSlot1);
            lastTutorialPanel = tut;
            QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
        }
    }
    public override void LoadFromJson()
    {
        string path = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        string data = File.ReadAllText(path);
        TutorialEquipItem loadData = ScriptableObject.CreateInstance<TutorialEquipItem>();
        // As in the other tutorials, only isCompleted is taken from the save file. A missing file
        // makes File.ReadAllText throw.
        JsonUtility.FromJsonOverwrite(data, loadData);
        this.isCompleted = loadData.isCompleted;
    }
    public void OnClickItemSlot1()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        GameObject tut = Object.Instantiate(tutorials[1]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickItemBragBtn);
        CharacterPopup characterPopup = Object.FindObjectOfType<CharacterPopup>();
        // Performs the slot click the panel pointed at, so the game state advances together with
        // the tutorial.
        characterPopup.OnClickItemSlot(ItemSlot.Slot1);
        Object.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
        QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
        QuanLyScene.Instance.isTutActive = true;
    }
    public void OnClickItemBragBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        GameObject tut = Object.Instantiate(tutorials[2]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickEquipBtn);
        ItemInventoryView itemInventoryView = Object.FindObjectOfType<ItemInventoryView>();
        itemInventoryView.ActivateTutorialMode(ItemType.GoldenCall);
        Object.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
        QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
        QuanLyScene.Instance.isTutActive = true;
    }
    public void OnClickEquipBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        // Equips through the signal rather than through a view, using the same item and slot the
        // earlier steps highlighted.
        SignalManager.Instance.equipItemSignal.Dispatch(ItemType.GoldenCall, ItemSlot.Slot1);
        this.isCompleted = true;
        this.Deactive();
        // Writes 2 to the "phaseTut10" key, which TutorialPhase10 sets to 1 when it finishes.
        PlayerPrefs.SetInt("phaseTut10", 2);
        Object.Destroy(lastTutorialPanel);
    }
}
