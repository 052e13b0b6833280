using strange.extensions.signal.impl;

namespace Signals
{
    /// <summary>An item was equipped in the armory.</summary>
    public class OnInventoryEquipItemSignal : Signal
    {
    }
}
