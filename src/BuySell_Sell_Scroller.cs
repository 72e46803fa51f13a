/*
 * Maps the sell slider to an amount of the held goods, stores it as the wanted sale amount and
 * updates the labels. When the goods trade today, it shows sales and profit; otherwise the price
 * and cost labels both show the no-market text.
 */
using UnityEngine;
using System;

public class BuySell_Sell_Scroller : MonoBehaviour {

    public UISlider slider;
    public UILabel labelAmount;
    public UILabel labelCost;
	// Use this for initialization
	void Start ()
	{
        EventDelegate.Add(slider.onChange, OnScrollbarChange);
	}

    void OnScrollbarChange()
    {
        if (GameManager.gameLogic != null)
        {
            PlayerGoods playerGoods = GameManager.gameLogic.getPlayer().getWantSellGoods();
            // Truncated, so 0.34 of 10 held gives 3.
            int sellAmount = (int)(playerGoods.getAmount() * slider.value);
            labelAmount.text = sellAmount.ToString();
            GameManager.gameLogic.getPlayer().setWantSellAmount(sellAmount);
			
			// The amount is stored before this check, so goods with no market still keep the
			// slider's amount as the wanted sale.
			if(GameManager.gameLogic.listTradeGoodsId.Contains(GameManager.gameLogic.getPlayer().iWantSellGoodsId)){
					
	            Goods goodsToday = GameManager.gameLogic.getSellGoodsById(GameManager.gameLogic.getPlayer().iWantSellGoodsId);
	            // Profit compares today's market price with the held goods' price, e.g. (30 - 35)
	            // * 4 = -20.
	            int earn = (goodsToday.getCurrentPrice() - playerGoods.getCurrentPrice()) * sellAmount;
	            // Only a strictly positive profit gets the green tag; a profit of zero shows in
	            // red like a loss.
	            if (earn > 0)
	            {
	                GameObject.Find("Label_Slider_BuySell_Cost").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_SALES") + ":" + goodsToday.getCurrentPrice() * sellAmount + "  " +
	                                                                                    PersistenceManager.getParamNullForConfig("WORD_PROFIT") + ":[00D200]" + earn + "[-]";
	            }
	            else
	            {
	                GameObject.Find("Label_Slider_BuySell_Cost").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_SALES") + ":" + goodsToday.getCurrentPrice() * sellAmount + "  " + 
	                                                                                    PersistenceManager.getParamNullForConfig("WORD_PROFIT") + ":[FF0000]" + earn + "[-]";
	            } 
			}else{ 
				GameObject.Find("Label_BuySell_Sell_Goods_Price_Value").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_NO_GOODS_MARKET");
				GameObject.Find("Label_Slider_BuySell_Cost").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_NO_GOODS_MARKET");
			}
        }  
    }   
}
