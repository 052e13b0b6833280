/*
 * Shows a gun's tier as a row of nodes. The first (int)tier nodes are visible, and every node uses
 * the tier's sprite: legend for Tier3, epic for Tier2, common for anything else.
 */
using UnityEngine;

public class GunTierView : MonoBehaviour
{
    public tk2dSprite[] tierNodes;

    public void Show(Tier gunTier)
    {
        for (int i = 0; i < tierNodes.Length; i++)
        {
            tierNodes[i].gameObject.SetActive(i < (int)gunTier);
            tierNodes[i].SetSprite(GetSprite(gunTier));
        }
    }

    public string GetSprite(Tier tier)
    {
        switch (tier)
        {
            case Tier.Tier3:
                return "icon_legend";
            case Tier.Tier2:
                return "icon_epic";
            default:
                return "icon_common";
        }
    }
}
