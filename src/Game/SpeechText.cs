using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SpeechText : MonoBehaviour
{
	[SerializeField] private Text    textComponent;
	[SerializeField] private float            speechAnimTime;

	public void ShowSpeech(string speech)
	{
		StartCoroutine(ShowSpeechLetterByLetter(speech));
	}

	public void ShowFullSpeechAtOnce(string speech)
	{
		textComponent.text = speech;
	}

	private IEnumerator ShowSpeechLetterByLetter(string speech)
	{
		// clear previous speech
		textComponent.text = string.Empty;

		// calc delay time per each letter
		var delayForEachLetter = speechAnimTime / speech.Length;

		// display speech by increase string one character each time
		for (var i = 0; i < speech.Length; ++i)
		{
			if (speech[i] == '\\' && speech[i + 1] == 'n')
			{
				textComponent.text += '\n';
				i++;
			}
			else
			{
				textComponent.text += speech[i];
			}

			yield return new WaitForSecondsRealtime(delayForEachLetter);
		}
	}
}
