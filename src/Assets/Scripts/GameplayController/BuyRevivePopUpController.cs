/*
 * Revive popup. Open shows it, hides its tweens and replays them after one real second, labels the
 * buy button as free or priced, and registers the popup with QuanLyScene. The two UnityEvents tell
 * the caller whether the player bought a revive or closed the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BuyRevivePopUpController : MonoBehaviour {

	[HideInInspector] public UnityEvent e_OnCloseRevivePopUp;
    [HideInInspector] public UnityEvent e_OnCompleteBuyReviveItem;


    public DG.Tweening.DOTweenAnimation[] tweeners;

    /// <summary>
    /// Listeners are cleared every time the popup hides, so callers must add them again for each
    /// opening.
    /// </summary>
    void OnDisable()
    {
        e_OnCloseRevivePopUp.RemoveAllListeners();
        e_OnCompleteBuyReviveItem.RemoveAllListeners();
    }
        
    public void BuyReviveItem()
    {
        e_OnCompleteBuyReviveItem.Invoke();
    }

	public void Continue ()
	{ 
		// Invoked before SetActive(false), because deactivating runs OnDisable, which would clear
		// the listeners first.
		e_OnCloseRevivePopUp.Invoke ();
		gameObject.SetActive (false);
        QuanLyScene.Instance.removeInfoAction(this.gameObject);
	}
    public void Open()
    {
        gameObject.SetActive(true);
        for (int i = 0; i < tweeners.Length; i++)
        {
            tweeners[i].gameObject.SetActive(false);
        }
        StartCoroutine(OpenPopUp());

        QuanLyScene.Instance.addInfoAction(this.gameObject, "Continue");

        // The free label is used only while death_count is below 2 and an ad is available;
        // otherwise the button shows the store price for "buy_revive_ingame".
        if (GameController.death_count < 2 && AdsCtr.isAdAvai())
        {
            // These lookups depend on the exact scene hierarchy path; if an object on the path is
            // renamed, Find returns null.
            GameObject.Find("UIGroup/Tk2dBundle/RevivePopUp/BuyRevivePopup/bg/BuyButton/ButtonGraphic/TextMesh0").GetComponent<tk2dTextMesh>().text = "免费复活";
        }
        else
        {
            GameObject.Find("UIGroup/Tk2dBundle/RevivePopUp/BuyRevivePopup/bg/BuyButton/ButtonGraphic/TextMesh0").GetComponent<tk2dTextMesh>().text = InAppPurchaseMain.Instance.GetPriceStr("buy_revive_ingame");
        }
        GameObject.Find("UIGroup/Tk2dBundle/RevivePopUp/BuyRevivePopup/bg/ContinueButton/ButtonGraphic/TextMesh1").GetComponent<tk2dTextMesh>().text = "继续";
    }
    IEnumerator OpenPopUp()
    {
        // A real-time wait, so it completes even while the game is paused.
        yield return new WaitForSecondsRealtime(1f);
        ItemCollectedData itemData = ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.ItemInventory.GetItemByType(ItemType.Revive);
        for (int i = 0; i < tweeners.Length; i++)
        {
            tweeners[i].gameObject.SetActive(true);
            // Restarting and then playing forward replays each tween from its start on every
            // opening.
            tweeners[i].DORestart();
            tweeners[i].DOPlayForward();
         }
    }
}
