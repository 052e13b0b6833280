/*
 * Whenever a tutorial event's first value is 1000, shows an in-game panel through DelayOpen with 1
 * and true, hiding the crosshair while it is up. Clicking the panel's mask restores the crosshair,
 * fires the attack booster's effect, destroys the panel, completes the tutorial, resets the time
 * scale to 1 and unsubscribes.
 */
using UnityEngine;
using Item;
using DUUMEVENT;

[CreateAssetMenuAttribute(menuName = "Tutorial/TutorialPhase9")]
public class TutorialPhase9 : Tutorial
{
    private UiGameplayController uiGameplay;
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
        TutorialPhase9 tut = ScriptableObject.CreateInstance<TutorialPhase9>();
        JsonUtility.FromJsonOverwrite(saveString, tut);

        this.isCompleted = tut.isCompleted;
    }

    public override void Handler(DuumMessage message)
    {
        // No scene and no second value are tested here, so the panel appears in whatever scene a
        // 1000 event arrives in while this phase is subscribed. That scene must contain a
        // UiGameplayController.
        if (message.data[0] == 1000)
        {
            GameObject step = MonoBehaviour.Instantiate(tutorials[0]);
            step.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickLevelOkBtn);
            step.GetComponent<TutorialPanel>().DelayOpen(1, true);
            lastTutorialPanel = step;
            uiGameplay = MonoBehaviour.FindObjectOfType<UiGameplayController>();
            uiGameplay.crosshair.gameObject.SetActive(false);
            QuanLyScene.Instance.addInfoAction(step, "OnClickMaskBtn");
            QuanLyScene.Instance.isTutActive = true;
        }
    }

    public void OnClickLevelOkBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        uiGameplay.crosshair.gameObject.SetActive(true);
        // The booster used is the first AttackBoosterItem found under the ItemButtonsInitializer.
        MonoBehaviour.FindObjectOfType<ItemButtonsInitializer>().GetComponentInChildren<AttackBoosterItem>().ActivateItemEffect();
        MonoBehaviour.Destroy(lastTutorialPanel);
        this.isCompleted = true;
        Time.timeScale = 1f;
        Deactive();
    }
}
