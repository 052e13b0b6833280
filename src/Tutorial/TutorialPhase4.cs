/*
 * Shows one in-level tutorial panel when a tutorial event carrying 102 and 1 arrives outside the
 * MenuScreen scene, opening it through DelayOpen with 8 and true. Clicking the panel's mask resets
 * the time scale, fires the heal item's effect, completes the tutorial, unsubscribes and destroys
 * the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Guns;
using Interactible;

[CreateAssetMenuAttribute(menuName = "Tutorial/TutorialPhase4")]
public class TutorialPhase4 : Tutorial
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
        string saveFile = Application.persistentDataPath + SAVE_FOLDER + this.name.Replace(' ', '_') + ".tut";
        string saveString = System.IO.File.ReadAllText(saveFile);
        TutorialPhase4 tut = ScriptableObject.CreateInstance<TutorialPhase4>();
        JsonUtility.FromJsonOverwrite(saveString, tut);

        this.isCompleted = tut.isCompleted;
    }

    public override void Handler(DuumMessage message)
    {
        if (message.data[0] == 102 && message.data[1] == 1)
        {
            // This scene test is the reverse of the one in TutorialPhase3, which reacts to the
            // same 102/1 payload. The two phases split that single event between menu and gameplay
            // scenes.
            if (SceneManager.GetActiveScene().name != "MenuScreen")
            {
                GameObject step = MonoBehaviour.Instantiate(tutorials[0]);
                step.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickHealItemBtn);
                step.GetComponent<TutorialPanel>().DelayOpen(8, true);
                lastTutorialPanel = step;
                QuanLyScene.Instance.addInfoAction(step, "OnClickMaskBtn");
                QuanLyScene.Instance.isTutActive = true;
            }
        }
    }

    public void OnClickHealItemBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        // Time scale is forced back to 1 before the item effect runs, whatever its value was while
        // the panel was showing.
        Time.timeScale = 1;
        MonoBehaviour.FindObjectOfType<ItemButtonsInitializer>().GetComponentInChildren<HealItem>().ActivateItemEffect();
        this.isCompleted = true;
        Deactive();
        MonoBehaviour.Destroy(lastTutorialPanel);
    }
}
