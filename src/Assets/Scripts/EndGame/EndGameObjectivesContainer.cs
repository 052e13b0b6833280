/*
 * Shows the three end-game objective stars. Init fills their descriptions with the current level's
 * thresholds, and DisplayProgress collects each met star in order, with a short real-time pause
 * between them.
 */
using ApplicationCore.Singletons;
using GlobalData;
using UnityEngine;

public class EndGameObjectivesContainer : MonoBehaviour
{
	[SerializeField]
	ObjectiveStarView	killStar;
	[SerializeField]
	ObjectiveStarView	timeStar;
	[SerializeField]
	ObjectiveStarView	hpRemainStar;	

	private float		delay = 0.25f;

	public void	Init()
	{
		LevelData levelData = LevelDataHandler.Instance.CurrentLevel;

		killStar.Init(100);
		// currentHardness is 1-based, so hardness 1 reads element 0 of each per-difficulty array.
		timeStar.Init(levelData.TimeClearMapCons[levelData.currentHardness - 1]);
		hpRemainStar.Init(levelData.HpRemainCons[levelData.currentHardness - 1]);
	}

	public void	DisplayProgress(bool[] conditions)
	{
		StartCoroutine(Play(conditions));
	}

	/// <summary>
	/// conditions needs at least three entries, in kill, time, HP order. A 0.25 s wait separates
	/// the stars even when a star is not collected.
	/// </summary>
	System.Collections.IEnumerator	Play(bool[] conditions)
	{
		if (conditions[0])
		{
			killStar.CollectStar();
		}

		yield return StartCoroutine(TimeUtilites.WaitForRealTime(delay));

		if (conditions[1])
		{
			timeStar.CollectStar();
		}

		yield return StartCoroutine(TimeUtilites.WaitForRealTime(delay));

		if (conditions[2])
		{
			hpRemainStar.CollectStar();
		}
	}
}
