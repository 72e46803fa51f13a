/*
 * Holds the trader's state. Cash, health, debt, savings and storage capacity are each kept only as
 * a string encoded by Util, decoded on every get, and read as 0 when nothing has been set. The add
 * methods read a value, adjust it, clamp it at zero (health also at 100) and write it back;
 * saveMoney and getMoneyFromBank move amounts between cash and savings through them. Holdings sit
 * in ListGoods as PlayerGoods: buying merges into an existing entry at an averaged price, and
 * selling or losing shrinks or removes an entry. Prices and catalogue lookups come from
 * GameManager.gameLogic.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class Player {
    /// <summary>
    /// Static, so every Player shares it, and each new Player resets it to null.
    /// </summary>
    public static string userName=null;
    /// <summary>
    /// 现金
    /// </summary>
    private string strCash;
    /// <summary>
    /// 健康
    /// </summary>
    private string strHealth;    

    /// <summary>
    /// 欠款
    /// </summary>
    private string strDebt;
    /// <summary>
    /// 货仓容量
    /// </summary>
    private string strStoreCapacity;
    /// <summary>
    /// 储蓄
    /// </summary>
    private string strDeposit;

    /// <summary>
    /// 玩家要购买的数量
    /// </summary>
    private int iWantBuyAmount;

    /// <summary>
    /// 玩家前一次购买的数量
    /// </summary>
    public int iPreWantBuyAmount;

    /// <summary>
    /// 玩家要售出的数量
    /// </summary>
    private int iWantSellAmount;

    public City currentCity;

    /// <summary>
    /// One PlayerGoods per goods Id: addGoods keeps Ids unique by merging, and the lookups below
    /// return the first match.
    /// </summary>
    public List<PlayerGoods> ListGoods = new List<PlayerGoods>();

    /// <summary>
    /// getWantBuyGoods looks this Id up in the game's goods catalogue.
    /// </summary>
    public int iWantBuyGoodsId = 1;//玩家要购买的商品id

    /// <summary>
    /// getWantSellGoods looks this Id up in ListGoods, not in the catalogue.
    /// </summary>
    public int iWantSellGoodsId = 1;//玩家要售卖的商品id

    public Player()
    {
        userName = null;
    }

    public void setCash(int cash)
    {
        strCash = Util.getEncryptDES_IntToString(cash);
    }
    public int getCash()
    {
        if (strCash == null)
        {
            return 0;
        }else{
            return Util.getDecryptDES_StringToInt(strCash);
        }
    }
    public void setHealth(int health)
    {
        strHealth = Util.getEncryptDES_IntToString(health);
    }
    public int getHealth()
    {
        if (strHealth == null)
        {
            return 0;
        }else{
            return Util.getDecryptDES_StringToInt(strHealth);
        }
    }
    public void setDebt(int debt)
    {
        strDebt = Util.getEncryptDES_IntToString(debt);
    }

    public int getDebt()
    {
        if (strDebt == null)
        {
            return 0;
        }
        else
        {
            return Util.getDecryptDES_StringToInt(strDebt);
        }
    }
    public void setDeposit(int Deposit)
    {
        strDeposit = Util.getEncryptDES_IntToString(Deposit);
    }

    public int getDeposit()
    {
        if (strDeposit == null)
        {
            return 0;
        }
        else
        {
            return Util.getDecryptDES_StringToInt(strDeposit);
        }
    }
    public void setStoreCapacity(int StoreCapacity)
    {
        strStoreCapacity = Util.getEncryptDES_IntToString(StoreCapacity);
    }

    public int getStoreCapacity()
    {
        if (strStoreCapacity == null)
        {
            return 0;
        }
        else
        {
            return Util.getDecryptDES_StringToInt(strStoreCapacity);
        }
    }
    /// <summary>
    /// 增加或减少现金
    /// 玩家income为正是 增加现金 为负时 减少现金
    /// </summary>
    /// <param name="number">玩家income</param>
    public void addCash(int number)
    {
        // A shortfall is dropped, not carried: cash 50 with number -80 ends at 0, and the missing
        // 30 is not added to debt here; getDebtWithaddCash computes that shortfall separately.
        int cash = getCash();
        cash += number;
        if (cash < 0)
        {//显示破产了
            cash = 0;
        }
        setCash(cash);
    }
    /// <summary>
    /// 计算如果减少了cash的值 欠款会增加多少
    /// </summary>
    /// <param name="cash"></param>
    /// <returns></returns>
    public int getDebtWithaddCash(int cash)
    {
        // Returns only the shortfall: cash 50 with an argument of -80 gives -30, which is returned
        // as 30; any sum of zero or more returns 0.
        int nowCash = getCash() + cash;
        if (nowCash < 0)
        {
          nowCash =  nowCash * -1;
        }else{
          nowCash=0;
        }
        return nowCash;
    }
    /// <summary>
    /// 增加或减少欠款
    /// </summary>
    /// <param name="number">玩家income</param>
    public void addDebt(int number)
    {
        // Paying back more than is owed clamps debt at 0; the surplus does not go back to cash.
        int debt = getDebt();
        debt += number;
        if (debt < 0)
        {
            debt = 0;
        }
        setDebt(debt);
    }
    /// <summary>
    /// 储蓄增加或减少
    /// </summary>
    /// <param name="number"></param>
    public void addDeposit(int number)
    {
        // Taking out more than is saved clamps the deposit at 0.
        int deposit = getDeposit();
        deposit += number;
        if (deposit < 0)
        {
            deposit = 0;
        }
        setDeposit(deposit);
    }
    /// <summary>
    /// 拿现金存来的钱
    /// </summary>
    /// <param name="money"></param>
    public void saveMoney(int money)
    {
        // Cash is reduced first, then savings rise by the same amount, and each step clamps on its
        // own.
        addCash(-money);
        addDeposit(money);
    }
    /// <summary>
    /// 玩家总现金值计算 现金+储蓄-欠款
    /// </summary>    
    public int getMoney()
    {
        // Net worth: cash 200, deposit 500 and debt 300 give 400. The result goes negative when
        // debt exceeds the other two, and held goods are not counted; getExistGoodsMoney values
        // them separately.
        int m=getCash()+getDeposit()-getDebt();
        return m;
    }
    /// <summary>
    /// 从银行拿现金出来
    /// </summary>
    /// <param name="money"></param>
    public void getMoneyFromBank(int money)
    {
        addDeposit(-money);
        addCash(money);
    }

    public void addHealth(int h)
    {
        // Health is kept within 0..100: 90 plus 25 stores 100, 10 minus 25 stores 0, and 0 makes
        // isAlive return false.
        int health = getHealth();
        health += h;
        if (health < 0)
        {
            health = 0;
        }else if (health > 100)
        {//健康不超过100
            health = 100;
        }
        setHealth(health);
    }

    public PlayerGoods getWantSellGoods()
    {
        // Returns the first holding whose Id equals iWantSellGoodsId, or null when none is held.
        PlayerGoods goods = null;
        foreach (PlayerGoods pg in ListGoods)
        {
            if (pg.Id == iWantSellGoodsId)
            {
                goods = pg;
                break;
            }
        }
        return goods;
    }
    public void setWantSellAmount(int amount)
    {
        iWantSellAmount = amount;
    }
    public int getWantSellAmount()
    {
        return iWantSellAmount;
    }
    public void soldGoods(PlayerGoods goods,int amount)
    {
        // The unit price comes from the Goods that getSellGoodsById returns, not from the
        // holding's own averaged price: a price of 40 times an amount of 5 adds 200 cash.
        Goods gs = GameManager.gameLogic.getSellGoodsById(goods.Id);
        int price=gs.getCurrentPrice()*amount;
        addCash(price);
        // Selling as many as are held, or more, removes the entry from ListGoods; otherwise the
        // count drops by amount.
        if (goods.getAmount() <= amount)
        {
            ListGoods.RemoveAt(getIndexFromPlayerGoods(goods.Id));
        }
        else
        {
            int leftAmount=goods.getAmount()-amount;
            goods.setAmount(leftAmount);                                            
        }
    }

    /// <summary>
    /// 失去一定数量的商品 有可能丢失该种类了 或 仅是丢了一定的个数
    /// </summary>
    /// <param name="goods"></param>
    /// <param name="amount"></param>
    public void lostGoods(PlayerGoods goods, int amount)
    {
        // Same removal rule as soldGoods, but no cash is paid.
        if (goods.getAmount() <= amount)
        {
            ListGoods.RemoveAt(getIndexFromPlayerGoods(goods.Id));
        }
        else
        {
            int leftAmount = goods.getAmount() - amount;
            goods.setAmount(leftAmount);
        }
    }


    public void setWantBuyAmount(int amount)
    {
        // Keeps the previous request in iPreWantBuyAmount before overwriting it, so the last two
        // amounts are always available.
        iPreWantBuyAmount = iWantBuyAmount;
        iWantBuyAmount = amount;
    }
    public int getWantBuyAmount()
    {
        return iWantBuyAmount;
    }
    /// <summary>
    /// 获取玩家当前需要购买的物品
    /// </summary>
    /// <returns></returns>
    public Goods getWantBuyGoods()
    {
        Goods goods = null;
        goods = GameManager.gameLogic.getGoodsById(GameManager.gameLogic.ListGoods, iWantBuyGoodsId);
        return goods;
    }
    /// <summary>
    /// 获取当前玩家已经持有物品的容量 已拥有物品之和
    /// </summary>
    /// <returns></returns>
    public int getExistGoodsCapacity()
    {
        // Counts units, not kinds: 3 of one goods and 4 of another use 7 of the storage capacity.
        int capacity = 0;
        foreach (PlayerGoods pg in ListGoods)
        {            
            capacity += pg.getAmount();
        }
        return capacity;
    }
    /// <summary>
    /// 剩余可买商品容量 buyscroller专属
    /// </summary>
    /// <returns></returns>
    public int remainGoodsCapacity()
    {
        // Capacity 100 with 70 units held leaves 30.
        return getStoreCapacity()-getExistGoodsCapacity();
    }
    public int canBuyGoodsAmountUseForBuyScroller(int goodsId)
    {
        // Cash limits the amount first and storage second: if cash allows 50 but capacity 100
        // already holds 70, the result is capped at 30.
        int amount = canBuyGoodsAmount(goodsId);
        if (amount + getExistGoodsCapacity() > getStoreCapacity())
        {
            amount = getStoreCapacity() - getExistGoodsCapacity();
        }
        return amount;
    }
    /// <summary>
    /// 获取玩家当前 可购买商品的数量 以玩家现金量除以该商品的现价所得的商数
    /// </summary>
    /// <returns></returns>
    public int canBuyGoodsAmount(int goodsId)
    {
        Goods goods = GameManager.gameLogic.getGoodsById(GameManager.gameLogic.ListGoods, goodsId);
        // Integer division floors, so cash 250 at price 60 allows 4. getCurrentPrice is 0 until a
        // price has been generated, so the goods needs a price before this call.
        int result = getCash() / GameManager.gameLogic.getGoodsById(GameManager.gameLogic.ListGoods, goodsId).getCurrentPrice();
        return result;
    }
    /// <summary>
    /// 购买商品 添加在货仓中
    /// </summary>
    /// <param name="iamount"></param>
    public void addGoods(Goods g, int iamount)
    {
        PlayerGoods pg = null;
        // A new Id gets its own PlayerGoods, copied from the catalogue Goods at that Goods'
        // current price.
        if (!isExistGoods(g.Id))
        {
            pg = PlayerGoods.getPlayerGoodsByGoods(g, iamount);
            ListGoods.Add(pg);
        }
        else
        {
            pg = getGoodsById(g.Id);
            int allAmount = pg.getAmount() + iamount;
            // Merging averages cost by units with integer division: 10 held at 50 plus 5 bought at
            // 80 gives 900 / 15 = 60 as the price for all 15 units.
            int PriceAll = pg.getAmount() * pg.getCurrentPrice() + g.getCurrentPrice() * iamount;
            int AvgPrice = PriceAll / allAmount;
            int tmp = pg.getAmount() + iamount;
            pg.setAmount(tmp);
            pg.setCurrentPrice(AvgPrice);
        }
    }
    //从xml/string 中获取货物信息
    public static List<PlayerGoods> getListGoodsFromXml(string xml)
    {
        List<PlayerGoods> myList = new List<PlayerGoods>();
        XmlDocument xd = new XmlDocument();
        xd.LoadXml(xml);
        // Expects the layout that getXmlFromListGoods writes: a Root element whose children each
        // carry id, name, amount, price and currentPrice.
        XmlNode root = xd.SelectSingleNode("Root");

        XmlNodeList nodeList = root.ChildNodes;
        foreach (XmlNode node in nodeList)
        {
            //初始化 物品
            PlayerGoods goods = new PlayerGoods();
            goods.Id = int.Parse(node.Attributes["id"].Value);

            goods.Name = node.Attributes["name"].Value;
            goods.setAmount(int.Parse(node.Attributes["amount"].Value));
            goods.Price = int.Parse(node.Attributes["price"].Value);
            // The saved currentPrice is the averaged purchase price and is restored as is; the
            // wave lists are not saved, so they stay null on loaded entries.
            goods.setCurrentPrice(int.Parse(node.Attributes["currentPrice"].Value));                 
            myList.Add(goods);
        }
        return myList;
    }
    /// <summary>
    /// 通过list获取xm字符串
    /// </summary>
    /// <param name="ListGoods"></param>
    /// <returns></returns>
    public static string getXmlFromListGoods(List<PlayerGoods> ListGoods)
    {
        // Writes one goods element per holding with the five attributes that getListGoodsFromXml
        // reads; an empty list gives an empty Root.
        string strXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Root name=\"user_goods\">";
        foreach (PlayerGoods p in ListGoods)
        {
            strXml += "<goods ";

            strXml += "name=\"" + p.Name + "\"  ";
            strXml += "id=\"" + p.Id + "\"  ";
            strXml += "price=\"" + p.Price + "\"  ";
            strXml += "currentPrice=\"" + p.getCurrentPrice()   + "\"  ";
            strXml += "amount=\"" + p.getAmount()   + "\"  ";

            strXml += "></goods>";

        }
        strXml += "</Root>";
        return strXml;
    }
    /// <summary>
    /// 从玩家拥有物品 中获取物品
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public PlayerGoods getGoodsById(int gid)
    {
        PlayerGoods goods = null;
        // Returns the first entry with that Id, or null when nothing matches or the list is null.
        if (ListGoods != null)
        {
            foreach (PlayerGoods g in ListGoods)
            {
                if (g.Id == gid)
                {
                    goods = g;
                    break;
                }
            }
        }
        return goods;
    }
    public int getIndexFromPlayerGoods(int gid)
    {
        // Stays -1 when the Id is not held.
        int result=-1;
        for (int i = 0; i < ListGoods.Count; i++)
        {
            if (ListGoods[i].Id == gid)
            {
                result = i;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// 玩家拥有物品列表中，是否存在该物品
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public bool isExistGoods(int gid)
    {
        if (ListGoods != null)
        {
            foreach (PlayerGoods g in ListGoods)
            {
                if (g.Id == gid)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public int getExistGoodsMoney()
    {
        int money = 0;
        foreach (PlayerGoods g in ListGoods)
        {
            // Values holdings at their stored averaged purchase price, not at the catalogue's
            // current prices.
            money += g.getAmount() * g.getCurrentPrice();
        }
        return money;
    }

    public bool isAlive()
    {
        // Health at 0 counts as dead; addHealth never lets health fall below 0.
        if (getHealth() <= 0)
        {
            return false;
        }
        return true;
    }
}
