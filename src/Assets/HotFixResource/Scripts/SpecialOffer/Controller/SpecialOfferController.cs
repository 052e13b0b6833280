/*
 * Picks, tracks and saves one active special offer pack. Progress is loaded from a file under
 * persistentDataPath in Awake and saved after every change. GetCurrentPack returns the active pack
 * until it expires. It then deactivates it and, once the calendar day has moved past the last
 * activation, activates a random pack that passes every availability check. ClaimPack records the
 * id, so that pack is not offered again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ApplicationCore.Singletons;
using GlobalData;
using PlayerData;
using UnityEngine;

namespace SpecialOffer
{
    public class SpecialOfferController : ApplicationCore.Singletons.SingletonMonoBehaviour<SpecialOfferController>
    {
        [SerializeField]
        private SpecialOfferConfig config;
        /// <summary>
        /// currentPackId -1 marks no active pack, as set by the constructor, DeactivatePack and
        /// ClaimPack.
        /// </summary>
        private SpecialOfferProgress progress;

        private const string SAVE_FILE_NAME = "SpecialOffer.prog";

        public int Size
        {
            get
            {
                return config.packs.Length;
            }
        }

        public bool HasCurrentPack
        {
            get 
            {
                // Only positive ids count as an active pack.
                return progress.currentPackId > 0;
            }
        }

        public int CurrentPackId
        {
            get 
            {
                return progress.currentPackId;
            }
        }

        void Awake() 
        {
            LoadData();
        }

        private string GetSaveFileName()
        {
            return Application.persistentDataPath + "/" + SAVE_FILE_NAME;
        }

        private void SaveData()
        {
            Serializer.Serialize(progress, GetSaveFileName());
            Debug.Log("Saved special offer progress.");
        }

        private void LoadData()
        {
            // A missing file starts fresh progress with no active or claimed packs, and
            // activationTime keeps its default of 0.
            if (!File.Exists(GetSaveFileName()))
            {
                Debug.Log("Create new special offer progress.");
                progress = new SpecialOfferProgress();
            }
            else
            {
                progress = (SpecialOfferProgress)Serializer.Deserialize(GetSaveFileName(), typeof(SpecialOfferProgress));
                Debug.Log("Loaded special offer progress.");
            }
        }

        private SpecialOfferPack GetRandomAvailablePack()
        {
            // Allows one new offer per local calendar day: nothing is picked until today's date is
            // later than the date of the last activation.
            if (!IsNextDay())
            {
                return null;
            }
            List<SpecialOfferPack> availables = new List<SpecialOfferPack>();
            for (int i = 0; i < Size; i++)
            {
                if (IsPackAvailable(config.packs[i]))
                {
                    availables.Add(config.packs[i]);
                }
            }

            if (availables.Count > 0)
            {
                // With int bounds the max is excluded, so every index from 0 to Count-1 can be
                // chosen.
                return availables[UnityEngine.Random.Range(0, availables.Count)];
            }
            return null;
        }

        private bool IsPackAvailable(SpecialOfferPack pack)
        {
            // All four checks must pass, and && stops at the first failure, so the level lookup
            // runs only for unclaimed packs whose target pack matches.
            return !IsClaimed(pack)
                && IsMatchedTargetPack(pack)
                && IsMatchedTargetLevel(pack)
                && IsMatchHourOfTheDay(pack);
        }

        private bool IsClaimed(SpecialOfferPack pack)
        {
            for (int i = 0; i < progress.claimedPackIds.Length; i++)
            {
                if (pack.id == progress.claimedPackIds[i])
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsNextDay()
        {
            var activationDatetime = TimeUtilites.ConvertEpochTimeToDateTime(progress.activationTime);
            return System.DateTime.Now.Date > activationDatetime.Date;
        }

        private bool IsMatchHourOfTheDay(SpecialOfferPack pack)
        {
            System.DateTime currentDateTime = System.DateTime.Now;
            // Compares only the hour. Example: a target of 18 matches from 18:00 until midnight,
            // and a negative target always matches.
            return currentDateTime.Hour >= pack.targetHourOfTheDay;
        }

        private bool IsMatchedTargetPack(SpecialOfferPack pack)
        {
            // A targetPack below 0 means no prerequisite. Otherwise the pack with that id must
            // already be claimed, so a targetPack of 3 needs 3 in claimedPackIds.
            bool isMatched = pack.targetPack < 0 ? true : false;
            for (int i = 0; i < progress.claimedPackIds.Length; i++)
            {
                if (pack.targetPack == progress.claimedPackIds[i])
                {
                    isMatched = true;
                }
            }
            return isMatched;
        }

        private bool IsMatchedTargetLevel(SpecialOfferPack pack)
        {
            // A targetLevel below 0 means no level requirement. Otherwise that level's state must
            // be at least 1.
            bool isMatched = pack.targetLevel < 0 ? true : false;
            if (!isMatched)
            {
                int state = SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress.GetLevelState(pack.targetLevel);
                if (state >= 1)
                {
                    isMatched = true;
                }
            }
            return isMatched;
        }

        private bool IsPackExpiried(SpecialOfferPack pack)
        {
            // There is no activated pack
            if (progress.currentPackId < 0)
            {
                return false;
            }

            // Time expiry applies only to packs with a positive existTimeByHour, comparing the
            // stored expirationTime with TimeUtilites.GetCurrentTime.
            if (pack.existTimeByHour > 0)
            {
                long now = TimeUtilites.GetCurrentTime();
                if (progress.expirationTime < now)
                {
                    return true;
                }
            }

            // A pack also ends once expiryAtLevel reaches state 1 or more, whichever of the two
            // conditions comes first.
            if (pack.expiryAtLevel > 0)
            {
                int state = SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress.GetLevelState(pack.expiryAtLevel);
                if (state >= 1)
                {
                    return true;
                }
            }
            return false;
        }

        private long GetExpirationTime(SpecialOfferPack pack)
        {
            DateTime date = System.DateTime.Now;
            // Expiry counts from the start of today's target hour, not from now. Example: target
            // hour 18 with existTimeByHour 6 ends at 00:00 the next day. A negative target uses
            // the current hour, cut to its start.
            DateTime activationTime = new DateTime(date.Year, date.Month, date.Day, pack.targetHourOfTheDay < 0 ? date.Hour : pack.targetHourOfTheDay, 0, 0);
            DateTime expirationTime = activationTime.AddHours(pack.existTimeByHour);
           
            return (long)(expirationTime - TimeUtilites.EpochStart).TotalSeconds;
        }

        private long GetActivationTime(SpecialOfferPack pack)
        {
            DateTime date = System.DateTime.Now;
            // Stored so that IsNextDay can compare its date with today.
            DateTime activationTime = new DateTime(date.Year, date.Month, date.Day, pack.targetHourOfTheDay < 0 ? date.Hour : pack.targetHourOfTheDay, 0, 0);

            return (long)(activationTime - TimeUtilites.EpochStart).TotalSeconds;
        }

        /// <summary>
        /// Clears all progress, claimed packs included, and saves at once.
        /// </summary>
        public void Reset()
        {
            progress = new SpecialOfferProgress();
            SaveData();
        }

        public SpecialOfferPack[] GetAllPacks()
        {
            return config.packs;
        }

        public SpecialOfferPack GetPackByIndex(int index)
        {
            // Throws for an index outside 0 to Size-1.
            return config.packs[index];
        }

        public SpecialOfferPack GetPackById(int packId)
        {
            for (int i = 0; i < Size; i++)
            {
                if (config.packs[i].id == packId)
                {
                    return config.packs[i];
                }
            }
            return null;
        }

        public SpecialOfferPack GetPackByProductId(string productId)
        {
            for (int i = 0; i < Size; i++)
            {
                // A product id matches either the pack's sku or its shopSku, with packs checked in
                // config order.
                if (config.packs[i].sku.Equals(productId))
                {
                    return config.packs[i];
                }
                if (config.packs[i].shopSku.Equals(productId))
                {
                    return config.packs[i];
                }
            }
            return null;
        }

        public SpecialOfferPack GetCurrentPack()
        {
            // An expired pack is deactivated and falls through to picking a new one in the same
            // call.
            if (HasCurrentPack)
            {
                SpecialOfferPack currentPack = GetPackById(progress.currentPackId);
                if (IsPackExpiried(currentPack))
                {
                    DeactivatePack(progress.currentPackId);
                }
                else
                {
                    return currentPack;
                }
            }

            // This can be null when the day has not changed or no pack qualifies. ActivatePack
            // ignores null, so callers get null back.
            SpecialOfferPack newPack = GetRandomAvailablePack();
            ActivatePack(newPack);
            return newPack;
        }

        public void ActivatePack(SpecialOfferPack pack)
        {
            if (pack == null)
            {
                return;
            }

            progress.currentPackId = pack.id;
            progress.expirationTime = GetExpirationTime(pack);
            progress.activationTime = GetActivationTime(pack);
            SaveData();
        }

        public void DeactivatePack(int packId)
        {
            // activationTime is left as it is, so IsNextDay still blocks another offer until the
            // next day.
            progress.currentPackId = -1;
            progress.expirationTime = -1;
            SaveData();
        }

        public void ClaimPack(int packId)
        {
            // The given packId is appended without a duplicate check, and the active pack is
            // cleared as well.
            List<int> claimedIds = new List<int>(progress.claimedPackIds);
            claimedIds.Add(packId);
            progress.currentPackId = -1;
            progress.expirationTime = -1;
            progress.claimedPackIds = claimedIds.ToArray();
            SaveData();
        }

        public float GetRemainingTime()
        {
            if (HasCurrentPack)
            {
                SpecialOfferPack pack = GetPackById(progress.currentPackId);
                // Time left in GetCurrentTime's units. It goes negative once expired if
                // GetCurrentPack has not yet deactivated the pack.
                float remainTime = progress.expirationTime - TimeUtilites.GetCurrentTime();
                return remainTime;
            }
            return 0;
        }

        public static bool IsSpecialOfferProductId(string productId)
        {
            // Any id that contains "special." anywhere in the string counts.
            return productId.Contains("special.");
        }
    }
}


/// <summary>
/// The save format for SpecialOfferController. The constructor sets the -1 no-pack marker and an
/// empty claimed list, while activationTime starts at 0.
/// </summary>
[Serializable]
public class SpecialOfferProgress
{
    [SerializeField]
    public int currentPackId;
    [SerializeField]
    public long expirationTime;
    [SerializeField]
    public long activationTime;
    [SerializeField]
    public int[] claimedPackIds;

    public SpecialOfferProgress()
    {
        currentPackId = -1;
        expirationTime = -1;
        claimedPackIds = new int[] { };
    }
}
