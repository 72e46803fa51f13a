/*
 * Confirms a purchase of the goods whose id is stored on the player. It reads the amount from
 * Label_BuySell_Buy_Amount and stores it as the wanted amount. It then checks, in order, cash
 * against cost, storage capacity, and a positive amount before buying. Every branch reloads the
 * buy panel and queues one result dialog.
 */
using UnityEngine;

public class BuySell_Buy_Accept_Action : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {

        // Negative amounts become zero, and there is no upper cap here; the cash and capacity
        // checks below reject amounts that are too large.
        int buyAmount = int.Parse(GameObject.Find("Label_BuySell_Buy_Amount").GetComponent<UILabel>().text);
        if (buyAmount < 0)
        {
            buyAmount = 0;
        }
        // Stored first because the checks, BuyGoods and the dialog all read the amount back from
        // the player.
        GameManager.gameLogic.getPlayer().setWantBuyAmount(buyAmount);

        // Cost uses the price from getSellGoodsById for the wanted id: 3 units at 40 cost 120.
        int cost = buyAmount * (GameManager.gameLogic.getSellGoodsById(GameManager.gameLogic.getPlayer().iWantBuyGoodsId).getCurrentPrice());
        if (GameManager.gameLogic.getPlayer().getCash() < cost)
        {
            Dialog dialog = new Dialog();
            dialog.title = PersistenceManager.getParamNullForConfig("WORD_BUY_FAIL");
            dialog.content = PersistenceManager.getParamNullForConfig("WORD_NOT_ENOUGH_MONEY");
            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
            GameManager.gameLogic.reloadBuyPanel();
            GameManager.gameLogic.addDialogQueue(dialog);
            GameManager.gameLogic.showDialogQueue();
        }

        else if (GameManager.gameLogic.getPlayer().getWantBuyAmount() + GameManager.gameLogic.getPlayer().getExistGoodsCapacity() > GameManager.gameLogic.getPlayer().getStoreCapacity())
        {
            // Reached when cash suffices but stored goods plus the wanted amount exceed storage,
            // e.g. 80 stored plus 30 wanted against a capacity of 100.
            Dialog dialog = new Dialog();
            dialog.title = PersistenceManager.getParamNullForConfig("WORD_BUY_FAIL");
            dialog.content = PersistenceManager.getParamNullForConfig("WORD_NOT_STORE_CAPACITY");
            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
            GameManager.gameLogic.reloadBuyPanel();
            GameManager.gameLogic.addDialogQueue(dialog);
            GameManager.gameLogic.showDialogQueue();
        }
        else if (GameManager.gameLogic.getPlayer().getWantBuyAmount() > 0)
        {
           
            // BuyGoods runs before the dialog is built. The goods are then looked up in ListGoods
            // by id for the name and current price shown.
            GameManager.gameLogic.BuyGoods(GameManager.gameLogic.getPlayer().iWantBuyGoodsId, GameManager.gameLogic.getPlayer().getWantBuyAmount());
            Goods goods = GameManager.gameLogic.getGoodsById(GameManager.gameLogic.ListGoods, GameManager.gameLogic.getPlayer().iWantBuyGoodsId);


            Dialog dialog = new Dialog();
            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
            dialog.title = PersistenceManager.getParamNullForConfig("WORD_BUY_SUCCESS");
            // The cost line multiplies that current price by the wanted amount.
            dialog.content = "[33FF08]" + PersistenceManager.getParamNullForConfig("WORD_BUY_GOODS") + "[-]:[FAFF52]" + goods.Name + "[-]" +
                                     "\n[33FF08]" + PersistenceManager.getParamNullForConfig("WORD_UNIT_PRICE") + "[-]:[FAFF52]" + goods.getCurrentPrice() + "[-]" +
                                     "\n[33FF08]" + PersistenceManager.getParamNullForConfig("WORD_AMOUNT") + "[-]:[FAFF52]" + GameManager.gameLogic.getPlayer().getWantBuyAmount() + "[-]" +
                                     "\n[33FF08]" + PersistenceManager.getParamNullForConfig("WORD_COST") + "[-]:[FAFF52]" + goods.getCurrentPrice() * GameManager.gameLogic.getPlayer().getWantBuyAmount() + "[-]";
            GameManager.gameLogic.reloadBuyPanel();
            GameManager.gameLogic.addDialogQueue(dialog);
            GameManager.gameLogic.showDialogQueue();
            GameManager.audioManager.playAudioEffectByPath("Data/common/buy");
        }
        else if (GameManager.gameLogic.getPlayer().getCash() >= GameManager.gameLogic.getPlayer().getWantBuyGoods().getCurrentPrice())
        {
            // Reached with a zero amount while cash would cover at least one unit, so the warning
            // asks for a non-zero amount rather than more money.
            Dialog dialog = new Dialog();
            dialog.title = PersistenceManager.getParamNullForConfig("WORD_BUY_FAIL");
            dialog.content = PersistenceManager.getParamNullForConfig("WORD_ZERO_BUY_GOODS_WARING");
            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
            GameManager.gameLogic.reloadBuyPanel();
            GameManager.gameLogic.addDialogQueue(dialog);
            GameManager.gameLogic.showDialogQueue();
        }       
        else{
            // Reached with a zero amount when cash is below one unit's price, so it is reported as
            // not enough money.
            Dialog dialog = new Dialog();
            dialog.title = PersistenceManager.getParamNullForConfig("WORD_BUY_FAIL");
            dialog.content = PersistenceManager.getParamNullForConfig("WORD_NOT_ENOUGH_MONEY");
            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
            GameManager.gameLogic.reloadBuyPanel();
            GameManager.gameLogic.addDialogQueue(dialog);
            GameManager.gameLogic.showDialogQueue();
        }
    }

}
