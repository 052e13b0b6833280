/*
 * A pooled one-shot sound player: it plays a clip and then returns its GameObject to the pool
 * after the clip's length. The AudioSource is cached in Awake, so PlaySfx must come after Awake.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SfxComponent : MonoBehaviour
{
    AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySfx(AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.PlayOneShot(clip);
        StartCoroutine(Recycle(clip.length));
    }

    IEnumerator Recycle(float delay)
    {
        yield return new WaitForSeconds(delay);

        gameObject.Recycle();
    }
}
