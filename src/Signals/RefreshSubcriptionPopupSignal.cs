using strange.extensions.signal.impl;

namespace Signals
{
    /// <summary>The subscription boards changed.</summary>
    public class RefreshSubcriptionPopupSignal : Signal
    {
    }
}
