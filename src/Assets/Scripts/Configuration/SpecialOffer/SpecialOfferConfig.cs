/*
 * Defines a ScriptableObject asset that lists special offer packs, each with store SKUs, a price,
 * box ids and typed item quantities.
 */
using System;
using UnityEngine;

namespace SpecialOffer
{
    [System.Serializable]
    public class SpecialOfferConfig : ScriptableObject
    {
        public SpecialOfferPack[] packs;
    }

    [System.Serializable]
    public class SpecialOfferPack
    {
        public int id;
        public string name;
        public string sku;
        public string shopSku;
        public float price;
        public int[] boxIds;
        public ItemOffer[] items;
        /// <summary>
        /// The targeting and expiry fields start at -1 when nothing else is assigned.
        /// </summary>
        public int targetLevel = -1;
        public int targetPack = -1;
        public int targetHourOfTheDay = -1;
        public int existTimeByHour = -1;
        public int expiryAtLevel = -1;
    }

    [System.Serializable]
    public class ItemOffer
    {
        public ItemType type;
        public int quantity;
    }
}
