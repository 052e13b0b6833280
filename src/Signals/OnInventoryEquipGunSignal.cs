using strange.extensions.signal.impl;

namespace Signals
{
    /// <summary>A gun was equipped in the armory.</summary>
    public class OnInventoryEquipGunSignal : Signal
    {
    }
}
