using strange.extensions.signal.impl;

namespace Signals
{
    /// <summary>A gun (its id) was selected in the armory.</summary>
    public class OnInventorySelectGunSignal : Signal<int>
    {
    }
}
