/*
 * Guides the player through equipping a gun across two panels. Handler starts the flow on an Equip
 * tutorial message when the newest level is 105. Each step unregisters the current panel from
 * QuanLyScene, instantiates the next prefab from tutorials and hooks that prefab's mask button to
 * the following step. The last step equips the gun, marks the tutorial complete and unsubscribes
 * it.
 */
using ApplicationCore.Singletons;
using PlayerData;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
[CreateAssetMenu(menuName = "Tutorial/TutorialEquipGun")]
public class TutorialEquipGun : Tutorial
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
        // data[0] carries a MenuTutorial value. tutorials needs at least two prefabs, one per
        // step.
        if (message.data[0] == (int)MenuTutorial.Equip && PlayerDataHandler.Instance.Data.PlayerProgress.GetNewestLevel().LevelID == 105)
        {
            GameObject tut = Object.Instantiate(tutorials[0]);
            tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickGunBragBtn);
            GunInventoryView gunInventoryView = Object.FindObjectOfType<GunInventoryView>();
            gunInventoryView.ActivateTutorialMode(121);
            lastTutorialPanel = tut;
            QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
            QuanLyScene.Instance.isTutActive = true;
        }
    }
    public override void LoadFromJson()
    {
        string path = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        string data = File.ReadAllText(path);
        TutorialEquipGun loadData = ScriptableObject.CreateInstance<TutorialEquipGun>();
        // Only isCompleted is copied from the loaded copy, so this asset's id and prefab
        // references stay as set in the editor. File.ReadAllText throws when no save file exists.
        JsonUtility.FromJsonOverwrite(data, loadData);
        this.isCompleted = loadData.isCompleted;
    }
    public void OnClickGunBragBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        GameObject tut = Object.Instantiate(tutorials[1]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickEquipBtn);
        // The old panel is unregistered before it is destroyed and replaced in lastTutorialPanel.
        Object.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
        QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
        QuanLyScene.Instance.isTutActive = true;
    }
    public void OnClickEquipBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        InventoryGunButtonView inventoryGunButtonView = Object.FindObjectOfType<InventoryGunButtonView>();
        inventoryGunButtonView.OnClickEquip();
        this.isCompleted = true;
        this.Deactive();
        // Records this flow's end in PlayerPrefs under "phaseTut8".
        PlayerPrefs.SetInt("phaseTut8", 2);
        Object.Destroy(lastTutorialPanel);
    }
}
