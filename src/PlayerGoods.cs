/*
 * A held stack of one goods. It inherits Goods and adds an amount kept only as a Util-encoded
 * string, with getAmount returning 0 before setAmount runs. getPlayerGoodsByGoods copies a
 * catalogue Goods into a new holding, takes the catalogue's current price as the holding's price,
 * and shares, rather than copies, its wave lists.
 */
using UnityEngine;

public class PlayerGoods : Goods
{
    private string strAmount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 玩家具有某种货物后，可以动态改变货物獲得數量
    /// </summary>
    /// <param name="amount"></param>
    public void setAmount(int amount) { strAmount = Util.getEncryptDES_IntToString(amount); }
    /// <summary>
    /// 玩家具有某种货物后，可以动态改变货物獲得數量
    /// </summary>
    public int getAmount() {if (strAmount == null)
    {
        return 0;
    }else{
        return Util.getDecryptDES_StringToInt(strAmount);
    }    
    }
    public static PlayerGoods getPlayerGoodsByGoods(Goods g, int amount)
    {
        PlayerGoods pg = new PlayerGoods();
        pg.Id = g.Id;
        pg.setAmount(amount);        
        pg.setCurrentPrice(g.getCurrentPrice());
        pg.Price = g.Price;
        pg.ListGoodsBigWave = g.ListGoodsBigWave;
        pg.ListGoodsWave = g.ListGoodsWave;
        pg.Name = g.Name;
        return pg;
    }
}
