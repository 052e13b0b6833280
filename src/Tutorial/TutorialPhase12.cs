/*
 * Introduces the lucky draw button on the menu. While subscribed, Handler acts only in the
 * MenuScreen scene. The message with level id 108 and Play shows the button and a panel opened
 * through DelayOpen, and any other message there hides the button again. Clicking the panel opens
 * the lucky draw, completes the tutorial and unsubscribes it, after which Handler no longer hides
 * the button.
 */
using ApplicationCore.Singletons;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
[CreateAssetMenu(menuName = "Tutorial/TutorialPhase12")]
public class TutorialPhase12 : Tutorial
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
        TutorialPhase12 loadData = ScriptableObject.CreateInstance<TutorialPhase12>();
        JsonUtility.FromJsonOverwrite(data, loadData);
        this.isCompleted = loadData.isCompleted;
    }
    public override void Handler(DuumMessage message)
    {
        // Messages received in any other scene are ignored and leave the button as it was.
        if(SceneManager.GetActiveScene().name == "MenuScreen")
        {
            if (message.data[0] == 108 && message.data[1] == (int)MenuTutorial.Play)
            {
                MenuController menu = Object.FindObjectOfType<MenuController>();
                menu.btnLuckyDraw.SetActive(true);

                GameObject tut = Object.Instantiate(tutorials[0]);
                tut.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickLuckyDrawBtn);
                tut.GetComponent<TutorialPanel>().DelayOpen(2, false);
                lastTutorialPanel = tut;
                QuanLyScene.Instance.addInfoAction(tut, "OnClickMaskBtn");
                QuanLyScene.Instance.isTutActive = true;
            }else
            {
                MenuController menu = Object.FindObjectOfType<MenuController>();
                // Hides the button for every non-matching message, so it stays hidden until the
                // matching one arrives.
                menu.btnLuckyDraw.SetActive(false);
            }
        }
    }
    public void OnClickLuckyDrawBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        MenuController menu = Object.FindObjectOfType<MenuController>();
        // Performs the click the panel pointed at before the panel is destroyed and the
        // subscription removed.
        menu.OnClickLuckyDrawButton();
        Object.Destroy(lastTutorialPanel);
        isCompleted = true;
        Deactive();
    }
}
