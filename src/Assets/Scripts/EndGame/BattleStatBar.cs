/*
 * Animates one end-game stat as a count-up label plus a horizontally clipped fill bar. Init sets
 * the unit suffix and the value that means a full bar, and Display runs a 40-step coroutine toward
 * the given value.
 */
using System.Collections;
using UnityEngine;

public class BattleStatBar : MonoBehaviour
{
	[SerializeField]
	tk2dSprite				icon;
	[SerializeField]
	tk2dTextMesh			labelValue;
	[SerializeField]
	tk2dClippedSprite		foreGround;

	[SerializeField]
	Color	winColor;
	[SerializeField]
	Color	loseColor;

	private	string	unit;
	private int		maxValue;

	const float		TOTAL_DURATION	= 1f;
	const int		TOTAL_STEPS		= 40;

	public void	Init(string unit, int maxValue)
	{
		this.unit = unit;
		this.maxValue = maxValue;
		UpdateDisplay(0);
	}

	public void	Display(int value)
	{
		// Example: a value of 30 over 40 steps gives 0.75 per step, so the label reads 0, 1, 1, 2
		// and so on, because the float is truncated.
		float valuePerStep = value / (float) TOTAL_STEPS;
		StartCoroutine(Play(value, valuePerStep));				
	}

	void	UpdateDisplay(int value)
	{
		labelValue.text = value + unit;
		// The clip width is the fraction of maxValue, so 60 of 120 shows half the bar.
		foreGround.ClipRect = new Rect(0, 0, value / (float) maxValue, 1);
	}

	IEnumerator	Play(int targetValue, float valuePerStep)
	{
		int step = 0;
		float currentValue = 0;

		while (step < TOTAL_STEPS)
		{
			step ++;	
			currentValue += valuePerStep;
			UpdateDisplay((int) currentValue);

			// Float accumulation can overshoot the target, so it is clamped to the target and the
			// loop stops.
			if (currentValue > targetValue)
			{
				UpdateDisplay(targetValue);
				break;
			}

			// 40 waits of 0.025 s add up to the one-second run that TOTAL_DURATION names.
			yield return StartCoroutine(TimeUtilites.WaitForRealTime(0.025f));
		}
		// Makes the last frame show the exact target after the loop ends.
		UpdateDisplay(targetValue);
	}
}
