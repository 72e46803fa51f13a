/*
 * Describes storage upgrade tiers read from the STORE_CAP_MONEY config string, whose items
 * alternate capacity and price. Both static methods rebuild the tier list on every call and
 * compare it with the player's current storage capacity from GameManager.gameLogic.
 * hasNextStoreHourse answers whether any tier is larger, and getNextStoreHourse returns the first
 * such tier or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreHourse {
    public int cap;
    public int money;
    //判断是否还有下一个仓储空间
    public static bool hasNextStoreHourse()
    {
        bool hasNexts = false;
        string stuff = PersistenceManager.getParamNullForConfig("STORE_CAP_MONEY");
        List<StoreHourse> list=new List<StoreHourse>();
        // Items are read in pairs, so the string needs an even count: 100,500 is one tier of
        // capacity 100 costing 500.
        string[] array = stuff.Split(',');
        for (int i = 0; i < array.Length; i+=2)
        {
            StoreHourse sh = new StoreHourse();
            sh.cap = int.Parse(array[i]);
            sh.money = int.Parse(array[i + 1]);
            list.Add(sh);
        }        
        if (list.Count > 0)
        {
            StoreHourse sh = null;
            for (int i = 0; i < list.Count; i++)
            {
                sh = list[i];
                // Returns true as soon as one tier exceeds the current capacity; a tier of equal
                // capacity does not count.
                if (GameManager.gameLogic.getPlayer().getStoreCapacity() < sh.cap)
                {
                    hasNexts = true;
                    break;
                }
            }            
        }
        return hasNexts;
    }
    /// <summary>
    /// 获取下一个可购买的仓储空间
    /// </summary>
    /// <returns></returns>
    public static StoreHourse getNextStoreHourse()
    {
        StoreHourse result = null;
        string stuff = PersistenceManager.getParamNullForConfig("STORE_CAP_MONEY");
        List<StoreHourse> list = new List<StoreHourse>();
        string[] array = stuff.Split(',');
        for (int i = 0; i < array.Length; i += 2)
        {
            StoreHourse sh = new StoreHourse();
            sh.cap = int.Parse(array[i]);
            sh.money = int.Parse(array[i + 1]);
            list.Add(sh);
        }        
        if (list.Count > 0)
        {
            StoreHourse sh = null;
            for (int i = 0; i < list.Count; i++)
            {
                sh = list[i];
                // Tiers are checked in config order, so the list must rise by capacity for the
                // first larger tier to be the next step: with 100,500,200,1500 and capacity 100,
                // the tier of 200 costing 1500 is returned.
                if (GameManager.gameLogic.getPlayer().getStoreCapacity() < sh.cap)
                {
                    result = sh;
                    break;
                }
            }            
        }
        return result;
    }
}
