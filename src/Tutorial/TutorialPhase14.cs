/*
 * Teaches chapter navigation across four panels, starting on the Back message for level id 101;
 * TutorialPhase2 reacts to the same id with Play. The steps move to the next chapter, back to the
 * previous one and into that planet, and a final continue click completes the tutorial and
 * unsubscribes it. Each step performs the menu action the panel pointed at, then swaps
 * lastTutorialPanel for the next prefab from tutorials, so that array needs four entries.
 */
using ApplicationCore.Singletons;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
[CreateAssetMenu(menuName = "Tutorial/TutorialPhase14")]
public class TutorialPhase14 : Tutorial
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
        TutorialPhase14 loadData = ScriptableObject.CreateInstance<TutorialPhase14>();
        JsonUtility.FromJsonOverwrite(data, loadData);
        // Only isCompleted is taken from the loaded copy. A missing save file makes
        // File.ReadAllText throw.
        this.isCompleted = loadData.isCompleted;
    }
    public override void Handler(DuumMessage message)
    {
        if (message.data[0] == 101 && message.data[1] == (int)MenuTutorial.Back)
        {
            GameObject tut = Object.Instantiate(tutorials[0]);
            tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickNextPlanetBtn);
            // Only the first panel is opened through DelayOpen. The later panels are used as
            // instantiated.
            tut.GetComponent<TutorialPanel>().DelayOpen(2, false);
            lastTutorialPanel = tut;
            QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
            QuanLyScene.Instance.isTutActive = true;
        }
    }
    public void OnClickNextPlanetBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        MenuController menu = Object.FindObjectOfType<MenuController>();
        // NextChapter here, followed by PreviousChapter in the next step, leaves the menu on the
        // starting chapter before that planet is explored.
        menu.NextChapter();
        GameObject tut = Object.Instantiate(tutorials[1]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickPreviousPlanetBtn);
        // The old panel is unregistered, then destroyed, and only then replaced as
        // lastTutorialPanel.
        Object.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
        QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
        QuanLyScene.Instance.isTutActive = true;
    }
    public void OnClickPreviousPlanetBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        MenuController menu = Object.FindObjectOfType<MenuController>();
        menu.PreviousChapter();
        GameObject tut = Object.Instantiate(tutorials[2]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickExplorePlanetBtn);
        Object.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
        QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
        QuanLyScene.Instance.isTutActive = true;
    }
    public void OnClickExplorePlanetBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        ChapterViewController chapterViewController = Object.FindObjectOfType<ChapterViewController>();
        chapterViewController.OnClickExplorePlanet();
        GameObject tut = Object.Instantiate(tutorials[3]);
        tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickContinueBtn);
        Object.Destroy(lastTutorialPanel);
        lastTutorialPanel = tut;
        QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
        QuanLyScene.Instance.isTutActive = true;
    }
    public void OnClickContinueBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        // The last step runs no menu action. It clears the tutorial flag, marks completion and
        // unsubscribes before removing the panel.
        QuanLyScene.Instance.isTutActive = false;
        isCompleted = true;
        Deactive();
        Object.Destroy(lastTutorialPanel);
    }
}
