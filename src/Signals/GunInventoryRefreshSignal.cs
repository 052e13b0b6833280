using strange.extensions.signal.impl;

namespace Signals
{
    /// <summary>The guns the player owns changed.</summary>
    public class GunInventoryRefreshSignal : Signal
    {
    }
}
