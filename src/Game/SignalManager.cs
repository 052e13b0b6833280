using strange.extensions.signal.impl;

/// <summary>The game's signals, one instance each, reached from anywhere; the game's context binds their commands.</summary>
public class SignalManager
{
    private static SignalManager instance;

    public static SignalManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SignalManager();
            }
            return instance;
        }
    }

    public Signal createDefaultItemsSignal = new Signal();
}
