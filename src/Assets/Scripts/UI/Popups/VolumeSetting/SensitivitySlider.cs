/*
 * Binds a scrollbar to the saved aim sensitivity rate and clips a foreground sprite to match. Each
 * change saves the value, clips the sprite again and asks an AimAssist, if one is in the scene, to
 * reload its sensitivity from config.
 */
using UnityEngine;

public class SensitivitySlider : MonoBehaviour
{
    private tk2dUIScrollbar sensivitySlider;
    [SerializeField] private tk2dClippedSprite foreground;

    private void Awake()
    {
        sensivitySlider = GetComponent<tk2dUIScrollbar>();
        sensivitySlider.Value = ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.Config.CurrentSensitivityRate;
        // Clip width equals the slider value, so the foreground fills that fraction: 0.25 shows a
        // quarter.
        foreground.ClipRect = new Rect(0, 0, sensivitySlider.Value, 1);
    }

    public void OnSensivityValueChange()
    {
        ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.Config.CurrentSensitivityRate = sensivitySlider.Value;
        foreground.ClipRect = new Rect(0, 0, sensivitySlider.Value, 1);

        if (FindObjectOfType<AimAssist>() != null)
        {
            FindObjectOfType<AimAssist>().GetDefaultSensitivityFromConfig();
        }
    }
}
