/*
 * Binds a scrollbar to the saved music volume: Awake loads the stored value into the slider, and
 * each change saves it and passes it to the scene's AmbientMusicPlayer.
 */
using UnityEngine;

public class MusicVolumeSlider : MonoBehaviour
{
    private tk2dUIScrollbar slider;

    private void Awake()
    {
        slider = GetComponent<tk2dUIScrollbar>();
        slider.Value = ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.Config.MusicVolume;
    }

    public void OnSliderValueChange()
    {
        ApplicationCore.Singletons.SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.Config.MusicVolume = slider.Value;
        // An AmbientMusicPlayer must be present in the scene when the slider moves.
        FindObjectOfType<AmbientMusicPlayer>().UpdateVolume(slider.Value);
    }
}
