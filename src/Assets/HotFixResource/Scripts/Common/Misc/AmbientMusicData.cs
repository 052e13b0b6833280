/*
 * On Awake, if a clip is assigned and differs from the AmbientMusicPlayer's clip, it swaps the
 * clip and restarts playback, so a matching clip keeps playing uninterrupted.
 */
using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;

public class AmbientMusicData : MonoBehaviour
{
    [SerializeField]
    private AudioClip audioClip;

    private void Awake()
    {
        if(audioClip == null)
        {
            return;
        }
        var player = FindObjectOfType<AmbientMusicPlayer>();
        if(player.Clip != audioClip)
        {
            player.Clip = audioClip;
            player.PlayAmbientMusic();
        }
    }
}
