/*
 * Drives one segment of a segmented bar. Each unit compares the bar's percent with its own
 * threshold using the chosen condition, then shows or hides either its first child's Image or its
 * whole GameObject. The Activate trigger fires only when a unit changes from hidden to shown.
 */
using UnityEngine;
using UnityEngine.UI;


public class HealthUnit : MonoBehaviour {
	[SerializeField, Range(0, 100)] int amount;
	[SerializeField] ShowCondition showCondition = ShowCondition.GreaterThan;
	[SerializeField] bool hideOnlyFillUnit = true;

	Animator anim;
	Image fillUnit;

	//-----------------------------------------------------------------------------


	void Awake () {
		// The fill image is assumed to be the first child; with no children and hideOnlyFillUnit
		// set, the unit never changes.
		if( transform.childCount > 0 )
			fillUnit = transform.GetChild(0).gameObject.GetComponent<Image>();

		anim = GetComponent<Animator>();
	}
	

	public void UpdateAppearance (int percent) {
		Show( CanShow(percent) );
	}


	/// <summary>
	/// Example: amount 20 with GreaterThan shows the unit at 35 and hides it at 20; any condition
	/// other than the four listed tests for exact equality.
	/// </summary>
	bool CanShow (int percent) {
		switch (showCondition) {
			case ShowCondition.LessThan: return percent < amount;
			case ShowCondition.LessThanOrEquals: return percent <= amount;

			case ShowCondition.GreaterThan: return percent > amount;
			case ShowCondition.GreaterThanOrEquals: return percent >= amount;

			default: return percent == amount;
		}
	}


	void Show (bool show) {
		if( hideOnlyFillUnit ) {
			// Compares with activeInHierarchy, so a unit under an inactive parent counts as
			// hidden.
			if( fillUnit == null || fillUnit.gameObject.activeInHierarchy == show)
				return;
			
			fillUnit.gameObject.SetActive(show);
		}
		else {
			if( gameObject.activeInHierarchy == show)
				return;
			
			gameObject.SetActive(show);
		}

		if( show )
			PlayActivateAnimation();
	}


	void PlayActivateAnimation () {
		if( anim )
			anim.SetTrigger("Activate");
	}
}
