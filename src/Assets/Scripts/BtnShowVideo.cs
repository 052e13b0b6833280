/*
 * Drives a rewarded-video button. On Start it launches two endless DOTween loops: a rotation shake
 * on the icon and a scale pulse on the gold label. A click requests a rewarded ad and hides the
 * menu's video button.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class BtnShowVideo : MonoBehaviour
{
    public GameObject objIcon;
    public Transform txtGold;
    // Start is called before the first frame update
    void Start()
    {
        setLacBtn();
        setScaleText();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ClickVideo()
    {
        AdsCtr.Instance.ShowRewardedVideoAd(1);
        MenuController.Instance.btnVideo.SetActive(false);
    }
    public void setLacBtn()
    {
        Sequence shakeSequence = DOTween.Sequence();
        // One shake swings the icon to -10, then +20, then back to -10 degrees, taking 0.4 s in
        // total.
        shakeSequence.Append(objIcon.transform.DORotate(new Vector3(0, 0, -10), 0.1f));
        shakeSequence.Append(objIcon.transform.DORotate(new Vector3(0, 0, 20), 0.2f));
        shakeSequence.Append(objIcon.transform.DORotate(new Vector3(0, 0, -10), 0.1f));
        shakeSequence.SetLoops(-1);
        shakeSequence.SetDelay(1.5f);
    }
    public void setScaleText()
    {
        Sequence scaleText = DOTween.Sequence();
        // Each pulse grows the label to 1.3 over 1 s and shrinks it back to 1 over 1 s, so one
        // loop lasts 2 s.
        scaleText.Append(txtGold.transform.DOScale(new Vector3(1.3f,1.3f,0), 1f));
        scaleText.Append(txtGold.transform.DOScale(new Vector3(1f,1f,0), 1f));
        scaleText.SetLoops(-1);
        scaleText.SetDelay(0.2f);
    }
}
