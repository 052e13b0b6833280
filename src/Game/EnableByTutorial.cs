/*
 * On each enable, hides the object when stateInTutorial doesn't fit the current level. Disable
 * hides it in tutorial levels, and Enable hides it in all others.
 */
using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;

public class EnableByTutorial : MonoBehaviour
{
	public StateInTutorial stateInTutorial;

	void OnEnable()
	{
		var levelID = SingletonMonoBehaviour<GlobalData.LevelDataHandler>.Instance.CurrentLevel.ID;
		var levelIDType = LevelIDTypeChecker.GetType(levelID);
		if (levelIDType == PlayerData.LevelIDType.Tutorial)
		{
			if (stateInTutorial == StateInTutorial.Disable)
				gameObject.SetActive(false);
		}
		else
		{
			if (stateInTutorial == StateInTutorial.Enable)
				gameObject.SetActive(false);
		}
	}
}
