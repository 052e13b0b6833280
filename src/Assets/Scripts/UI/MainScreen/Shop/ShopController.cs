/*
 * Shows the shop's three result popups (connection failure, purchase failure, purchase success)
 * and loads the menu scene on request. Awake finds the scene's InAppPurchaseMain and stores this
 * controller's open methods in that object's callback fields, so purchase results reach these
 * popups. OnDestroy sets those fields back to null so they no longer point at a destroyed
 * controller.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
    [SerializeField] private GameObject connectFailPopup;
    [SerializeField] private GameObject buyFailPopUp;
    [SerializeField] private GameObject buyCompletePopup;

    InAppPurchaseMain inAppPurchaseMain;

    public void Awake()
    {
        // An InAppPurchaseMain must already exist in the scene; with none found, the assignments
        // below fail.
        inAppPurchaseMain = FindObjectOfType<InAppPurchaseMain>();
        inAppPurchaseMain.a_OpenConnectFailPopUp = OpenConnectFailPopUp;
        inAppPurchaseMain.d_OpenBuyFailPopUp = OpenBuyFailPopUp;
        inAppPurchaseMain.d_OpenBuyCompletePopUp = OpenBuyCompletePopUp;
    }

    private void OnDestroy()
    {
        inAppPurchaseMain.a_OpenConnectFailPopUp = null;
        inAppPurchaseMain.d_OpenBuyFailPopUp = null;
        inAppPurchaseMain.d_OpenBuyCompletePopUp = null;
    }

    public void BackToMainMenu()
    {
        SceneTools.LoadScene("MenuScreen");
    }

    public void OpenConnectFailPopUp()
    {
        connectFailPopup.SetActive(true);
    }

    public void CloseConnectFailPopup()
    {
        connectFailPopup.SetActive(false);
    }

    public void OpenBuyFailPopUp(string packName)
    {
        buyFailPopUp.SetActive(true);
        // GetChild(1) expects the popup's second child to hold the message text mesh; the pack
        // name is inserted into the message.
        buyFailPopUp.transform.GetChild(1).GetComponent<tk2dTextMesh>().text = "Product " + packName +
            " purchase Failed";
    }

    public void CloseBuyFailPopup()
    {
        buyFailPopUp.SetActive(false);
    }

    public void OpenBuyCompletePopUp(string packName)
    {
        buyCompletePopup.SetActive(true);
        buyCompletePopup.transform.GetChild(1).GetComponent<tk2dTextMesh>().text = packName + " 购买成功";
    }

    public void CloseBuyCompletePopup()
    {
        buyCompletePopup.SetActive(false);
    }
}
