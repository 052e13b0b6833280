/*
 * Lets the player buy a gold-priced product several times in one purchase. Show loads the product
 * by ID, resets the multiplier to 1 and caps it at how many copies the current gold covers. The
 * plus and minus handlers keep the multiplier within 1 and that cap and redraw total gold and
 * quantity. ConfirmBuy passes the product ID and multiplier to the gold purchase helper, then
 * hides the panel.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

public class ShopMultipleBuyPanel : View
{
    [SerializeField]
    private GameObject container;

    [SerializeField]
    private tk2dTextMesh textName;

    [SerializeField]
    private tk2dSprite iconSprite;

    [SerializeField]
    private tk2dTextMesh textGold;

    [SerializeField]
    private tk2dTextMesh textQuantity;

    private ShopProductData productData;
    private int multiplyFactor;
    private int maxMultiply;

    public void Show(int id)
    {
        container.SetActive(true);
        productData = ApplicationCore.Singletons.SingletonMonoBehaviour<GlobalData.ShopDataHandler>.Instance.Config.GetProduct(id);
        multiplyFactor = 1;
        // Integer division rounds down: 250 gold at a price of 60 gives a cap of 4, and too little
        // gold for one unit gives 0.
        maxMultiply = GoldHelper.GetCurrentGold() / productData.goldPrice;

        DisplayProduct();
    }

    public void Hide()
    {
        container.SetActive(false);
    }

    void DisplayProduct()
    {
        // The product ID is cast directly to ItemType to pick the icon.
        ItemHelper.SetItemIcon(iconSprite, (ItemType)productData.productID);
        textName.text = LanguageManager.GetText(productData.name);

        UpdateGoldAndQuantity();
    }

    void UpdateGoldAndQuantity()
    {
        textGold.text = TextUtilities.NumberStandardization(productData.goldPrice * multiplyFactor);
        textQuantity.text = (productData.quantity * multiplyFactor).ToString();
    }

    void UpdateMultpleFactor(int increment)
    {
        multiplyFactor += increment;
        // The upper clamp runs first, so a cap of 0 still ends at 1 after the lower clamp.
        // Example: factor 3, cap 4, Plus10 gives 13, clamped to 4.
        if (multiplyFactor > maxMultiply)
        {
            multiplyFactor = maxMultiply;
        }

        if (multiplyFactor < 1)
        {
            multiplyFactor = 1;
        }

        UpdateGoldAndQuantity();
    }

    public void ConfirmBuy()
    {
        ShopHelper.BuyProductByGold(productData.id, multiplyFactor);
        Hide();
    }

    public void Cancel()
    {
        Hide();
    }

    public void Plus1()
    {
        UpdateMultpleFactor(1);
    }

    public void Plus10()
    {
        UpdateMultpleFactor(10);
    }

    public void Minus1()
    {
        UpdateMultpleFactor(-1);
    }

    public void Minus10()
    {
        UpdateMultpleFactor(-10);
    }
}
