namespace Interfaces
{
    /// <summary>A character or bullet that holds controllers and drives them all.</summary>
    public interface IBase
    {
        void SetAllControllers();
        void InitAllControllers();
        void ActivateAllControllers();
        void DeactivateAllControllers();
    }
}
