/*
 * Runs a three-panel menu tutorial that ends in the inventory scene. In MenuScreen, a tutorial
 * event carrying 105 and 1 opens the level list if needed, shows the armony button and shows the
 * first panel, while any other event hides that button. The panels chain through
 * lastTutorialPanel: the first click opens the fourth level, the second collects from the first
 * reward view, and the third completes the tutorial, stores phaseTut8 as 1 and loads
 * InventoryScreen.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Tutorial/TutorialPhase8")]
public class TutorialPhase8 : Tutorial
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
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MenuScreen")
        {
            if (message.data[0] == 105 && message.data[1] == 1)
            {
                // The chapter's level list is opened first so that OnClickLevel4Btn and
                // OnClickRecieveBtn can find a LevelView.
                if (MonoBehaviour.FindObjectOfType<LevelView>() == null)
                {
                    MonoBehaviour.FindObjectOfType<ChapterViewController>().OnClickExplorePlanet();
                }
                GameObject step = MonoBehaviour.Instantiate(tutorials[0]);
                step.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickLevel4Btn);
                lastTutorialPanel = step;
                // The armony button is revealed together with the first panel, ahead of the final
                // step that points at it.
                MonoBehaviour.FindObjectOfType<MenuController>().btnArmony.SetActive(true);
                QuanLyScene.Instance.addInfoAction(step, "OnClickMaskBtn");
                QuanLyScene.Instance.isTutActive = true;
            } 
            else
            {
                MonoBehaviour.FindObjectOfType<MenuController>().btnArmony.SetActive(false);
            }
        }
    }

    public override void LoadFromJson()
    {
        string saveFile = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        string saveString = System.IO.File.ReadAllText(saveFile);
        TutorialPhase8 tut = ScriptableObject.CreateInstance<TutorialPhase8>();
        JsonUtility.FromJsonOverwrite(saveString, tut);

        this.isCompleted = tut.isCompleted;
    }

    public void OnClickLevel4Btn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        LevelView levelView = MonoBehaviour.FindObjectOfType<LevelView>();
        // Index 3 of levels is the fourth level element, so the list must hold at least four
        // entries.
        levelView.OnClickLevel(levelView.levels[3].GetComponent<LevelElement>());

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
        LevelView levelView = MonoBehaviour.FindObjectOfType<LevelView>();
        levelView.rewardViews[0].GetComponent<LevelRewardsView>().OnClickCollect();
        // tutorials must hold at least three prefabs, and index 2 is the final armony-button step.
        GameObject step = MonoBehaviour.Instantiate(tutorials[2]);
        step.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickArmonyBtn);

        MonoBehaviour.Destroy(lastTutorialPanel);
        lastTutorialPanel = step;
        QuanLyScene.Instance.addInfoAction(step, "OnClickMaskBtn");
        QuanLyScene.Instance.isTutActive = true;
    }

    public void OnClickArmonyBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        this.isCompleted = true;
        Deactive();
        // phaseTut8 is written to PlayerPrefs as 1 before the scene change, alongside the
        // isCompleted flag set above.
        PlayerPrefs.SetInt("phaseTut8", 1);
        SceneTools.LoadScene("InventoryScreen");
    }
}
