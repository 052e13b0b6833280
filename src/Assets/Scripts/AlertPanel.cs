/*
 * Slides a panel in and registers it with QuanLyScene so that "Close" can be triggered from there.
 * Close plays the slide-out clip, waits for its length, then hides the panel and unregisters it.
 */
using System.Collections;
using UnityEngine;

public class AlertPanel : MonoBehaviour
{
    Animator animator;

    void OnEnable()
    {
        animator = GetComponentInChildren<Animator>();
    }

    public void Open()
    {
        // Activating first runs OnEnable on an inactive panel, so the animator is cached before
        // Play uses it.
        gameObject.SetActive(true);
        animator.Play("SlideIn");
        QuanLyScene.Instance.addInfoAction(gameObject, "Close");
    }

    public void Close()
    {
        animator.Play("SlideOut");
        StartCoroutine(_Close());
    }

    private IEnumerator _Close()
    {
        // the state that Play asks for starts on the next frame
        yield return null;
        yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);
        this.gameObject.SetActive(false);
        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }
}
