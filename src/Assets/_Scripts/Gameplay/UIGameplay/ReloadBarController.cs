/*
 * Animates a radial reload indicator for a given reload time. The fill shrinks from half to empty
 * over the reload while the label's alpha repeats a fade-in each second; at the end the bar is
 * cleared and the label hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReloadBarController : MonoBehaviour {

	Image reloadBar;
	[SerializeField] Text reloadText;

	// Use this for initialization
	void Awake () {
		reloadBar = GetComponent<Image>();
		reloadBar.fillAmount = 0;
	}
	
	public void DisplayReloadBar (float reloadTime) {
		StartCoroutine( DisplayReload(reloadTime) );
	}


	IEnumerator DisplayReload (float reloadTime) {
		float elapsedTime = 0f;

		reloadText.gameObject.SetActive(true);
		// A do-while runs at least once, so even a zero reload time draws one frame before
		// clearing.
		do {
			yield return null;
			elapsedTime += Time.deltaTime;
			// Fill drops from 0.5 to 0, e.g. reloadTime 2 and 1 s elapsed gives (1 - 0.5) / 2 =
			// 0.25.
			reloadBar.fillAmount = (1f - elapsedTime / reloadTime)/2;
			// Alpha is the fractional part of the elapsed time, e.g. 1.3 s gives 0.3.
			reloadText.color = new Color(1f, 1f, 1f, elapsedTime - (int)elapsedTime);
		}while (elapsedTime < reloadTime);
		
		reloadBar.fillAmount = 0;
		reloadText.gameObject.SetActive(false);

	}
}
