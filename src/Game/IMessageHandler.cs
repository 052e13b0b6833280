/// <summary>A subscriber of the game's event bus.</summary>
public interface IMessageHandler
{
    void Handler(DuumMessage message);
}
