using Guns;
using UnityEngine;

/// <summary>
/// The selected gun of the armory: its name, model and stats, and the button that equips it. An owned gun
/// that is not equipped yet can be equipped; a locked one cannot.
/// </summary>
public class InventoryGunButtonView : strange.extensions.mediation.impl.View
{
    [SerializeField] private GunStatsView statsView;
    [SerializeField] private tk2dTextMesh gunName;
    [SerializeField] private Transform modelContainer;
    [SerializeField] private GameObject btnEquip;
    [SerializeField] private GameObject equippedMark;
    [SerializeField] private GameObject lockedMark;

    private int selectedGunId;

    public void OnSelectGun(int gunId)
    {
        selectedGunId = gunId;
        GunInventoryTools.SelectedGun = gunId;
        Refresh();
    }

    public void Refresh()
    {
        GunCollectedData gun = GunInventoryTools.GetGun(selectedGunId);
        gunName.text = GunHelper.GetGunName(gun);
        gunName.color = GunHelper.GetGunNameColor(gun.Tier);
        statsView.Show(gun);
        foreach (Transform model in modelContainer)
        {
            Destroy(model.gameObject);
        }
        GunHelper.LoadGunModelUI(gun, modelContainer, true);

        bool owned = gun.CollectId >= 0;
        bool equipped = GunInventoryTools.IsEquippedGun(gun.GunId);
        btnEquip.SetActive(owned && !equipped);
        equippedMark.SetActive(equipped);
        lockedMark.SetActive(!owned);
    }

    public void OnClickEquip()
    {
        GunCollectedData gun = GunInventoryTools.GetGun(selectedGunId);
        if (gun.CollectId < 0 || GunInventoryTools.IsEquippedGun(gun.GunId))
        {
            return;
        }
        GunInventoryTools.EquipGun(gun.GunId);
        SignalManager.Instance.onInventoryEquipGunSignal.Dispatch();
        Refresh();
    }
}
