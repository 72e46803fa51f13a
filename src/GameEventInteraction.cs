/*
 * Describes one outcome of a yes or no choice in an interaction event;
 * GameEvent.setGameEventInteraction fills it from a yes or no child node, and
 * GameEvent.getGameEventInteraction returns it. Its getters evaluate the raw rule strings once
 * through GameEvent.getPercentageInt against the current player and cache the results. getContent
 * and getContentNormal format the text the same way GameEvent does, including the deposit clamp
 * and the PLAYER_CASH_BASIC fallback for cash.
 */
using System;

using UnityEngine;

public class GameEventInteraction {
    /// <summary>
    /// The numbers match GameEvent.GAME_EVENT_TYPE, except that 3 is absent; an unrecognised type
    /// attribute leaves the field at 0, which is NORMAL.
    /// </summary>
    public enum GAME_EVENT_TYPE
    {
        NONE = -1,
        NORMAL = 0,
        GIVE_GOODS = 1,
        LOST_GOODS = 2,
        AD_INTERSTITIAL = 4,
        SHARE_APP = 5
    }

    public enum INTERACTION_TYPE
    {
        YES = 0,
        NO = 1
    }
    public string Title;
    public string Story;
    public string Cash_String;
    public string Health_String;
    public string Debt_String;
    public string Deposit_String;
    public string Pic;
    public string Audio;

    // 物品获得时用到的
    public int goodsID;
    /// <summary>
    /// A goods count for GIVE_GOODS, and a percentage of the first held goods for LOST_GOODS.
    /// </summary>
    public int number;
    public string Story2;

    public GAME_EVENT_TYPE gameEventType;
    /// <summary>
    /// Set by GameEvent.parseXML from the child node name: YES for yes and NO for no.
    /// </summary>
    public INTERACTION_TYPE interaction_type;
    /// <summary>
    /// Int32.MinValue marks a value not yet evaluated; each getter computes it once and keeps it.
    /// </summary>
    public int cash = Int32.MinValue;
    public int health = Int32.MinValue;
    public int debt = Int32.MinValue;
    public int deposit = Int32.MinValue;


    /// <summary>
    /// Evaluated against the configured PLAYER_CASH_BASIC when the player's cash is zero or
    /// negative.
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
            cash = GameEvent.getPercentageInt(tempCash, Cash_String);
        }
        return cash;
    }

    public int getHealth()
    {
        if (health == Int32.MinValue)
        {
            health = GameEvent.getPercentageInt(GameManager.gameLogic.getPlayer().getHealth(), Health_String);
        }
        return health;
    }

    public int getDebt()
    {
        if (debt == Int32.MinValue)
        {
            debt = GameEvent.getPercentageInt(GameManager.gameLogic.getPlayer().getDebt(), Debt_String);
        }
        return debt;
    }


    /// <summary>
    /// Clamped so the deposit cannot drop below zero: a deposit of 80 with a rule giving -200
    /// leaves a change of -80.
    /// </summary>
    public int getDeposit()
    {
        if (deposit == Int32.MinValue)
        {
            deposit = GameEvent.getPercentageInt(GameManager.gameLogic.getPlayer().getDeposit(), Deposit_String);
            if ((deposit + GameManager.gameLogic.getPlayer().getDeposit()) < 0)
            {
                deposit = -GameManager.gameLogic.getPlayer().getDeposit();
            }

        }
        return deposit;
    }

    /// <summary>
    /// Returns null when gameEventType is NONE. LOST_GOODS describes the first held goods with a
    /// floor of 1: an amount of 200 with number 25 gives 50.
    /// </summary>
    public String getContent()
    {
        String content = null;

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
                PlayerGoods pg = GameManager.gameLogic.getPlayer().ListGoods[0];
                int reduceAmount = (int)(pg.getAmount() * (number * 1.0f / 100));
                if (reduceAmount < 1)
                {
                    reduceAmount = 1;
                }
                content = (this.Story.Replace("$p1$", pg.Name));
                content = content.Replace("$p2$", "" + reduceAmount);
                content = content + string.Empty + getContentNormal();
            }
            else
            {
                content = this.Story2 + string.Empty + getContentNormal();
            }
        }

        return content;
    }

    /// <summary>
    /// Lists the nonzero health, cash, debt and deposit changes, separated by commas, with the debt
    /// tags swapped; returns null when all of them are zero.
    /// </summary>
    private String getContentNormal()
    {
        String normalContent = null;

        bool hasOutput = false;
        // The result of getDebtWithaddCash shifts both the shown cash and the shown debt.
        int iNewDebt = GameManager.gameLogic.getPlayer().getDebtWithaddCash(getCash());
        int iShowCash = getCash() + iNewDebt;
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
}
