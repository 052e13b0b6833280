/*
 * One shop card: Show looks up the product in the shop config by the collected data's id, then
 * fills the icon, name, description, cash and gold prices and sale badge, and starts on the base
 * face. The card flips between its base and description faces. Buying by cash goes to ShopHelper;
 * buying by gold either buys one at once or, for items, goes through the multiple-buy panel
 * signal.
 */
using ApplicationCore.Singletons;
using GlobalData;
using UnityEngine;

public class ShopProductView : BaseInventoryItemView
{
	[SerializeField] private tk2dSprite[]     productIcons;
	[SerializeField] private tk2dTextMesh    textDescription;
	[SerializeField] private tk2dTextMesh            textCash;
	[SerializeField] private tk2dTextMesh            textGold;
	[SerializeField] private tk2dTextMesh            textSale;

	[SerializeField] private GameObject          baseContainer;
	[SerializeField] private GameObject          infoContainer;
	[SerializeField] private GameObject           saleContainer;

    [SerializeField] private GameObject goldContainer;
    [SerializeField] private GameObject cashContainer;

    private ShopProductData productData;

	private const string SALE_FORMAT = "{0}%\nValue";
	private const string CASH_FORMAT = "${0}";

	public override void Show(BaseCollectedData collectedData)
	{
		gameObject.SetActive(true);
		this.collectedData = collectedData;
		productData = SingletonMonoBehaviour<ShopDataHandler>.Instance.Config.GetProduct(collectedData.CollectId);
		DisplayProduct();

        // The Text child under btn-buy-gold is found by name each time Show runs, after
        // DisplayProduct.
        AdsCtr.FindGameObject(AdsCtr.FindGameObject(gameObject, "btn-buy-gold"), "Text").GetComponent<tk2dTextMesh>().text = "购买";
    }

	protected override string GetName()
	{
		return LanguageManager.GetText(productData.name);
	}

	protected override void SetIcon()
	{
		// Each product type has its own icon slot at its enum value less one, e.g. Gun (2) uses
		// productIcons[1]; only that slot stays active.
		var iconIndex = (int)productData.type - 1;

		switch (productData.type)
		{
			case ShopProductType.Gun:
				productIcons[iconIndex].SetSprite(productData.productID.ToString());
				break;
			case ShopProductType.Item:
				ItemHelper.SetItemIcon(productIcons[iconIndex], (ItemType)productData.productID);
				break;
			default:
				productIcons[iconIndex].SetSprite(productData.icon);
				break;
		}

		for (var i = 0; i < productIcons.Length; ++i)
		{
			productIcons[i].gameObject.SetActive(i == iconIndex);
		}
	}

	/// <summary>
	/// Left empty, so a shop card shows no selected state.
	/// </summary>
	public override void SetSelected(bool isSelected)
	{
	}

	private void DisplayProduct()
	{
		SetIcon();
		lbName.text = GetName();

		textDescription.text = LanguageManager.GetText(productData.description);
		textCash.text = InAppPurchaseMain.Instance.GetPriceStr(productData.sku);
		textGold.text = TextUtilities.NumberStandardization(productData.goldPrice);
		textSale.text = string.Format(SALE_FORMAT, productData.saleValue);

		// Each badge or price block shows only when its value is above zero; the cash block goes
		// by realPrice, while its text is the store's price string for the sku.
		saleContainer.SetActive(productData.saleValue > 0);

        goldContainer.SetActive(productData.goldPrice > 0);

        cashContainer.SetActive(productData.realPrice > 0);

        CloseDescription();
	}

	public void OpenDescription()
	{
		baseContainer.SetActive(false);
		infoContainer.SetActive(true);
	}

	public void CloseDescription()
	{
		baseContainer.SetActive(true);
		infoContainer.SetActive(false);
	}

	public void BuyByCash()
	{
		ShopHelper.BuyProductByCash(productData.id);
	}

	public void BuyByGold()
	{
		// Items dispatch the product id to the multiple-buy panel; every other type buys a
		// quantity of one at once.
		if (productData.type == ShopProductType.Item)
		{
			SignalManager.Instance.showShopMultipleBuyPanelSignal.Dispatch(productData.id);
		}
		else
		{
			ShopHelper.BuyProductByGold(productData.id, 1);
		}
	}
}
