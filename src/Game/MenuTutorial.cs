/// <summary>The ids of the menu's tutorial events, sent in the data of OnTutorialEventFire.</summary>
public enum MenuTutorial
{
    None = 0,
    Play = 1,
    Back = 2,
    Equip = 3,
    ShopPanel = 4
}
