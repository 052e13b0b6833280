/*
 * Settings panel. Each time it is enabled it replays its open tweens from the start, hides the
 * Support and Rate us entries and sets the close button label. ClosePanel deactivates it and
 * removes the QuanLyScene registration that the menu adds when opening it.
 */
using DG.Tweening;
using UnityEngine;

public class SettingPanelController : MonoBehaviour
{
    public DOTweenAnimation[] tweeners;

    [SerializeField]
    private tk2dUIItem facebookBtn;
    [SerializeField]
    private tk2dUIItem playServiceBtn;
    [SerializeField]
    private tk2dUIItem languageBtn;

    void OnEnable()
    {
        UpdateUI();
        // These child paths must exist, since a null result from Find makes the call throw.
        transform.Find("bg/Support").gameObject.SetActive(false);
        transform.Find("bg/Rate us").gameObject.SetActive(false);

        GameObject.Find("MenuScene/SettingPanel/bg/CloseBtn/ButtonGraphic/TextMesh1").GetComponent<tk2dTextMesh>().text = "确定";

}

    void UpdateUI()
    {
        for (int i = 0; i < tweeners.Length; i++)
        {
            tweeners[i].DORestart();
            tweeners[i].DOPlayForward();
        }
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
        QuanLyScene.Instance.removeInfoAction(gameObject);
    }

    public void OpenPrivacyPanel()
    {

    }

    public void LogInFacebook()
    {
    }

    public void LogInGooglePlayService()
    {
    }

    void OnConnectPlayService()
    {
        UpdateUI();
    }

    /// <summary>
    /// Opens the store listing through a market URI.
    /// </summary>
    public void OpenURL()
    {
        Application.OpenURL("market://details?id=com.galaxy.gun");
    }

}
