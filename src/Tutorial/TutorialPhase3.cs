/*
 * Runs a two-step menu tutorial. A tutorial event carrying 102 and 1 in the MenuScreen scene opens
 * the level list if needed and shows a masked panel. Clicking it opens the first level and shows a
 * second panel, and clicking that collects the first level's reward, completes the tutorial and
 * unsubscribes. lastTutorialPanel carries the current panel between steps, and each panel is
 * registered with QuanLyScene while isTutActive is raised.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Guns;
using Interactible;

[CreateAssetMenu(menuName = "Tutorial/TutorialPhase3")]
public class TutorialPhase3 : Tutorial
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
        // The save path is the persistent data folder, then SAVE_FOLDER, then the asset name with
        // spaces turned into underscores, so "Phase 3" becomes "Phase_3.tut". ReadAllText throws
        // if the file is missing.
        string saveFile = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        string saveString = System.IO.File.ReadAllText(saveFile);
        TutorialPhase3 tut = ScriptableObject.CreateInstance<TutorialPhase3>();
        // The JSON fills a throwaway instance, and only isCompleted is copied back, so this
        // asset's other serialized fields stay as they are.
        JsonUtility.FromJsonOverwrite(saveString, tut);

        this.isCompleted = tut.isCompleted;
    }

    public override void Handler(DuumMessage message)
    {
        if(message.data[0] == 102 && message.data[1] == 1)
        {
            if (SceneManager.GetActiveScene().name == "MenuScreen")
            {
                // If no level list is on screen, the chapter view is told to open it so that
                // OnClickLevel1Btn can find a LevelView.
                if (MonoBehaviour.FindObjectOfType<LevelView>() == null)
                {
                    MonoBehaviour.FindObjectOfType<ChapterViewController>().OnClickExplorePlanet();
                }
                GameObject step = MonoBehaviour.Instantiate(tutorials[0]);
                step.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickLevel1Btn);
                lastTutorialPanel = step;
                QuanLyScene.Instance.addInfoAction(step, "OnClickMaskBtn");
                QuanLyScene.Instance.isTutActive = true;
            }
        }
    }

    public void OnClickLevel1Btn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        LevelView levelView = MonoBehaviour.FindObjectOfType<LevelView>();
        levelView.OnClickLevel(levelView.levels[0].GetComponent<LevelElement>());

        GameObject step = MonoBehaviour.Instantiate(tutorials[1]);
        step.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickRecieveBtn);

        MonoBehaviour.Destroy(lastTutorialPanel);
        lastTutorialPanel = step;
        QuanLyScene.Instance.addInfoAction(step, "OnClickMaskBtn");
        QuanLyScene.Instance.isTutActive = true;
    } 

    public void OnClickRecieveBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        LevelView levelView = MonoBehaviour.FindObjectOfType<LevelView>();
        levelView.rewardViews[0].GetComponent<LevelRewardsView>().OnClickCollect();
        MonoBehaviour.Destroy(lastTutorialPanel);
        this.isCompleted = true;
        Deactive();
    }
}
