/*
 * Confirms a sale of the player's chosen goods, and only goods in today's trade id list can be
 * sold. The amount from Label_BuySell_Sell_Amount is clamped between zero and the held amount,
 * then stored on the player. A positive amount builds a dialog with purchase price, market price,
 * sales and profit, sells the goods, then shows the dialog. A zero amount or an untraded id shows
 * a warning instead.
 */
using UnityEngine;
using System;

public class BuySell_Sell_Accept_Action : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnClick(){
		if(GameManager.gameLogic.listTradeGoodsId.Contains(GameManager.gameLogic.getPlayer().iWantSellGoodsId)){
	        // Example: a label of 12 while holding 8 sells 8, and a label of -3 becomes 0 and hits
	        // the zero warning.
	        int sellAmount = int.Parse(GameObject.Find("Label_BuySell_Sell_Amount").GetComponent<UILabel>().text);
	        if (sellAmount < 0)
	        {
	            sellAmount = 0;
	        }
	        PlayerGoods playerGoods = GameManager.gameLogic.getPlayer().getWantSellGoods();
	        if (sellAmount > playerGoods.getAmount())
	        {
	            sellAmount = playerGoods.getAmount();
	        }
	        GameManager.gameLogic.getPlayer().setWantSellAmount(sellAmount);
	        if (GameManager.gameLogic.getPlayer().getWantSellAmount() > 0) {
	            PlayerGoods goods = GameManager.gameLogic.getPlayer().getWantSellGoods();
	            // The market price comes from getSellGoodsById, while the player's PlayerGoods
	            // price is shown as the purchase price.
	            Goods sellGoodsToday = GameManager.gameLogic.getSellGoodsById(goods.Id); 
	            Dialog dialog = new Dialog();
	            dialog.title = PersistenceManager.getParamNullForConfig("WORD_SELL");
	            dialog.content = "[33FF08]" + PersistenceManager.getParamNullForConfig("WORD_SELL_GOODS") + "[-]:[FAFF52]" + goods.Name + "[-]" +
	                                     "\n[33FF08]" + PersistenceManager.getParamNullForConfig("WORD_PURCHASE_PRICE") + "[-]:[FAFF52]" + goods.getCurrentPrice() + "[-]" +
	                                     "\n[33FF08]" + PersistenceManager.getParamNullForConfig("WORD_MARKET_PRICE") + "[-]:[FAFF52]" + sellGoodsToday.getCurrentPrice() + "[-]" +
	                                     "\n[33FF08]" + PersistenceManager.getParamNullForConfig("WORD_AMOUNT") + "[-]:[FAFF52]" + GameManager.gameLogic.getPlayer().getWantSellAmount() + "[-]" +
	                                     "\n[33FF08]" + PersistenceManager.getParamNullForConfig("WORD_SALES") + "[-]:[FAFF52]" + sellGoodsToday.getCurrentPrice() * GameManager.gameLogic.getPlayer().getWantSellAmount() + "[-]" +
	                                     "\n[33FF08]" + PersistenceManager.getParamNullForConfig("WORD_PROFIT") + "[-]:";
	            // Profit is (market - purchase) * amount, e.g. (50 - 40) * 8 = 80 in green; an
	            // equal or lower market price shows zero or a loss in red.
	            if (sellGoodsToday.getCurrentPrice() > goods.getCurrentPrice())
	                dialog.content += "[00FF00]" + ((sellGoodsToday.getCurrentPrice() - goods.getCurrentPrice()) * GameManager.gameLogic.getPlayer().getWantSellAmount()) + "[-]";
	            else
	                dialog.content += "[FF0000]" + ((sellGoodsToday.getCurrentPrice() - goods.getCurrentPrice()) * GameManager.gameLogic.getPlayer().getWantSellAmount()) + "[-]";
	            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
	            // The dialog text is already built, so it reports the values from before SellGoods
	            // runs.
	            GameManager.gameLogic.SellGoods(GameManager.gameLogic.getPlayer().iWantSellGoodsId, GameManager.gameLogic.getPlayer().getWantSellAmount());
	            GameManager.gameLogic.addDialogQueueAndShow(dialog);
	            GameManager.audioManager.playAudioEffectByPath("Data/common/sell");
	        }
			else
			{
				Dialog dialog = new Dialog();
	            dialog.title = PersistenceManager.getParamNullForConfig("WORD_SELL");
	            dialog.content = PersistenceManager.getParamNullForConfig("WORD_SELL_ZERO_WARING"); 
	            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
	          	GameManager.gameLogic.addDialogQueueAndShow(dialog);
			}
		}else{
			// The goods are not on today's market, so nothing is parsed or sold. Unlike the zero
			// warning, this branch also plays a sound.
			Dialog dialog = new Dialog();
            dialog.title = PersistenceManager.getParamNullForConfig("WORD_SELL");
            dialog.content = PersistenceManager.getParamNullForConfig("WORD_NO_GOODS_MARKET_CONTENT");
            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
          	GameManager.gameLogic.addDialogQueueAndShow(dialog);
		  	GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_NO_GOODS_MARKET"));
		}
    }
}
