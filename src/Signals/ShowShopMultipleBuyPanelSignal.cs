using strange.extensions.signal.impl;

namespace Signals
{
    /// <summary>The shop's multi-buy panel opens for a product id.</summary>
    public class ShowShopMultipleBuyPanelSignal : Signal<int>
    {
    }
}
