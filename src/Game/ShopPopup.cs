/*
 * The shop screen opens on the tab that ShopHelper.ProductType names: it selects that toggle (enum
 * value less one), fires the ShopPanel tutorial event, then shows the matching tab view and hides
 * the others. Back returns to the scene left, through SceneTools.
 */
using UnityEngine;

public class ShopPopup : MonoBehaviour
{
	[SerializeField] private tk2dUIToggleButtonGroup     toggleGroup;
	[SerializeField] private ShopTabView[]             shopTabViews;


	private void Start()
	{
		var shopType = ShopHelper.ProductType;
		toggleGroup.SelectedIndex = (int)shopType - 1;
		toggleGroup.gameObject.SetActive(true);
        try
        {
            // Any exception from sending the tutorial event is caught and ignored, so the tab
            // still opens.
            DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.OnTutorialEventFire, new int[] { (int)TutEvent.ShopPanel }));
        }
        catch (System.Exception)
        {}
        switch (shopType)
		{
			case ShopProductType.Pack:
				OpenPackTab();
				break;
			case ShopProductType.Gun:
				OpenGunTab();
				break;
			case ShopProductType.Item:
				OpenItemTab();
				break;
			case ShopProductType.Gold:
				OpenGoldTab();
				break;
		}
	}

	public void OpenPackTab()
	{
		DisplayTab(ShopProductType.Pack);
	}

	public void OpenGunTab()
	{
		DisplayTab(ShopProductType.Gun);
	}

	public void OpenItemTab()
	{
		DisplayTab(ShopProductType.Item);
	}

	public void OpenGoldTab()
	{
		DisplayTab(ShopProductType.Gold);
	}

	public void Back()
	{
		SceneTools.LoadPreviouScene();
	}

	private void DisplayTab(ShopProductType type)
	{
		for (var i = 0; i < shopTabViews.Length; ++i)
		{
			// Tab views are indexed by enum value less one, e.g. Item (3) shows view 2 and hides
			// the rest.
			if (i == (int)type - 1)
			{
				shopTabViews[i].Show();
			}
			else
			{
				shopTabViews[i].Hide();
			}
		}
	}
}
