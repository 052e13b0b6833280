/*
 * Holds the subscription signboards parsed from JSON and finds one by id, by SKU, or the first
 * free one. Every lookup is a linear scan that returns the first match, so duplicate ids or SKUs
 * resolve to the earliest entry. boards has no initializer, so the data must supply it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SubcriptionConfig
{
    [SerializeField]
    public SignboardData[] boards;

    public SignboardData GetSignboard(int boardID)
    {
        for(int i = 0; i < boards.Length; i++)
        {
            if(boards[i].id == boardID)
            {
                return boards[i];
            }
        }

        return null;
    }

    public SignboardData GetBoardBySku(string sku)
    {
        for (int i = 0; i < boards.Length; i++)
        {
            if (boards[i].sku == sku)
            {
                return boards[i];
            }
        }

        return null;
    }

    public int GetFreeSignboardID()
    {
        for (int i = 0; i < boards.Length; i++)
        {
            // A price of zero or less counts as free. If no board qualifies, the method returns
            // -1.
            if (boards[i].price <= 0)
            {
                return boards[i].id;
            }
        }

        return -1;
    }
}

[System.Serializable]
public class SignboardData
{
    public int id;
    public string name;
    public string description;
    public float price;
    public string sku;
    public int targetLevel;
    public BoxElement[] rewards;
}
