/*
 * Loads game events from XML and turns each one into display text and stat changes. parseXML
 * builds one GameEvent per child of Root and stores raw rule strings such as Cash_String. The
 * getters getCash, getHealth, getDebt and getDeposit evaluate those rules once against the current
 * player through getPercentageIntPlus and cache the result, so repeated calls return the same,
 * possibly random, amount. getContent and getContentNormal read those cached values to build the
 * story text with a colored summary of the changes. Interaction events instead carry yes and no
 * lists of GameEventInteraction, and getGameEventInteraction picks one of them at random.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

public class GameEvent {
    /// <summary>
    /// Set from the XML type attribute; parseXML never assigns NONE, and every value except
    /// INTERACTION has the same number as in GameEventInteraction.GAME_EVENT_TYPE.
    /// </summary>
    public enum GAME_EVENT_TYPE
    {
        NONE = -1,
        NORMAL = 0,
        GIVE_GOODS = 1,
        LOST_GOODS = 2,
        INTERACTION = 3,
        AD_INTERSTITIAL = 4,
        SHARE_APP = 5
    }
    public int ID;
    public string Title;
    public string Story;
    /// <summary>
    /// Raw change rules from XML, evaluated by getPercentageIntPlus: a plain integer, a percentage
    /// such as 10%, or a range such as 5%~20%, which may end with |goods and/or |left_min.
    /// </summary>
    public string Cash_String;
    public string Health_String;
    public string Debt_String;
    public string Deposit_String;
    public string Pic;
    public string Audio;
    public string Name;

    // 物品获得时用到的
    public int goodsID;
    /// <summary>
    /// For GIVE_GOODS it is compared with the remaining store capacity; for LOST_GOODS, getContent
    /// treats it as a percentage of the first held goods.
    /// </summary>
    public int number;

    /// <summary>
    /// Raw good_bad attribute; the value share marks the event for isShareEvent.
    /// </summary>
    public string good_bad_thing;

    /// <summary>
    /// Alternative text that LOST_GOODS uses when the player holds no goods.
    /// </summary>
    public string Story2;

    public GAME_EVENT_TYPE gameEventType;
    /// <summary>
    /// Int32.MinValue means not yet evaluated; each getter replaces it on its first call and keeps
    /// the result.
    /// </summary>
    public int cash=Int32.MinValue;
    public int health = Int32.MinValue;
    public int debt = Int32.MinValue;
    public int deposit = Int32.MinValue;


    public List<GameEventInteraction> listGeiYes;
    public List<GameEventInteraction> listGeiNo;

    /// <summary>
    /// When the player's cash is zero or negative, the rule is evaluated against the configured
    /// PLAYER_CASH_BASIC instead, so a percentage rule is never taken of a zero or negative cash.
    /// </summary>
    public int getCash()
    {
        if (cash == Int32.MinValue)
        {
            int tempCash = GameManager.gameLogic.getPlayer().getCash();
            if (tempCash <= 0)
            {
                tempCash = PersistenceManager.getParamIntNullForConfig("PLAYER_CASH_BASIC");
            }
            cash = getPercentageInt(tempCash, Cash_String);
        }
        return cash;
    }

    public int getHealth()
    {
        if (health == Int32.MinValue)
        {
            health = getPercentageInt(GameManager.gameLogic.getPlayer().getHealth(), Health_String);
        }
        return health;
    }

    public int getDebt()
    {
        if (debt == Int32.MinValue)
        {
            debt = getPercentageInt(GameManager.gameLogic.getPlayer().getDebt(), Debt_String);
        }
        return debt;
    }


    /// <summary>
    /// The result is clamped so that deposit plus change never goes below zero: with a deposit of
    /// 300 and a rule giving -500, the cached change becomes -300.
    /// </summary>
    public int getDeposit()
    {
        if (deposit == Int32.MinValue)
        {
            deposit = getPercentageInt(GameManager.gameLogic.getPlayer().getDeposit(), Deposit_String);
            if ((deposit + GameManager.gameLogic.getPlayer().getDeposit()) < 0)
            {
                deposit = -GameManager.gameLogic.getPlayer().getDeposit();
            }
            
        }
        return deposit;
    }

    void Start () {
	
	}
	
	void Update () {
	
	}


    /// <summary>
    /// Every attribute read must exist, because Value on a missing attribute throws
    /// NullReferenceException, and numeric attributes must parse, or int.Parse throws; either
    /// failure aborts the whole list.
    /// </summary>
    public static List<GameEvent> parseXML(string xml)
    {
        List<GameEvent> ret = new List<GameEvent>();
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);
        XmlNode xmlMain = xmlDoc.SelectSingleNode("Root");
        XmlNodeList nodes = xmlMain.ChildNodes;
        foreach (XmlNode node in nodes)
        {
            GameEvent eg = new GameEvent();
            
            String nodeType = node.Attributes["type"].Value.Trim();
            if (nodeType.Equals("normal"))
            {
                setGameEventParams(eg, node);
                eg.gameEventType = GAME_EVENT_TYPE.NORMAL;
            }else  if (nodeType.Equals("adv"))
            {
                setGameEventParams(eg, node);
                eg.gameEventType = GAME_EVENT_TYPE.AD_INTERSTITIAL;
            }
            else if (nodeType.Equals("share"))
            {
                setGameEventParams(eg, node);
                eg.gameEventType = GAME_EVENT_TYPE.SHARE_APP;
            }
            else if (nodeType.Equals("give_goods"))
            {
                setGameEventParams(eg, node);
                eg.gameEventType = GAME_EVENT_TYPE.GIVE_GOODS;
                eg.goodsID=int.Parse(node.Attributes["goodsid"].Value.Trim());
                eg.number=int.Parse(node.Attributes["number"].Value.Trim());
            }
            else if (nodeType.Equals("lost_goods"))
            {
                setGameEventParams(eg, node);
                eg.gameEventType = GAME_EVENT_TYPE.LOST_GOODS;
                eg.number = int.Parse(node.Attributes["number"].Value.Trim());
                eg.Story2 = node.Attributes["story2"].Value.Trim();
                eg.Story2 = Util.encodeContent(eg.Story2);
            }
            else if (nodeType.Equals("interaction"))
            {
                // Interaction events read no cash, health, debt or deposit rules; their effects
                // live in the yes and no children.
                eg.ID = int.Parse(node.Attributes["id"].Value);
                eg.Title = node.Attributes["title"].Value;
                eg.Story = node.Attributes["story"].Value;
                eg.Story = Util.encodeContent(eg.Story);
                eg.good_bad_thing = node.Attributes["good_bad"].Value.Trim();
                eg.Pic = node.Attributes["pic"].Value;
                eg.Audio = node.Attributes["audio"].Value;
                eg.Name = node.Attributes["name"].Value;

                eg.listGeiYes = new List<GameEventInteraction>();
                eg.listGeiNo = new List<GameEventInteraction>();

                eg.gameEventType = GAME_EVENT_TYPE.INTERACTION;
                // Each child is parsed before its name is checked, so every child needs the full
                // set of interaction attributes; children named anything other than yes or no are
                // then dropped.
                foreach (XmlNode n2 in node)
                {
                    GameEventInteraction gei = new GameEventInteraction();
                    setGameEventInteraction(gei, n2);
                    
                    if (n2.Name.Equals("yes"))
                    {
                        gei.interaction_type = GameEventInteraction.INTERACTION_TYPE.YES;
                        eg.listGeiYes.Add(gei);
                    }
                    else if (n2.Name.Equals("no"))
                    {
                        gei.interaction_type = GameEventInteraction.INTERACTION_TYPE.NO;
                        eg.listGeiNo.Add(gei);
                    }
                }
            }
            //分享事件处理
            if (eg.isShareEvent())
            { 
                // The check uses the good_bad attribute, not the type attribute, so any event
                // marked share is left out of the returned list while isActiveShare is false.
                if (!GameManager.shareManager.isActiveShare())
                {
                    Debug.Log("放弃分享事件加入:" + eg.Name);
                    continue;
                }
            }
            ret.Add(eg);
        }
        return ret;
    }

    /// <summary>
    /// Reads the attributes shared by every non-interaction type; the story text goes through
    /// Util.encodeContent before it is stored.
    /// </summary>
    private static void setGameEventParams(GameEvent eg, XmlNode node)
    {
        eg.ID = int.Parse(node.Attributes["id"].Value);
        eg.Title = node.Attributes["title"].Value;
        eg.Story = node.Attributes["story"].Value;
        eg.Story = Util.encodeContent(eg.Story);
        eg.good_bad_thing = node.Attributes["good_bad"].Value.Trim();
        eg.Pic = node.Attributes["pic"].Value;
        eg.Audio = node.Attributes["audio"].Value;
        eg.Name = node.Attributes["name"].Value;
        eg.Cash_String = node.Attributes["cash"].Value;
        eg.Health_String = node.Attributes["health"].Value;
        eg.Debt_String = node.Attributes["debt"].Value;
        eg.Deposit_String = node.Attributes["deposit"].Value;
    }

    /// <summary>
    /// An unrecognised type attribute leaves gameEventType at its default value 0, which is NORMAL;
    /// goodsid is read only for give_goods, and story2 only for lost_goods.
    /// </summary>
    private static void setGameEventInteraction(GameEventInteraction eg, XmlNode node)
    {
        eg.Title = node.Attributes["title"].Value;
        eg.Story = node.Attributes["story"].Value;
        eg.Story = Util.encodeContent(eg.Story);
        eg.Pic = node.Attributes["pic"].Value;
        eg.Audio = node.Attributes["audio"].Value;
        String type_content = node.Attributes["type"].Value;
        if (type_content.Equals("give_goods"))
        {
            eg.gameEventType = GameEventInteraction.GAME_EVENT_TYPE.GIVE_GOODS;
            eg.goodsID = int.Parse(node.Attributes["goodsid"].Value.Trim());
            eg.number = int.Parse(node.Attributes["number"].Value.Trim());
        }
        else if (type_content.Equals("lost_goods"))
        {
            eg.gameEventType = GameEventInteraction.GAME_EVENT_TYPE.LOST_GOODS;
            eg.number = int.Parse(node.Attributes["number"].Value.Trim());
            eg.Story2 = node.Attributes["story2"].Value.Trim();
            eg.Story2 = Util.encodeContent(eg.Story2);
        }
        else if (type_content.Equals("normal"))
        {
            eg.gameEventType = GameEventInteraction.GAME_EVENT_TYPE.NORMAL;
        }
        else if (type_content.Equals("adv"))
        {
            eg.gameEventType = GameEventInteraction.GAME_EVENT_TYPE.AD_INTERSTITIAL;
        }
        else if (type_content.Equals("share"))
        {
            eg.gameEventType = GameEventInteraction.GAME_EVENT_TYPE.SHARE_APP;
        }
        
        eg.Cash_String = node.Attributes["cash"].Value;
        eg.Health_String = node.Attributes["health"].Value;
        eg.Debt_String = node.Attributes["debt"].Value;
        eg.Deposit_String = node.Attributes["deposit"].Value;
    }

    /// <summary>
    /// Entry point that the getters of both event classes call; it forwards its arguments
    /// unchanged.
    /// </summary>
    public static int getPercentageInt(int iTargetNum, String param)
    {
            return getPercentageIntPlus(iTargetNum, param);
    }

    public static int getPercentageIntPlus(int iTargetNum, String param)
    {
       
        // An empty rule evaluates to 0.
        if (param.Equals(String.Empty))
        {
            param = "0";
        }
        bool isLeftMin = false;
        // Suffixes are found anywhere in the string but cut from its end by length, so |left_min
        // must come last, after |goods.
        if (param.IndexOf("|left_min") != -1)
        {
            param=param.Substring(0, param.Length - ("|left_min").Length);
            isLeftMin = true;
        }

        // Adds the player's goods value to the base before any percentage is taken: a base of
        // 1000, goods worth 500 and a rule of 10% give 150.
        if (param.IndexOf("|goods") != -1)
        {//总计物品价格
            param = param.Substring(0, param.Length - ("|goods").Length);
            iTargetNum = iTargetNum + GameManager.gameLogic.getPlayer().getExistGoodsMoney();
        }

        int  ret = 0;
        // Each bound is an absolute number or a percentage of the base, and Util.getRandomInt then
        // picks a value between them; any text after a second ~ is ignored. With a base of 1000,
        // the rule 10%~30% gives the bounds 100 and 300.
        if (param.IndexOf("~") != -1)
        {
            string[] arry = param.Split('~');
            int iMin,iMax,itemp;
            String minNumber = arry[0].Trim();
            String maxNumber = arry[1].Trim();
            if (minNumber.IndexOf("%") != -1)
            {
                minNumber = minNumber.Substring(0, minNumber.Length - 1);

                iMin = Util.float_to_int(int.Parse(minNumber) * 0.01f * iTargetNum);
            }
            else
            {
                iMin =  int.Parse(minNumber);
            }
            if (maxNumber.IndexOf("%") != -1)
            {
                maxNumber = maxNumber.Substring(0, maxNumber.Length - 1);
                iMax = Util.float_to_int(int.Parse(maxNumber) * 0.01f * iTargetNum);
            }
            else
            {
                iMax =  int.Parse(maxNumber);
            }
            // With |left_min, a minimum above the maximum pins both bounds to the minimum: a base
            // of 100 with 50~10% gives 50 and 10, so both become 50. Without the flag, the bounds
            // are swapped and the roll runs between 10 and 50.
            if (isLeftMin == true && iMin > iMax)
            {
                iMax = iMin;
            }
            if (iMax < iMin)
            {
                itemp = iMax;
                iMax = iMin;
                iMin = itemp;
            }
            ret = Util.getRandomInt(iMin, iMax);
        }
        else if (param.IndexOf("%") != -1)
        {
            // A single percentage of the base: 25% of 400 gives 100 after Util.float_to_int.
            String iCash = param.Substring(0, param.Length - 1);
            float percent = int.Parse(iCash) * 0.01f;
            float fTargetNum = iTargetNum * percent;
            ret = Util.float_to_int(fTargetNum);
        }
        else
        {
            // Any other rule must be a plain integer, or int.Parse throws FormatException.
            ret = int.Parse(param);
        }

        return ret;

    }
    /// <summary>
    /// INTERACTION and NONE match no branch and return null. Because the getters cache their
    /// values, later calls show the same amounts.
    /// </summary>
    public String getContent()
    {
        String content=null;
      
        if (this.gameEventType == GAME_EVENT_TYPE.NORMAL)
        {
            content = this.Story + string.Empty + getContentNormal();
        }
        else if (this.gameEventType == GAME_EVENT_TYPE.AD_INTERSTITIAL)
        {
            content = this.Story + string.Empty + getContentNormal();
        }
        else if (this.gameEventType == GAME_EVENT_TYPE.SHARE_APP)
        {
            content = this.Story + string.Empty + getContentNormal();
        }
        else if (this.gameEventType == GAME_EVENT_TYPE.GIVE_GOODS)
        {
            // When number exceeds remainGoodsCapacity, the configured no-capacity notice is
            // appended after a period.
            if (number <= GameManager.gameLogic.getPlayer().remainGoodsCapacity())
            {//货物可以背包下
                content = this.Story + string.Empty + getContentNormal();
            }
            else
            {//货物不可以背包下
                content = this.Story + string.Empty + getContentNormal() + "." + PersistenceManager.getParamNullForConfig("WORD_NOT_STORE_CAPACITY_FOR_GIVE");
            }
        }
        else if (this.gameEventType == GAME_EVENT_TYPE.LOST_GOODS)
        {
            if (GameManager.gameLogic.getPlayer().ListGoods.Count >= 1)
            {//你还有东西
                PlayerGoods pg=GameManager.gameLogic.getPlayer().ListGoods[0];
                // Only the first held goods entry is used. The reduction is number percent of its
                // amount, truncated, with a floor of 1: an amount of 30 with number 10 gives 3,
                // while an amount of 5 with number 10 gives 0.5, which truncates to 0 and is
                // raised to 1.
                int reduceAmount = (int)(pg.getAmount() * ( number *1.0f / 100));
                if (reduceAmount < 1) {
                    reduceAmount = 1;
                }
                
                // $p1$ in the story takes the goods name and $p2$ takes the computed amount.
                content = (this.Story.Replace("$p1$",pg.Name));
                content = content.Replace("$p2$", "" + reduceAmount);
                content = content + string.Empty + getContentNormal();
            }
            else {
                content = this.Story2 + string.Empty + getContentNormal();
            }
        }

        return content;
    }

    /// <summary>
    /// Lists the nonzero changes in the order health, cash, debt, deposit, separated by commas,
    /// each with its configured label and a bracketed color tag closed by [-]. normalContent starts
    /// as null, and C# concatenation treats null as empty; if every change is zero the method
    /// returns null, which the callers' concatenation also treats as empty.
    /// </summary>
    private String getContentNormal()
    {
        String normalContent = null;

        bool hasOutput = false;
        // The value that getDebtWithaddCash returns for this cash change is added to both the
        // shown cash and the shown debt, so the displayed figures can differ from getCash and
        // getDebt.
        int iNewDebt=GameManager.gameLogic.getPlayer().getDebtWithaddCash(getCash());
        int iShowCash = getCash()+iNewDebt;
        int iShowDebt = getDebt() + iNewDebt;

        if (this.getHealth() != 0)
        {
            if (hasOutput)
            {
                normalContent = normalContent + ",";
            }
            normalContent = normalContent + PersistenceManager.getParamNullForConfig("WORD_HEALTH");
            if (this.getHealth() > 0)
            {
                normalContent = normalContent + "[00FF00]+" + this.getHealth() + "[-]";
            }
            else
            {
                normalContent = normalContent + "[FF0000]" + getHealth() + "[-]";
            }


            hasOutput = true;
        }


        if (iShowCash != 0)
        {
            if (hasOutput)
            {
                normalContent = normalContent + ",";
            }
            normalContent = normalContent + PersistenceManager.getParamNullForConfig("WORD_CASH");
            if (iShowCash > 0)
            {
                normalContent = normalContent + "[00FF00]+" + iShowCash + "[-]";
            }
            else
            {
                normalContent = normalContent + "[FF0000]" + iShowCash + "[-]";
            }
            hasOutput = true;
        }
        if (iShowDebt != 0)
        {
            if (hasOutput)
            {
                normalContent = normalContent + ",";
            }
            normalContent = normalContent + PersistenceManager.getParamNullForConfig("WORD_DEBT");
            // Debt swaps the two tags: a rise uses the tag that marks losses elsewhere, and a fall
            // uses the tag for gains.
            if (iShowDebt > 0)
            {
                normalContent = normalContent + "[FF0000]+" + iShowDebt + "[-]";
            }
            else
            {
                normalContent = normalContent + "[00FF00]" + iShowDebt + "[-]";
            }
            hasOutput = true;
        }
        if (this.getDeposit() != 0)
        {
            if (hasOutput)
            {
                normalContent = normalContent + ",";
            }
            normalContent = normalContent + PersistenceManager.getParamNullForConfig("WORD_BANK_DEPOSIT");
            // getDeposit is nonzero here, so this branch is reached only for negative values.
            if (this.getDeposit() <= 0)
            {
                normalContent = normalContent + "[FF0000]" + getDeposit() + "[-]";
            }
            else
            {
                normalContent = normalContent + "[00FF00]+" + getDeposit() + "[-]";
            }
        }

        return normalContent;
    }

    /// <summary>
    /// The index comes from Util.getRandomInt(0, Count) on the chosen list; only INTERACTION events
    /// get these lists, so on other events they are null.
    /// </summary>
    public GameEventInteraction getGameEventInteraction(Boolean isYes) {
        GameEventInteraction ret=null;
        if (isYes)
        {
            int random=Util.getRandomInt(0, this.listGeiYes.Count);
            ret= this.listGeiYes[random];
        }
        else {
            int random = Util.getRandomInt(0, this.listGeiNo.Count);
            ret = this.listGeiNo[random];
        }
        return ret;
    }

    /// <summary>
    /// Relies on good_bad_thing being set, which parseXML does for every recognised type.
    /// </summary>
    public Boolean isShareEvent() {
        if (good_bad_thing.Equals("share")) {
            return true;
        }
        return false;
    }
}
