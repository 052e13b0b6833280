/*
 * Formats a time in seconds as minutes and two-digit seconds.
 */
using UnityEngine;
using UnityEngine.UI;


public class TimePanelController : MonoBehaviour {
	[SerializeField] Text timeText;

	static readonly Color[] timeColors = {Color.white, Color.red};

	//---------------------------------------------------------------


	public void DisplayTime (float gameTime) {
		// Example: 125.7 truncates to 125, giving 2 minutes and 5 seconds, shown as "2:05"; D1
		// sets no upper width, so 600 s shows "10:00".
		int secs = (int)gameTime % 60;
		int mins = (int)gameTime / 60;
		timeText.text = string.Format("{0:D1}:{1:D2}", mins, secs);
	}
}
