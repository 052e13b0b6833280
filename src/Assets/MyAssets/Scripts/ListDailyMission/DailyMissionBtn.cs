/*
 * Sets the alert dots on the daily mission button. When a reward can be claimed, the red dot shows
 * and the yellow dot blinks. When missions are unfinished, the red dot shows only until the button
 * is first clicked. Clicking stops the blinking, hides the button, opens the mission list panel
 * and registers that panel's Close method with QuanLyScene.
 */
using UnityEngine;
using System.Collections;

public class DailyMissionBtn : MonoBehaviour {

    [SerializeField] tk2dSprite redDotSprite;
    [SerializeField] tk2dSprite yellowDotSprite;
    DailyMissionController dailyMissonController;

    [SerializeField] ListDailyMissionPanel listDailyMissionPanel;

    /// <summary>
    /// This is cleared on the first click. After that, unfinished missions alone no longer show the
    /// red dot.
    /// </summary>
    bool freshStart = true;

    void OnEnable()
    {
        dailyMissonController = FindObjectOfType<DailyMissionController>();
        yellowDotSprite.gameObject.SetActive(false);
        UpdateUI();
    }

    void UpdateUI()
    {
        if (dailyMissonController.HasClaimableMission())
        {
            redDotSprite.gameObject.SetActive(true);
            // A new blink coroutine is started each time the button is enabled while a reward can
            // be claimed.
            StartCoroutine(AlertClaimableMission());
        }
        else
        {
            if(dailyMissonController.HasUncompleteMission())
            {
                if(freshStart)
                {
                    redDotSprite.gameObject.SetActive(true);
                }else{
                    redDotSprite.gameObject.SetActive(false);
                }
            }else{
                redDotSprite.gameObject.SetActive(false);
            }
        }
        
    }

    IEnumerator AlertClaimableMission()
    {
        bool state = true;
        // The loop never ends by itself. It toggles the yellow dot every half second until
        // StopAllCoroutines runs or the object is disabled.
        while (true)
        {
            yellowDotSprite.gameObject.SetActive(state);
            state = !state;
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void OnClickDailyMissionBtn()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
        listDailyMissionPanel.gameObject.SetActive(true);
        freshStart = false;
        QuanLyScene.Instance.addInfoAction(listDailyMissionPanel.gameObject, "Close");
    }
}
