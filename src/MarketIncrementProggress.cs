/*
 * Rolls back a market-share change on creation and then pays it back into GameManager's
 * MarketShareIncrement in shrinking steps. The constructor records after minus before for every
 * market, region and demography, and subtracts that from the global increment. Each
 * incrementproggress call moves part of the remainder back, and isdone turns true once nothing is
 * left. marketincrement and regionincrement are the nested arrays that hold these values.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class MarketIncrementProggress
{
    marketincrement[] totalmarketincrement;
    public MarketIncrementProggress(marketincrement[] marketbefore,marketincrement[] marketafter)
    {
        totalmarketincrement = new marketincrement[marketbefore.Length];
        for (int i = 0; i < totalmarketincrement.Length; i++)
        {
            // Every entry takes its region and demography counts from marketbefore[0]. So
            // marketbefore must be non-empty, all markets must share that shape, and marketafter
            // must be at least as large.
            totalmarketincrement[i] = new marketincrement(marketbefore[0].regionincrement.Length, marketbefore[0].regionincrement[0].demographyincrement.Length);
        }
        for (int i = 0; i < marketbefore.Length; i++)
        {
            for (int j = 0; j < marketbefore[i].regionincrement.Length; j++)
            {
                for (int k = 0; k < marketbefore[i].regionincrement[j].demographyincrement.Length; k++)
                {
                    totalmarketincrement[i].regionincrement[j].demographyincrement[k] = marketafter[i].regionincrement[j].demographyincrement[k] - marketbefore[i].regionincrement[j].demographyincrement[k];
                    GameManager.GameInstance.MarketShareIncrement[i].regionincrement[j].demographyincrement[k] -= totalmarketincrement[i].regionincrement[j].demographyincrement[k];
                }
            }
        }
    }
    void Start()
    {
        
    }
    public void incrementproggress()
    {
        for (int i = 0; i < totalmarketincrement.Length; i++)
        {
            for (int j = 0; j < totalmarketincrement[i].regionincrement.Length; j++)
            {
                for (int k = 0; k < totalmarketincrement[i].regionincrement[j].demographyincrement.Length; k++)
                {
                    // Half the remainder moves each call until half falls below 0.01, then the
                    // rest moves at once and leaves exactly zero. A remainder of 0.1 moves 0.05,
                    // 0.025, 0.0125 and then 0.0125, reaching zero after four calls.
                    float increment = totalmarketincrement[i].regionincrement[j].demographyincrement[k]/2;
                    if(Mathf.Abs(increment) < 0.01f)
                    {
                        increment = totalmarketincrement[i].regionincrement[j].demographyincrement[k];
                    }
                    totalmarketincrement[i].regionincrement[j].demographyincrement[k] -= increment;
                    GameManager.GameInstance.MarketShareIncrement[i].regionincrement[j].demographyincrement[k] += increment;
                }
            }
        }
    }
    public bool isdone()
    {
        // Any remainder not yet paid back, a rise or a drop, counts as pending.
        return !totalmarketincrement.Any(x => x.regionincrement.Any(d => d.demographyincrement.Any(f => f != 0)));
    }
    void Update()
    {
        
    }
}

[Serializable]
public class marketincrement
{
    public regionincrement[] regionincrement;
    public marketincrement(int region = 0, int demo = 0)
    {
        this.regionincrement = new regionincrement[region];
        for (int i = 0; i < region; i++)
        {
            this.regionincrement[i] = new regionincrement(demo);
        }
    }
}

[Serializable]
public class regionincrement
{
    public float[] demographyincrement;
    public regionincrement(int demo = 0)
    {
        demographyincrement = new float[demo];
    }
}
