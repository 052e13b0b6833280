namespace Interfaces
{
    /// <summary>A part of a character or bullet that is set up once, then switched on and off.</summary>
    public interface IControllable
    {
        void Init();
        void Activate();
        void Deactivate();
    }
}
