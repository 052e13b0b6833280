/// <summary>The shop's tabs, in order; the number less one is the tab's index.</summary>
public enum ShopProductType
{
    Pack = 1,
    Gun = 2,
    Item = 3,
    Gold = 4
}
