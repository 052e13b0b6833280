/*
 * Opens a tutorial panel after a delay and forwards its mask-button click to e_OnClickMaskBtn. An
 * item tutorial first grants one item, rebuilds the item buttons and freezes time; otherwise, when
 * on the level view, it first goes back to the galaxy.
 */
using System.Collections;
using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;
using UnityEngine.Events;

public class TutorialPanel : MonoBehaviour
{
	[HideInInspector] public UnityEvent e_OnClickMaskBtn;

	[SerializeField] private GameObject          tutorialPanel;
	[SerializeField] private ItemType                  itemType;

	public void OnClickMaskBtn()
	{
		e_OnClickMaskBtn.Invoke();
	}

	public void DelayOpen(int delay, bool itemTut = true)
	{
		StartCoroutine(Delay(delay, itemTut));
	}

	private IEnumerator Delay(int delay, bool itemTut)
	{
		// delay - 1 real seconds plus the 1-second wait below make up the full delay in the item
		// case, e.g. 3 becomes 2 + 1.
		yield return new WaitForSecondsRealtime(delay - 1);
		if (itemTut == true)
		{
			SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.ItemInventory.AddItem(itemType, 1);
			FindObjectOfType<ItemButtonsInitializer>().InitItemButtons();
			yield return new WaitForSeconds(1f);
			Time.timeScale = 0;
		}
		else if (FindObjectOfType<LevelView>() != null)
		{
			FindObjectOfType<ChapterViewController>().OnClickBackToGalaxy();
		}
		tutorialPanel.SetActive(true);
	}
}
