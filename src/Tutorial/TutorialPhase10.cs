/*
 * Walks the player from the level map to the armory after level 106's Play message. Handler opens
 * the planet's level view if it is not already shown and then displays the first panel. The steps
 * click the fifth level, collect its first reward and finally load the inventory scene. Each step
 * unregisters and destroys the previous panel before registering the next prefab from tutorials,
 * which needs three entries.
 */
using ApplicationCore.Singletons;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
[CreateAssetMenu(menuName = "Tutorial/TutorialPhase10")]
public class TutorialPhase10 : Tutorial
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
    public override void LoadFromJson()
    {
        string path = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        string data = File.ReadAllText(path);
        TutorialPhase10 loadData = ScriptableObject.CreateInstance<TutorialPhase10>();
        JsonUtility.FromJsonOverwrite(data, loadData);
        this.isCompleted = loadData.isCompleted;
    }
    public override void Handler(DuumMessage message)
    {
        // data[0] carries a level id and data[1] a MenuTutorial value, and both must match.
        if (message.data[0] == 106 && message.data[1] == (int)MenuTutorial.Play)
        {
            // Without a LevelView in the scene, the level buttons the panel points at are absent,
            // so the planet is explored first.
            if(Object.FindObjectOfType<LevelView>() == null)
            {
                ChapterViewController chapterViewController = Object.FindObjectOfType<ChapterViewController>();
                chapterViewController.OnClickExplorePlanet();
            }
            GameObject tut = Object.Instantiate(tutorials[0]);
            tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickLevel5Btn);
            lastTutorialPanel = tut;
            QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
            QuanLyScene.Instance.isTutActive = true;
        }
    }
    public void OnClickLevel5Btn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        LevelView levelView = Object.FindObjectOfType<LevelView>();
        // levels is indexed from zero, so index 4 is the fifth level element.
        levelView.OnClickLevel(levelView.levels[4].GetComponent<LevelElement>());
        GameObject tut = Object.Instantiate(tutorials[1]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickRecieveBtn);
        Object.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
        QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
        QuanLyScene.Instance.isTutActive = true;
    }
    public void OnClickRecieveBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        LevelView levelView = Object.FindObjectOfType<LevelView>();
        // Collects the reward at index 0 on the player's behalf before the next panel appears.
        levelView.rewardViews[0].GetComponent<LevelRewardsView>().OnClickCollect();
        GameObject tut = Object.Instantiate(tutorials[2]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickArmonyBtn);
        Object.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
        QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
        QuanLyScene.Instance.isTutActive = true;
    }
    public void OnClickArmonyBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        isCompleted = true;
        Deactive();
        // The value 1 in "phaseTut10" marks this flow as done. TutorialEquipItem later writes 2 to
        // the same key.
        PlayerPrefs.SetInt("phaseTut10", 1);
        SceneTools.LoadScene("InventoryScreen");
    }
}
