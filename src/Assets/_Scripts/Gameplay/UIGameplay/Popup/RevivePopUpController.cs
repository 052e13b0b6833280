/*
 * Revive prompt shown when the player dies. Listeners for "use revive" and "continue" are raised
 * by the two buttons, after which the popup deactivates; OnDisable then removes every listener, so
 * callers must subscribe again each time the popup opens. Opening hides the tweened parts, waits
 * one real-time second, writes the revive item count into the message and plays the tweens.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.Events;
using ApplicationCore.Singletons;
using PlayerData;

public class RevivePopUpController : MonoBehaviour {
    [HideInInspector] public UnityEvent e_OnCloseRevivePopUp;
    [HideInInspector] public UnityEvent e_OnUseReviveItem;

    [SerializeField] private tk2dTextMesh message;
    public DOTweenAnimation[] tweeners;

    void OnDisable() {
        e_OnCloseRevivePopUp.RemoveAllListeners();
        e_OnUseReviveItem.RemoveAllListeners();
    }

    public void UseReviveItem() {
        e_OnUseReviveItem.Invoke();
        // Deactivating triggers OnDisable, which clears both events once they have been invoked.
        gameObject.SetActive(false);
    }

    public void Continue() {
        e_OnCloseRevivePopUp.Invoke();
        gameObject.SetActive(false);
    }

    public void Open() {
        gameObject.SetActive(true);
        for (int i = 0; i < tweeners.Length; i++) {
            tweeners[i].gameObject.SetActive(false);
        }
        
        StartCoroutine(OpenPopUp());
    }

    private IEnumerator OpenPopUp () {
        // Uses real time, so the wait still ends while timeScale is 0; deactivating the popup
        // before then stops the coroutine.
        yield return new WaitForSecondsRealtime(1f);
        
        ItemCollectedData itemData = SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.ItemInventory.GetItemByType(ItemType.Revive);
        // Reads the stored quantity at the moment the prompt appears, after the one-second wait.
        message.text = "You have [" + itemData.Quantity + "] revive item";	
        for (int i = 0; i < tweeners.Length; i++) {
            tweeners[i].gameObject.SetActive(true);
            tweeners[i].DORestart(false);
            tweeners[i].DOPlayForward();
        }
    }
}
