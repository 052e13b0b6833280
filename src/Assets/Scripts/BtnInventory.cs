/*
 * Each time the button is enabled, it shows the new-gun marker only if GunInventoryTools reports a
 * new gun.
 */
using Guns;
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class BtnInventory : MonoBehaviour
{
    public GameObject notiNewGun;

    void OnEnable()
    {
        notiNewGun.SetActive(GunInventoryTools.HasNewGun());
    }
}
