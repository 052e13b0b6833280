/*
 * Accepts a product only when its ID maps to a known gun that is not yet fully upgraded.
 */
using Guns;

public class ShopGunTabView : ShopTabView
{
    protected override bool IsValidProduct(ShopProductData productData)
    {
        var gunData = GunInventoryTools.GetGun(productData.productID);
        if (gunData == null || gunData.IsFullyUpgraded())
        {
            return false;
        }

        return true;
    }
}
