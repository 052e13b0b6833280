/*
 * Opens the pause popup, replaying each listed tween from its start. The menu button is hidden
 * while the PlayerPrefs key "firstTangGold" is 0, which includes the case where the key was never
 * set.
 */
using DG.Tweening;
using UnityEngine;


public class PausePopupController : MonoBehaviour {
	public DOTweenAnimation[] tweeners;
	public GameObject btnMenu;
	//--------------------------------------------------------


	public void Open () {
		gameObject.SetActive(true);
		
		for (int i = 0; i < tweeners.Length; i++) {
			// Restarts each tween first, so every opening plays from the beginning.
			tweeners[i].DORestart(false);
			tweeners[i].DOPlayForward();
		}
		if (PlayerPrefs.GetInt("firstTangGold") == 0) {
			btnMenu.SetActive(false);
		}
	}


	public void Close () {
		gameObject.SetActive(false);
	}
}
