/// <summary>The ids of the UI tutorial events, sent in the data of OnTutorialEventFire.</summary>
public enum TutEvent
{
    Equip = 3,
    ShopPanel = 4
}
