/*
 * Lists every lucky-draw reward. On each enable it reloads the JSON, hides all child slots, fills
 * and shows one slot per config entry in order, and sets the close label.
 */
using UnityEngine;

public class RewardListPanel : MonoBehaviour
{
    LuckyDrawData luckyDrawData;
    LuckyDrawElement[] luckyDrawElements;

    private void OnEnable()
    {
        luckyDrawElements = GetComponentsInChildren<LuckyDrawElement>();
        luckyDrawData = JsonUtility.FromJson<LuckyDrawData>((Resources.Load("Data/LuckyDrawConfig") as TextAsset).ToString());
        //initial
        for(int i=0;i< luckyDrawElements.Length;++i)
        {
            luckyDrawElements[i].gameObject.SetActive(false);
        }

        //set up
        for(int i = 0;i< luckyDrawData.ids.Length;++i)
        {
            luckyDrawElements[i].SetUp(new int[] { luckyDrawData.ids[i], luckyDrawData.quantities[i] });
            luckyDrawElements[i].gameObject.SetActive(true);
        }

        //text 确定
        GameObject.Find("MenuScene/LuckyDrawPanel/LuckyDrawRewardListPanel/BtnClose/ButtonGraphic/text").GetComponent<tk2dTextMesh>().text = "确定";
    }

    public void OnClickCloseBtn()
    {
        this.gameObject.SetActive(false);
    }
}
