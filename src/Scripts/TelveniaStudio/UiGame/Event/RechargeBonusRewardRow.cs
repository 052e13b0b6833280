/*
 * Recharge bonus list row; all behaviour comes from BaseInventoryRowView.
 */
using UnityEngine;

public class RechargeBonusRewardRow : BaseInventoryRowView
{
}
