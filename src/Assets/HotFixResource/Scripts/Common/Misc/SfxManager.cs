/*
 * Plays a sound by spawning a pooled copy of a prefab that is loaded once from Resources. Its
 * SfxComponent plays the clip and then recycles itself.
 */
using UnityEngine;

public static class SfxManager
{
    const string SFX_PREFAB_PATH = "Prefabs/SfxPrefab";

    static GameObject sfxPrefab;

    public static void PlaySfx(AudioClip clip)
    {
        if (sfxPrefab == null)
        {
            sfxPrefab = Resources.Load(SFX_PREFAB_PATH) as GameObject;
        }

        SfxComponent sfxComponent = sfxPrefab.Spawn().GetComponent<SfxComponent>();
        sfxComponent.PlaySfx(clip);
    }
}
