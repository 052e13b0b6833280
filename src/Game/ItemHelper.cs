/// <summary>Item helpers: item ids start at COIN_START_ID (gold); an item's icon is the sprite of its name.</summary>
public static class ItemHelper
{
    public const int COIN_START_ID = 1000;

    public static void SetItemIcon(tk2dSprite sprite, ItemType type)
    {
        sprite.SetSprite(type.ToString());
    }
}
