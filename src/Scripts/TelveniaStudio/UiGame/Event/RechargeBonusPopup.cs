/*
 * Recharge bonus event popup. Awake initialises the event's time window in saved progress, and
 * Show activates the container, prints the total recharged amount and the event's start and end
 * dates, and fills the reward list. The mediator calls Show again each time the refresh signal
 * fires.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using PlayerData;
using System;
using ApplicationCore.Singletons;
using GlobalData;

public class RechargeBonusPopup : View
{
    [SerializeField]
    private GameObject container;
    [SerializeField]
    private tk2dTextMesh totalRecharge;
    [SerializeField]
    private tk2dTextMesh eventTime;
    [SerializeField]
    private RechargeBonusContentView contentView;

    private const string TOTAL_RECHARGE_FORMAT = "{0}$";
    private const string EVENT_TIME_FORMAT = "{0}/{1}/{2} - {3}/{4}/{5}";

    protected override void Awake()
    {
        base.Awake();
        PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent.InitEventTime();
    }

    public void Show()
    {
        container.SetActive(true);
        // Total is formatted with two decimals and a trailing dollar sign, e.g. 12.5 becomes
        // 12.50$.
        totalRecharge.text = String.Format(TOTAL_RECHARGE_FORMAT, PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent.TotalRecharge.ToString("0.00"));
        DisplayTime();
        contentView.Show();
    }

    public void Hide()
    {
        container.SetActive(false);
    }

    public void OpenShop()
    {
        ShopHelper.OpenShop(ShopProductType.Gold);
    }

    /// <summary>
    /// Converts both epoch times and prints them as day/month/year, start then end, without zero
    /// padding.
    /// </summary>
    private void DisplayTime()
    {
        DateTime activatedTime = TimeUtilites.ConvertEpochTimeToDateTime(PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent.ActivationTime);
        DateTime expiredTime = TimeUtilites.ConvertEpochTimeToDateTime(PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent.ExpirationTime);

        eventTime.text = String.Format(EVENT_TIME_FORMAT, activatedTime.Day,activatedTime.Month,activatedTime.Year,expiredTime.Day,expiredTime.Month,expiredTime.Year);
    }



}
