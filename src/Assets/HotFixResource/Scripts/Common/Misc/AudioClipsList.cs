/*
 * Maps names to clips for one AudioType and plays a named clip once through SfxManager. An unknown
 * name plays nothing.
 */
using UnityEngine;

public class AudioClipsList : MonoBehaviour
{
    [SerializeField]
    private AudioType type;

    [SerializeField]
    private AudioMap[] audioClips;

    public AudioType Type { get { return type; } }

    public void PlaySoundClipOnce(string name)
    {
        AudioClip clip = FindClipByName(name);
        if (clip != null)
        {
            SfxManager.PlaySfx(clip);
        }
    }

    AudioClip FindClipByName(string name)
    {
        // A linear search returns the first exact match, so with duplicate names the earlier entry
        // wins.
        foreach (var map in audioClips)
        {
            if (map.clipName == name)
            {
                return map.clip;
            }
        }
        return null;
    }
}

/// <summary>
/// One name-to-clip pair, serializable so the list can be edited in the inspector.
/// </summary>
[System.Serializable]
public class AudioMap
{
    public string clipName;
    public AudioClip clip;
}
