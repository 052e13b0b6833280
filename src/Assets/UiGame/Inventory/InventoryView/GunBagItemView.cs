/*
 * Gun cell in the inventory grid. On Show it colours the name and tier marks by the gun's tier,
 * then sets the new and locked markers. A negative CollectId counts as locked and darkens the icon
 * to a near-black grey. The icon sprite is looked up by the gun id's text, and the row calls
 * DisplayEquipped separately to mark guns whose id is in the equipped list.
 */
using Guns;
using UnityEngine;

public class GunBagItemView : BaseInventoryItemView
{
    public GameObject objEquipped;
    public GameObject objNew;
    public GameObject objLock;
    public GunTierView tierView;
    private readonly Color lockedColor = new Color(0.125f, 0.125f, 0.125f, 1f);
    
    public override void Show(BaseCollectedData collectedData)
    {
        base.Show(collectedData);
        lbName.color = GunHelper.GetGunNameColor(GetGunCollectedData().Tier);
        tierView.Show(GetGunCollectedData().Tier);
        
        DisplayIsNew();
        DisplayLock();
    }

    public GunCollectedData GetGunCollectedData()
    {
        return (GunCollectedData) collectedData;
    }

    protected override  void SetIcon()
    {
        iconSprite.SetSprite(GetGunCollectedData().GunId.ToString());
    }

    protected override string GetName()
    {
        return GetGunCollectedData().Name;
    }

    public void DisplayEquipped(int[] equippedIds)
    {
        GunCollectedData gunCollected = GetGunCollectedData();
        // A cell that has never been shown holds no data, so the equipped marker is left
        // unchanged.
        if (gunCollected == null)
        {
            return;
        }
        
        bool isEquipped = false;
        // The scan continues after a match; the result is the same, true if any entry equals the
        // gun id.
        for (int i = 0; i < equippedIds.Length; i++)
        {
            if (gunCollected.GunId == equippedIds[i])
            {
                isEquipped = true;
            }
        }
        
        objEquipped.SetActive(isEquipped);
    }

    public void DisplayIsNew()
    {
        if (collectedData == null)
        {
            return;
        }
        objNew.SetActive(GetGunCollectedData().IsNew);
    }
    
    public void DisplayLock()
    {
        bool isLocked = collectedData.CollectId < 0;
        objLock.SetActive(isLocked);
        // Unlocked guns get a white tint, which leaves the sprite's own colours as they are.
        iconSprite.color = isLocked ? lockedColor : Color.white;
    }
}
