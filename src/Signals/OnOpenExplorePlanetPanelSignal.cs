using strange.extensions.signal.impl;

namespace Signals
{
    /// <summary>The level panel of a planet opened (true) or closed (false).</summary>
    public class OnOpenExplorePlanetPanelSignal : Signal<bool>
    {
    }
}
