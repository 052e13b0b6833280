/*
 * Plays a looping music clip on its AudioSource at the saved music volume, starting in Start.
 * Setting Clip also sets the AudioSource clip, and PlayAmbientMusic restarts it. AmbientMusicData
 * uses both to swap tracks, and UpdateVolume changes the level later.
 */
using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AmbientMusicPlayer : MonoBehaviour
{
    private AudioSource audioSource;

    [SerializeField]
    private AudioClip audioClip;
    /// <summary>
    /// Uses GetComponent instead of the cached field because this can run before Start has set
    /// audioSource, for example from another object's Awake.
    /// </summary>
    public AudioClip Clip { get => audioClip; set { audioClip = value; GetComponent<AudioSource>().clip = audioClip; }}

    private void Start()
    {
        SetupAudioSource();
        PlayAmbientMusic();
    }

    private void SetupAudioSource()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.loop = true;
        audioSource.playOnAwake = true;
        audioSource.volume = SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.Config.MusicVolume;
        // The music level comes only from the saved setting, not from the global AudioListener
        // volume.
        audioSource.ignoreListenerVolume = true;
    }

    public void PlayAmbientMusic()
    {
        GetComponent<AudioSource>().Play();
    }

    public void UpdateVolume(float volume)
    {
        // Relies on Start having cached audioSource first.
        audioSource.volume = volume;
    }
}
