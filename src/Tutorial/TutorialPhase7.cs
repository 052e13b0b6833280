/*
 * Teaches weapon switching during gameplay. Outside MenuScreen, a tutorial event whose first value
 * is 101 reveals the switch-gun button, pauses time, hides the crosshair and shows a panel, and
 * any other event hides the button. Clicking the panel's mask resumes time, switches the weapon,
 * restores the crosshair, completes the tutorial and unsubscribes.
 */
using UnityEngine;
using Guns;
using UnityEngine.SceneManagement;

[CreateAssetMenuAttribute(menuName = "Tutorial/TutorialPhase7")]
public class TutorialPhase7 : Tutorial
{
    /// <summary>
    /// This is set only in Handler's 101 branch, and OnClickSwitchGunBtn relies on it having been
    /// assigned there first.
    /// </summary>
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
        TutorialPhase7 tut = ScriptableObject.CreateInstance<TutorialPhase7>();
        JsonUtility.FromJsonOverwrite(saveString, tut);

        this.isCompleted = tut.isCompleted;
    }

    public override void Handler(DuumMessage message)
    {
        if (SceneManager.GetActiveScene().name != "MenuScreen")
        {
            // Only the first value is checked here, unlike the phases that also require a second
            // value of 1.
            if (message.data[0] == 101 )
            {
                GameObject step = MonoBehaviour.Instantiate(tutorials[0]);
                MonoBehaviour.FindObjectOfType<UiGameplayController>().switchGunButton.SetActive(true);
                step.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickSwitchGunBtn);
                lastTutorialPanel = step;
                // A time scale of 0 freezes time-scaled gameplay while the panel waits for input.
                // OnClickSwitchGunBtn sets it back to 1.
                Time.timeScale = 0f;
                uiGameplay = MonoBehaviour.FindObjectOfType<UiGameplayController>();
                uiGameplay.crosshair.gameObject.SetActive(false);
                QuanLyScene.Instance.addInfoAction(step, "OnClickMaskBtn");
                QuanLyScene.Instance.isTutActive = true;
            } 
            else
            {
                MonoBehaviour.FindObjectOfType<UiGameplayController>().switchGunButton.SetActive(false);
            }
        }
    }

    public void OnClickSwitchGunBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        Time.timeScale = 1;
         MonoBehaviour.FindObjectOfType<GunList>().SwitchWeapon();
        uiGameplay.crosshair.gameObject.SetActive(true);

        this.isCompleted = true;
        Deactive();
        MonoBehaviour.Destroy(lastTutorialPanel);
    }
}
