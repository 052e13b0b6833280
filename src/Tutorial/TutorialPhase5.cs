/*
 * Introduces the shop from the menu. In MenuScreen, every tutorial event hides the shop button
 * unless it carries 103 and 1. For 103 and 1, the button is shown along with a panel whose mask
 * click opens the gun shop, completes the tutorial, stores 1 under phaseTut5, unsubscribes and
 * destroys the panel.
 */
using UnityEngine;
using Item;

[CreateAssetMenuAttribute(menuName = "Tutorial/TutorialPhase5")]
public class TutorialPhase5 : Tutorial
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
        TutorialPhase5 tut = ScriptableObject.CreateInstance<TutorialPhase5>();
        JsonUtility.FromJsonOverwrite(saveString, tut);

        this.isCompleted = tut.isCompleted;
    }

    public override void Handler(DuumMessage message)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MenuScreen")
        {
            if (message.data[0] == 103 && message.data[1] == 1)
            {
                GameObject step = MonoBehaviour.Instantiate(tutorials[0]);
                MonoBehaviour.FindObjectOfType<MenuController>().btnShop.SetActive(true);
                step.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickShopBtn);
                lastTutorialPanel = step;
                QuanLyScene.Instance.addInfoAction(step, "OnClickMaskBtn");
                QuanLyScene.Instance.isTutActive = true;
            }
            else
            {
                // Any other tutorial event received in the menu hides the shop button, for as long
                // as this phase is still subscribed.
                MonoBehaviour.FindObjectOfType<MenuController>().btnShop.SetActive(false);
            }
        }
    }

    public void OnClickShopBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        ShopHelper.OpenShop(ShopProductType.Gun);
        this.isCompleted = true;
        // TutorialUpgradeGun writes 2 under the same phaseTut5 key, so 1 marks this step and 2
        // marks the later one.
        PlayerPrefs.SetInt("phaseTut5", 1);
        Deactive();
        MonoBehaviour.Destroy(lastTutorialPanel);
    }
}
