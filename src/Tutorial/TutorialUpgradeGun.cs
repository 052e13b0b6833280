/*
 * Guides the first gun upgrade in the shop. When a tutorial event's first value equals
 * TutEvent.ShopPanel cast to int, a panel is shown. Its mask click completes the tutorial, sets
 * phaseTut5 to 2, unsubscribes, destroys the panel and buys product 201 with gold.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "Tutorial/TutorialUpgradeGun")]
public class TutorialUpgradeGun : Tutorial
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
        TutorialUpgradeGun tut = ScriptableObject.CreateInstance<TutorialUpgradeGun>();
        JsonUtility.FromJsonOverwrite(saveString, tut);

        this.isCompleted = tut.isCompleted;
    }

    public override void Handler(DuumMessage message)
    {
        if (message.data[0] == (int)TutEvent.ShopPanel)
        {
            GameObject step = MonoBehaviour.Instantiate(tutorials[0]);
            step.GetComponent<TutorialPanel>().e_OnClickMaskBtn.AddListener(OnClickUpgradeBtn);
            lastTutorialPanel = step;
            QuanLyScene.Instance.addInfoAction(step, "OnClickMaskBtn");
            QuanLyScene.Instance.isTutActive = true;
        }
    }

    public void OnClickUpgradeBtn()
    {
        QuanLyScene.Instance.removeInfoAction(lastTutorialPanel);
        QuanLyScene.Instance.isTutActive = false;
        this.isCompleted = true;
        // The value 2 follows the 1 that TutorialPhase5 writes under the same key, moving the shop
        // tutorial on to its next stage.
        PlayerPrefs.SetInt("phaseTut5", 2);
        Deactive();
        MonoBehaviour.Destroy(lastTutorialPanel);
        // The purchase runs last, after the tutorial has unsubscribed and removed its panel, with
        // product 201 and a second argument of 1.
        ShopHelper.BuyProductByGold(201, 1);
    }
}
