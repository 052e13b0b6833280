/*
 * A serializable pair of item type and count; the SerializeField fields let Unity save them, and
 * only Quantity can change after construction.
 */
using System;
using UnityEngine;

/// <summary>An item the player owns and how many.</summary>
[Serializable]
public class ItemCollectedData
{
    [SerializeField]
    private ItemType type;

    [SerializeField]
    private int quantity;

    public ItemCollectedData(ItemType type, int quantity)
    {
        this.type = type;
        this.quantity = quantity;
    }

    public ItemType Type
    {
        get { return this.type; }
    }

    public int Quantity
    {
        get { return this.quantity; }
        set { this.quantity = value; }
    }
}
