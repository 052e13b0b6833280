/*
 * Shows a hit-feedback image over the gameplay UI and fades it out. Appear looks up the configured
 * entry for a harm type, swaps in its sprite at native size and starts a coroutine that drops the
 * image's alpha linearly from the entry's maxAlpha to zero over maxActiveTime, then hides the
 * image. A new Appear stops any running fade, so the latest hit always restarts the effect from
 * full strength.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class HarmEffectController : MonoBehaviour {

	/// <summary>
	/// Looked up by type with a linear scan; if two entries share a type, the first one wins.
	/// </summary>
	[SerializeField] HarmInformation[] harmEffects;
	[SerializeField] Image effectImage;

	//---------------------------------------------------------------


	public void Appear (HarmEffects effect) {
		HarmInformation harmInfo = GetHarmInformation(effect);
		if( harmInfo == null)
			return;

		effectImage.enabled = true;
		effectImage.sprite = harmInfo.sprite;
		effectImage.SetNativeSize();
		
		// Stops the previous fade so two coroutines never write the alpha at once.
		StopAllCoroutines();
		StartCoroutine( DisappearAfter(harmInfo.maxAlpha, harmInfo.maxActiveTime));
	}

	//---------------------------------------------------------------


	IEnumerator DisappearAfter (float maxAlpha, float duration) {
		SetOpacity(maxAlpha);

		// Alpha lost per second, e.g. maxAlpha 0.8 over 2 s fades at 0.4 per second; a maxAlpha of
		// 0 skips the loop and hides the image at once.
		float decreaseSpeed = maxAlpha/duration;
		float currentAlpha = maxAlpha;
		
		while (currentAlpha > 0f) {
			// Waits a frame before the first decrease, so the full alpha is visible for at least
			// one frame.
			yield return null;

			currentAlpha -= decreaseSpeed * Time.deltaTime;
			SetOpacity(currentAlpha);
		}

		Disappear();
	}


	void SetOpacity (float opacityPercentage) {		
		Color lightColor = effectImage.color;
		lightColor.a = opacityPercentage;
		effectImage.color = lightColor;
	}


	public void Disappear () {
		effectImage.enabled = false;
	}

	//---------------------------------------------------------------


	HarmInformation GetHarmInformation (HarmEffects type) {
		for (int i = 0; i < harmEffects.Length; i++) {
			if( harmEffects[i].type == type )
				return harmEffects[i];
		}

		// Unknown types yield null, which makes Appear do nothing.
		return null;
	}
}


[System.Serializable]
internal class HarmInformation {
	public HarmEffects type;
	public Sprite sprite;
	public float maxActiveTime = 1f;
	/// <summary>
	/// Written straight into the image color's alpha channel.
	/// </summary>
	[Range(0f, 1f)] public float maxAlpha = 1f;
}
