/*
 * Presents the current special offer pack in a compact or an expanded form, counts down its
 * remaining time and runs the reward sequence after a purchase. OnEnable reads the current pack
 * from SpecialOfferController, chooses a form, sets sprites, positions the buttons from the
 * background bounds and loads the remaining time and store price. Update ticks the timer and
 * deactivates the pack when it reaches zero. ShowSuccess stops the timer, shows a congratulation
 * for congratDuration, then either opens a box popup whose callback shows the received items or
 * shows those items directly.
 */
using System;
using System.Collections;
using strange.extensions.mediation.impl;
using UnityEngine;

public class SpecialOfferPopup : View
{
    [SerializeField]
    tk2dSprite packBg;

    [SerializeField]
    tk2dSprite packIcon;

    [SerializeField]
    tk2dTextMesh timeText;

    [SerializeField]
    tk2dUIItem closeBtn;

    [SerializeField]
    tk2dUIItem buyBtn;

    [SerializeField]
    tk2dUIItem openBtn;

    [SerializeField]
    GameObject fullPackContainer;

    [SerializeField]
    GameObject simplePackContainer;

    [SerializeField]
    private GameObject congratContainer;

    [SerializeField]
    private float congratDuration;

    [SerializeField]
    Vector2 closeBtnOffset;

    [SerializeField]
    Vector2 buyBtnOffset;

    /// <summary>
    /// Seconds left on the offer; any value of 0 or below stops the countdown in Update.
    /// </summary>
    private float remainTime;
    private SpecialOffer.SpecialOfferPack currentPack;
    private Signals.ShowBuySpecialOfferPackSuccessParameters successParam;

    protected override void Awake()
    {
        base.Awake();

        closeBtn.OnClick += ShowSimple;
        buyBtn.OnClick += Buy;
        openBtn.OnClick += ShowFull;
    }

    private void OnEnable()
    {
        ShowCurrentPack();
    }

    private void Update()
    {
        if (remainTime > 0)
        {
            remainTime -= Time.deltaTime;
            DisplayTime();
            // Runs once, on the frame the timer crosses zero, because remainTime then stays at 0
            // or below.
            if (remainTime <= 0)
            {
                ApplicationCore.Singletons.SingletonMonoBehaviour<SpecialOffer.SpecialOfferController>.Instance.DeactivatePack(currentPack.id);
                Deactivate();
            }
        }
    }

    public void ShowSuccess(Signals.ShowBuySpecialOfferPackSuccessParameters param)
    {
        this.successParam = param;
        // A negative time stops Update's countdown, so the pack-expiry branch cannot run after the
        // purchase.
        remainTime = -1;
        StartCoroutine(PlayCongrat());
    }

    private void ShowCurrentPack()
    {
        var currentId = ApplicationCore.Singletons.SingletonMonoBehaviour<SpecialOffer.SpecialOfferController>.Instance.CurrentPackId;
        currentPack = ApplicationCore.Singletons.SingletonMonoBehaviour<SpecialOffer.SpecialOfferController>.Instance.GetCurrentPack();

        if (currentPack != null)
        {
            if (currentId == currentPack.id)
            {
                ShowSimple();
            }
            else
            {
                ShowFull();
            }

            packBg.SetSprite(currentPack.name);
            // The icon sprite name is the pack name followed by icon, so both sprites must exist
            // under those names.
            packIcon.SetSprite(currentPack.name + "icon");
            RemarginButtons();

            remainTime = ApplicationCore.Singletons.SingletonMonoBehaviour<SpecialOffer.SpecialOfferController>.Instance.GetRemainingTime();

            // The buy button label is found even while inactive and shows the store price string
            // for the pack's SKU.
            buyBtn.GetComponentInChildren<tk2dTextMesh>(true).text = InAppPurchaseMain.Instance.GetPriceStr(currentPack.sku);
        }
        else
        {
            Deactivate();
        }
    }

    void RemarginButtons()
    {
        // Buttons are placed from the background's half extents: close at the top-right corner
        // plus closeBtnOffset, buy at the bottom-right corner plus buyBtnOffset. Example: a 400 by
        // 300 bound with closeBtnOffset (-20, -20) puts close at (180, 130); z is kept.
        var bound = packBg.GetBounds();

        var bgWidthHalf = bound.size.x / 2;
        var bgHeightHalf = bound.size.y / 2;

        closeBtn.transform.localPosition = new Vector3(bgWidthHalf + closeBtnOffset.x, bgHeightHalf + closeBtnOffset.y, closeBtn.transform.localPosition.z);
        buyBtn.transform.localPosition = new Vector3(bgWidthHalf + buyBtnOffset.x, -bgHeightHalf + buyBtnOffset.y, buyBtn.transform.localPosition.z);
    }

    void DisplayTime()
    {
        var time = TimeSpan.FromSeconds(remainTime);
        // TotalHours is cast to int, so offers longer than a day show more than 24 hours: 90061
        // seconds reads 25:01:01.
        timeText.text = string.Format("{0:d2}:{1:d2}:{2:d2}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }

    /// <summary>
    /// Hides both forms and removes the QuanLyScene registration but leaves this GameObject active,
    /// so Update and coroutines keep running.
    /// </summary>
    void Deactivate()
    {
        fullPackContainer.SetActive(false);
        simplePackContainer.SetActive(false);
        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }

    IEnumerator PlayCongrat()
    {
        congratContainer.SetActive(true);
        // The object stays active after Deactivate, which the coroutine needs to resume after the
        // wait.
        Deactivate();

        yield return new WaitForSeconds(congratDuration);

        congratContainer.SetActive(false);
        PlayClaimBox();
    }

    private void PlayClaimBox()
    {
        if (successParam.rewards != null && successParam.rewards.Length > 0)
        {
            // PlayClaimAllItems is passed in the box popup's event, so the item popup follows only
            // when that event is invoked.
            var unityEvent = new UnityEngine.Events.UnityEvent();
            unityEvent.AddListener(PlayClaimAllItems);
            SignalManager.Instance.showOpenBoxPopupSignal.Dispatch(new ShowOpenBoxParameters(successParam.rewards, unityEvent));
        }
        else
        {
            PlayClaimAllItems();
        }
    }

    private void PlayClaimAllItems()
    {
        var pack = ApplicationCore.Singletons.SingletonMonoBehaviour<SpecialOffer.SpecialOfferController>.Instance.GetPackById(successParam.packId);
        // Nothing is shown when the pack cannot be found or has no items.
        if (pack == null || pack.items == null || pack.items.Length == 0)
        {
            return;
        }

        var units = new ItemReceiveUnit[pack.items.Length];
        for (int i = 0; i < units.Length; i++)
        {
            units[i] = new ItemReceiveUnit(pack.items[i].type, pack.items[i].quantity);
        }

        SignalManager.Instance.showReceiveRewardPopupSignal.Dispatch(new ReceiveRewardParameters(units));
    }

    void ShowSimple()
    {
        fullPackContainer.SetActive(false);
        simplePackContainer.SetActive(true);
        // Only the expanded form is registered with QuanLyScene, so switching to compact removes
        // the registration.
        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }

    void Buy()
    {
        // Only the pack ID is dispatched here; the success display arrives separately through
        // ShowSuccess.
        SignalManager.Instance.buySpecialOfferPackSignal.Dispatch(currentPack.id);
    }

    void ShowFull()
    {
        fullPackContainer.SetActive(true);
        simplePackContainer.SetActive(false);

        // The name passed here matches this class's Deactivate method.
        QuanLyScene.Instance.addInfoAction(this.gameObject, "Deactivate");
    }
}
