/*
 * Binds an assigned scrollbar to the saved sound-effects volume, loading it on Awake and saving it
 * on each change, with a foreground sprite clipped to the slider's fraction.
 */
using UnityEngine;

public class SfxVolumeSlider : MonoBehaviour
{
    [SerializeField] tk2dUIScrollbar slider;
    [SerializeField] private tk2dClippedSprite foreground;

    private void Awake()
    {
        slider.Value = ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.Config.SfxVolume;
        foreground.ClipRect = new Rect(0, 0, slider.Value, 1);
    }

    public void OnSliderValueChange()
    {
        ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.Config.SfxVolume = slider.Value;
        foreground.ClipRect = new Rect(0, 0, slider.Value, 1);
    }
}
