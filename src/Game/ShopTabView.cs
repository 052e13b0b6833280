/*
 * Fills a scrollable inventory tab with the shop products of one type. Show reads them from
 * ShopDataHandler's config, keeps those that IsValidProduct accepts, and hands their ids to
 * ShowInventory as BaseCollectedData.
 */
using System.Collections.Generic;
using ApplicationCore.Singletons;
using GlobalData;

public class ShopTabView : ScrollableInventoryView
{
	public ShopProductType productType;

	protected override string GetRowPrefabPath()
	{
		return "UiGame/Shop/ShopRow";
	}

	protected override void OnSelectItem(tk2dUIItem target)
	{
	}

	public void Show()
	{
		var products = GetProducts();
		ShowInventory(products);
	}

	private BaseCollectedData[] GetProducts()
	{
		var products = SingletonMonoBehaviour<ShopDataHandler>.Instance.Config.GetProductsByType(productType);
		var baseCollectedData = new List<BaseCollectedData>();

		for (var i = 0; i < products.Length; ++i)
		{
			if (IsValidProduct(products[i]))
			{
				baseCollectedData.Add(new BaseCollectedData(products[i].id));
			}
		}

		return baseCollectedData.ToArray();
	}

	/// <summary>
	/// Hook for subclasses to filter products; the base tab keeps every one.
	/// </summary>
	protected virtual bool IsValidProduct(ShopProductData productData)
	{
		return true;
	}
}
