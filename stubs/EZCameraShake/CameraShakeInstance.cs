// Stand-in for EZ Camera Shake's shake instance (EZCameraShake.CameraShakeInstance): what ShakeOnce hands back.
namespace EZCameraShake
{
    public class CameraShakeInstance
    {
    }
}
