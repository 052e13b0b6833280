/*
 * Counts a label up from zero to the gold earned since Init, by comparing GoldHelper's current
 * total with the total captured in Init.
 */
using System.Collections;
using UnityEngine;

public class EndGameGoldView : MonoBehaviour
{
	[SerializeField]
	tk2dTextMesh	labelGold;

	int	receivedGold;
	int	startGold;

	const float		TOTAL_DURATION	= 1f;
	const int		TOTAL_STEPS		= 40;

	public void	Init(int startGold)
	{
		this.startGold = startGold;
		receivedGold = 0;
		UpdateDisplay();
	}

	public void	DisplayGoldProgress()
	{
		int currentGold = GoldHelper.GetCurrentGold();
		// The step is at least 1. Earning 1000 gives 25 per step over 40 ticks; earning 10 gives 1
		// per step over 10 ticks.
		int goldPerStep = Mathf.Max(1, (currentGold - startGold) / TOTAL_STEPS);

		StartCoroutine(PlayProgress(currentGold - startGold, goldPerStep));
	}

	void	UpdateDisplay()
	{
		labelGold.text = receivedGold.ToString();
	}

	IEnumerator	PlayProgress(int targetGold, int step)
	{
		// If nothing or a negative amount was earned, the loop never runs and the label stays at
		// 0.
		while (receivedGold <  targetGold)
		{
			receivedGold += step;

			// Clamps the last step so the label never goes past the earned amount.
			if (receivedGold > targetGold)
			{
				receivedGold = targetGold;
				UpdateDisplay();
				break;
			}

			UpdateDisplay();
			yield return StartCoroutine(TimeUtilites.WaitForRealTime(0.025f));
		}
	}
}
