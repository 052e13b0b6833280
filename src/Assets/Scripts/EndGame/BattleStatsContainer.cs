/*
 * Groups the kill, time and HP-remaining bars, sets their units and full-scale values, and starts
 * all three count-ups together.
 */
using UnityEngine;

public class BattleStatsContainer : MonoBehaviour
{
	[SerializeField]
	BattleStatBar	killBar;	
	[SerializeField]
	BattleStatBar	timeBar;
	[SerializeField]
	BattleStatBar	hpRemainBar;

	public void	Init()
	{
		killBar.Init(string.Empty, 100);
		timeBar.Init("s", 120);
		hpRemainBar.Init("%", 100);
	}

	public void	DisplayProgress(int killedEnemies, int gameTime, int hpPercentRemain)
	{
		// Rescales the kill bar so the kill count always fills it. Max(1, …) keeps the divisor
		// nonzero when no enemy was killed.
		killBar.Init(string.Empty, Mathf.Max(1, killedEnemies));

		killBar.Display(killedEnemies);
		timeBar.Display(gameTime);
		hpRemainBar.Display(hpPercentRemain);
	}
}
