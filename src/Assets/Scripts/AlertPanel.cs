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
        gameObject.SetActive(true);
        animator.Play("SlideIn");
        QuanLyScene.Instance.addInfoAction(gameObject, "Close");
    }

    public void Close()
    {
        animator.Play("SlideOut");
        StartCoroutine(_Close(animator.GetCurrentAnimatorStateInfo(0).length));
    }

    private IEnumerator _Close(float delay)
    {
        yield return new WaitForSeconds(delay);
        this.gameObject.SetActive(false);
        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }
}
