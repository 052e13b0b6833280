using strange.extensions.signal.impl;

namespace Signals
{
    /// <summary>The recharge bonus event changed.</summary>
    public class RefreshRechargeEventPopupSignal : Signal
    {
    }
}
