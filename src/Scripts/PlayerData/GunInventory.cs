/*
 * Serializable record of the player's guns: the stored GunCollectedData entries, the gun IDs
 * equipped per GunSlot, and the IDs of guns on trial. TryGun adds a trial gun to storage and
 * RemoveTryingGun takes it out again, resetting any slot that held it to that slot's default.
 * GetAllCollectedGuns leaves trial guns out. Equipping shifts the Slot2 gun into Slot1 and puts
 * the new gun in Slot2.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GunInventory
{
    [SerializeField] private Guns.GunCollectedData[] gunStorage;    
    [SerializeField] private int[] currentEquippedGunIds;
    [SerializeField] private int[] currentTryingGunIds;

    //default gun id
    const int DEFAULT_GUN_ID_1 = 111;
    const int DEFAULT_GUN_ID_2 = 212;

    public GunInventory()
    {
        InitInventory();
    }

    /// <summary>
    /// Both default guns are stored and equipped, so the two-entry equipped array is filled from
    /// the start.
    /// </summary>
    private void InitInventory()
    {
        gunStorage = new Guns.GunCollectedData[]{
            new Guns.GunCollectedData(DEFAULT_GUN_ID_1),
            new Guns.GunCollectedData(DEFAULT_GUN_ID_2)
        };

        currentEquippedGunIds = new int[]{
            DEFAULT_GUN_ID_1,
            DEFAULT_GUN_ID_2
        };

        currentTryingGunIds = new int[0];
    }

    /// <summary>
    /// The gun is appended without checking for an existing entry, so adding an ID twice stores two
    /// entries; each new entry is flagged IsNew.
    /// </summary>
    public void AddGun(int gunId)
    {
        List<Guns.GunCollectedData> newStorage = new List<Guns.GunCollectedData>(gunStorage);
        Guns.GunCollectedData newGun = new Guns.GunCollectedData(gunId);
        newGun.IsNew = true;
        newStorage.Add(newGun);
        this.gunStorage = newStorage.ToArray();
    }

    public void UpgradeGun(int gunId)
    {
        Guns.GunCollectedData gun = GetGunById(gunId);
        gun.Upgrade();

        //mark new gun
        gun.IsNew = true;
    }

    public void EquipGun(int collectId)
    {
        // Slot1 takes the gun currently in Slot2, and Slot2 takes the new one; e.g. Slot1 111 and
        // Slot2 212, then EquipGun(305), gives Slot1 212 and Slot2 305.
        SetEquippedGun(GunSlot.Slot1, GetEquippedGunId(GunSlot.Slot2));
        SetEquippedGun(GunSlot.Slot2, collectId);
    }

    public void TryGun(int gunId)
    {
        List<int> trying = new List<int>(currentTryingGunIds);
        // A gun already on trial is neither added to storage again nor listed twice.
        if(trying.Contains(gunId) == false)
        {
            AddGun(gunId);
            trying.Add(gunId);
            currentTryingGunIds = trying.ToArray();
        }
    }

    public void RemoveTryingGun(int gunId)
    {
        List<int> trying = new List<int>(currentTryingGunIds);
        if(trying.Contains(gunId))
        {
            trying.Remove(gunId);
            currentTryingGunIds = trying.ToArray();
            // Only IDs on the trial list reach RemoveGun, so guns the player keeps are not removed
            // through this path.
            RemoveGun(gunId);
        }
    }

    public Guns.GunCollectedData[] GetAllCollectedGuns()
    {
        List<Guns.GunCollectedData> result = new List<Guns.GunCollectedData>();
        for(int i = 0; i < gunStorage.Length; ++i)
        {
            if(IsTryingGun(gunStorage[i].GunId) == false)
            {
                result.Add(gunStorage[i]);
            }
        }

        return result.ToArray();
    }

    public Guns.GunCollectedData[] GetAllEquippedGuns()
    {
        return new Guns.GunCollectedData[]{
            GetEquippedGun(GunSlot.Slot1),
            GetEquippedGun(GunSlot.Slot2)
        };
    }

    public Guns.GunCollectedData GetEquippedGun(GunSlot slot)
    {
        int gunId = GetEquippedGunId(slot);
        return GetGunById(gunId);
    }

    public int[] GetAllEquippedGunIds()
    {
        // Returns the stored array itself, not a copy.
        return currentEquippedGunIds;
    }

    public int GetEquippedGunId(GunSlot slot)
    {
        return currentEquippedGunIds[(int)slot];
    }

    public Guns.GunCollectedData GetGunById(int collectId)
    {
        for(int i = 0; i < gunStorage.Length; ++i)
        {
            if(gunStorage[i].CollectId == collectId)
            {
                return gunStorage[i];
            }
        }

        return null;
    }

    public bool IsTryingGun(int gunId)
    {
        for(int i = 0; i < currentTryingGunIds.Length; ++i)
        {
            if(currentTryingGunIds[i] == gunId)
            {
                return true;
            }
        }

        return false;
    }

    private void SetEquippedGun(GunSlot slot, int gunId)
    {
        currentEquippedGunIds[(int)slot] = gunId;
    }

    private void RemoveGun(int gunId)
    {
        //remove from storage
        List<Guns.GunCollectedData> newStorage = new List<Guns.GunCollectedData>(gunStorage);
        // List.Remove takes out the first matching entry; when GetGunById finds nothing, it passes
        // null and the list stays as it was.
        newStorage.Remove(GetGunById(gunId));
        this.gunStorage = newStorage.ToArray();

        //remove from currentEquipped
        RemoveEquippedGun(gunId);
    }

    private void RemoveEquippedGun(int gunId)
    {
        // Each slot falls back to its own default ID only when it held the removed gun.
        if(GetEquippedGunId(GunSlot.Slot1) == gunId)
        {
            SetEquippedGun(GunSlot.Slot1, DEFAULT_GUN_ID_1);
        }

        if(GetEquippedGunId(GunSlot.Slot2) == gunId)
        {
            SetEquippedGun(GunSlot.Slot2, DEFAULT_GUN_ID_2);
        }
    }
}
