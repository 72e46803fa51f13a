/*
 * A ranking row with money, health, reputation and device fields, plus the rule that maps final
 * money to a reputation title. getRankingMs reads one comma-separated config string for living
 * players or another for dead ones, parses it into money/title pairs and picks a title.
 */
using UnityEngine;
using System.Collections.Generic;

public class Ranking : MonoBehaviour {
    public int ID;
    public int MONEY;
    public int HEALTH;
    public int REPUTATION;
    public string REPUTATION_NAME;
    public string DEVICE_ID;
    public string NAME;
    public bool isMe;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 返回明声
    /// </summary>
    /// <param name="alive"></param>
    /// <param name="money"></param>
    /// <returns></returns>
    public static string getRankingMs(bool alive,int money)
    {
        // Kept when the config list is empty.
        string msName= "天朝屁民";
        List<MoneyAndMs> list;
        if(alive){
           string stuff = PersistenceManager.getParamNullForConfig("RANKING_MINGSHENG_LIVE");
           list = getListMS(stuff);
        }else{
            string stuff = PersistenceManager.getParamNullForConfig("RANKING_MINGSHENG_DEAD");
            list = getListMS(stuff);            
        }
        // Scans from the end and takes the first pair whose threshold the money reaches, so the
        // list must be in rising money order. With 0,A,1000,B,5000,C and money 3000 the result is
        // B; money below every threshold falls back to the first title.
        if (list.Count > 0)
        {
            msName = list[0].ms;
            MoneyAndMs mam = null;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                mam = list[i];
                if (money >= mam.money)
                {
                    msName = mam.ms;
                    break;
                }
            }
        }
        return msName;
        
    }
    private static List<MoneyAndMs> getListMS(string stuff)
    {
        List<MoneyAndMs> list=new List<MoneyAndMs>();
        // Items alternate money and title, so the string needs an even count: 0,A,1000,B gives two
        // pairs.
        string[] array=stuff.Split(',');
        for (int i = 0; i < array.Length; i+=2)
        {
            MoneyAndMs mam = new MoneyAndMs();
            mam.money = int.Parse(array[i]);
            mam.ms = array[i + 1];
            list.Add(mam);           
        }         
        return list;
    }
}
class MoneyAndMs
{
    /// <summary>
    /// 名声
    /// </summary>
    public string ms;
    /// <summary>
    /// 名声对应的金钱标准
    /// </summary>
    public int money;
}
