using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows the player's current gold in a text label. It subscribes to OnGoldChange while enabled and
/// redraws on any such message, ignoring its content; Start draws the first value.
/// </summary>
public class GoldBarView : MonoBehaviour, IMessageHandler {
	[SerializeField] tk2dTextMesh labelAmount;

	//---------------------------------------------------------------------------


	void OnEnable () {
		DuumEventManager.Instance.AddSubcriber(DuumMessageType.OnGoldChange, this);
	}


	void OnDisable () {
		DuumEventManager.Instance.RemoveSubcriber(DuumMessageType.OnGoldChange, this);
	}


	void Start () {
		UpdateDisplayGold();
	}


	void OnClickAddGold () {
		// The shop opens only when the PlayerPrefs key "phaseTut5" is 2; otherwise the click does
		// nothing.
		if (PlayerPrefs.GetInt("phaseTut5", 0) == 2) {
			ShopHelper.OpenShop(ShopProductType.Gold);
		}
	}


	void UpdateDisplayGold () {
		labelAmount.text = TextUtilities.NumberStandardization(GoldHelper.GetCurrentGold());
	}

	//---------------------------------------------------------------------------


	public void Handler (DuumMessage message) {
		UpdateDisplayGold();
	}
}
