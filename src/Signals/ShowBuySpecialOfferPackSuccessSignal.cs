using strange.extensions.signal.impl;

namespace Signals
{
    /// <summary>A special offer pack was bought; the offer popup shows what it gave.</summary>
    public class ShowBuySpecialOfferPackSuccessSignal : Signal<ShowBuySpecialOfferPackSuccessParameters>
    {
    }
}
