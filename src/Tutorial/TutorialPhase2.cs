/*
 * First menu tutorial: on level 101's Play message in MenuScreen, it points the player at
 * exploring the planet and then at the fight button. The second click starts the level, completes
 * the tutorial, unsubscribes it and grants a one-time gold bonus. Each step unregisters the old
 * panel, instantiates the next prefab from tutorials (two entries are needed) and hooks that
 * prefab's mask button to the following step.
 */
using ApplicationCore.Singletons;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
[CreateAssetMenu(menuName = "Tutorial/TutorialPhase2")]
public class TutorialPhase2 : Tutorial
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
        TutorialPhase2 loadData = ScriptableObject.CreateInstance<TutorialPhase2>();
        JsonUtility.FromJsonOverwrite(data, loadData);
        this.isCompleted = loadData.isCompleted;
    }
    public override void Handler(DuumMessage message)
    {
        if (message.data[0] == 101 && message.data[1] == (int)MenuTutorial.Play)
        {
            // The same message in another scene is ignored, and the tutorial stays subscribed for
            // a later one.
            if (SceneManager.GetActiveScene().name == "MenuScreen")
            {
                GameObject tut = Object.Instantiate(tutorials[0]);
                tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickExploreBtn);
                lastTutorialPanel = tut;
                QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
                QuanLyScene.Instance.isTutActive = true;
            }
        }
    }
    public void OnClickExploreBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        ChapterViewController chapterViewController = Object.FindObjectOfType<ChapterViewController>();
        chapterViewController.OnClickExplorePlanet();
        GameObject tut = Object.Instantiate(tutorials[1]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickFightBtn);
        Object.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
        QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
        QuanLyScene.Instance.isTutActive = true;
    }
    public void OnClickFightBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        MenuController menu = Object.FindObjectOfType<MenuController>();
        // The level is started before the panel is destroyed and the subscription removed.
        menu.OnClickStartLevel();
        Object.Destroy(lastTutorialPanel);
        isCompleted = true;
        Deactive();
        // PlayerPrefs.GetInt returns 0 for a missing key, so the 5000 gold is added only the first
        // time this runs on a device. The flag is set before the gold is added.
        if(PlayerPrefs.GetInt("firstTangGold") == 0)
        {
            PlayerPrefs.SetInt("firstTangGold", 1);
            GoldHelper.AddGold(5000);
        }
    }
}
