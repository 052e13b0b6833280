using UnityEngine;

/// <summary>The armory's gun page: the list of guns, with the selected gun's stats and equip button.</summary>
public class InventoryPopup : MonoBehaviour
{
    [SerializeField]
    private GunInventoryView gunInventory;

    public void Show()
    {
        gameObject.SetActive(true);
        gunInventory.Show();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
