/*
 * Sorts reward boxes into guns (ids below COIN_START_ID) and items, credits items, gold and
 * mastery points at once, and then shows them. Guns go out through the open-box signal, and any
 * item popup is chained as its callback so it comes after the boxes. Without guns, the item popup
 * is shown directly. Collecting mastery points can exchange them for an extra box, which is added
 * to the shared gun list before that list is checked and dispatched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using ApplicationCore.Singletons;
using PlayerData;
using GlobalData;
using Guns;

public static class RewardTools
{
    /// <summary>
    /// Shared with ExchangeBox, which adds exchanged boxes to gunRewards. Both lists are replaced
    /// on each CollectRewards call.
    /// </summary>
    static List<BoxElement> gunRewards;
    static List<BoxElement> itemRewards;

    #region CollectRewards

    public static void CollectReward(BoxElement rewardBox)
    {
        CollectRewards(new BoxElement[] { rewardBox });
    }

    public static void CollectRewards(BoxElement[] rewardBoxes)
    {
        // Empty input returns before the lists are reset, so no signal or popup is sent.
        if (rewardBoxes.Length == 0)
            return;

        gunRewards = new List<BoxElement>();
        itemRewards = new List<BoxElement>();

        for (int i = 0; i < rewardBoxes.Length; i++)
        {
            if (IsGunReward(rewardBoxes[i].id))
            {
                gunRewards.Add(rewardBoxes[i]);
            }
            else
            {
                itemRewards.Add(rewardBoxes[i]);
            }
        }

        // Runs before the gun count check because exchanging mastery points can add a box to
        // gunRewards, and the check must see it.
        CollectItemAndLP(itemRewards.ToArray());

        if (gunRewards.Count > 0)
        {
            UnityEvent callback = null;
            if (itemRewards.Count > 0)
            {
                callback = new UnityEvent();
                // The lambda captures this local rather than the static field, so the callback
                // keeps this call's list even if a later call replaces the field.
                List<BoxElement> items = itemRewards;
                callback.AddListener(() => ShowItemRewards(items));
            }
            CollectGunBox(gunRewards.ToArray(), callback);
        }
        else
        {
            ShowItemRewards(itemRewards);
        }
    }

    private static void CollectItemAndLP(BoxElement[] rewardBoxes)
    {
        for (int i = 0; i < rewardBoxes.Length; i++)
        {
            // Ids below COIN_START_ID other than EveryThing are ignored here.
            if (rewardBoxes[i].id == (int)ItemType.EveryThing)
                CollectLP(rewardBoxes[i]);
            else if (rewardBoxes[i].id >= ItemHelper.COIN_START_ID)
                CollectItem(rewardBoxes[i]);
        }
    }

    static void CollectLP(BoxElement rewardBox)
    {
        SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress.UpdateMasteryPoint(rewardBox.quantity);

        bool isExchange = ExchangeBox();
        // The payload is the points gained and 1 or 0 for whether a box was exchanged.
        DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.OnMasteryPointChange, new int[] { rewardBox.quantity, isExchange ? 1 : 0 }));
    }

    private static bool ExchangeBox()
    {
        Progress progress = SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress;

        // The threshold is looked up for progress.CurrentBox before the exchange is attempted.
        int threshold = SingletonMonoBehaviour<LootBoxDataHandler>.Instance.Config.GetLpThreshold(progress.CurrentBox);
        bool isExchanged = progress.ExchangeMasteryPointForBox(threshold);
        if (isExchanged)
        {
            BoxElement boxElement = new BoxElement();
            boxElement.id = SingletonMonoBehaviour<LootBoxDataHandler>.Instance.Config.GetBoxId(SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress.CurrentBox);
            gunRewards.Add(boxElement);
        }
        return isExchanged;


    }
    private static void CollectItem(BoxElement rewardBox)
    {
        ItemType itemType = (ItemType)rewardBox.id;
        if (itemType == ItemType.Gold)
        {
            GoldHelper.AddGold(rewardBox.quantity);
        }
        else
        {
            // Non-gold items are saved at once, and gold goes through GoldHelper.
            SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.ItemInventory.AddItem(itemType, rewardBox.quantity);
            SingletonMonoBehaviour<PlayerDataHandler>.Instance.SaveData();
        }
    }

    private static void CollectGunBox(BoxElement[] rewardBoxes, UnityEvent callback)
    {
        List<int> gunIds = new List<int>();
        for (int i = 0; i < rewardBoxes.Length; i++)
        {
            // Each id is repeated once per unit of quantity. Example: id 5 with quantity 3 becomes
            // 5, 5, 5.
            for (int j = 0; j < rewardBoxes[i].quantity; j++)
            {
                gunIds.Add(rewardBoxes[i].id);
            }
        }

        SignalManager.Instance.openBoxSignal.Dispatch(new OpenBoxParameter(gunIds.ToArray(), callback));
    }

    private static void ShowItemRewards(List<BoxElement> itemRewards)
    {
        ItemReceiveUnit[] itemUnits = new ItemReceiveUnit[itemRewards.Count];
        for (int i = 0; i < itemUnits.Length; i++)
        {
            // The id is cast straight to ItemType, so mastery point entries show as EveryThing.
            itemUnits[i] = new ItemReceiveUnit((ItemType)itemRewards[i].id, itemRewards[i].quantity);
        }

        SignalManager.Instance.showReceiveRewardPopupSignal.Dispatch(new ReceiveRewardParameters(itemUnits));
    }

    private static bool IsGunReward(int id)
    {
        // Splits by id range: anything below the first coin id counts as a gun box.
        return id < ItemHelper.COIN_START_ID;
    }

    private static bool IsLPReward(int id)
    {
        return id == (int)ItemType.EveryThing;
    }

    #endregion
}
