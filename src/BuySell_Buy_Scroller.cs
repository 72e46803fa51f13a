/*
 * Maps the buy slider to a purchase amount and stores it as the player's wanted amount. It then
 * shows the cost and the storage use that would result, marking the capacity red when it would
 * overflow.
 */
using UnityEngine;

public class BuySell_Buy_Scroller : MonoBehaviour
{
    public UISlider slider;
    public UILabel labelAmount;
    public UILabel labelCost;
	// Use this for initialization
	void Start ()
	{
        EventDelegate.Add(slider.onChange, OnScrollbarChange);
	}

    /// <summary>
    /// The slider's range is the smaller of canBuyGoodsAmount and twice
    /// canBuyGoodsAmountUseForBuyScroller. With 50 and 20 the range is 40; with 30 and 20 it is 30.
    /// </summary>
    public static int getScrollTotalAmount()
    {
        int totalAmount = 0;
        int scrollAmount = GameManager.gameLogic.getPlayer().canBuyGoodsAmountUseForBuyScroller(GameManager.gameLogic.getPlayer().iWantBuyGoodsId);
        totalAmount = GameManager.gameLogic.getPlayer().canBuyGoodsAmount(GameManager.gameLogic.getPlayer().iWantBuyGoodsId) > (scrollAmount * 2) ? scrollAmount * 2 : GameManager.gameLogic.getPlayer().canBuyGoodsAmount(GameManager.gameLogic.getPlayer().iWantBuyGoodsId);
        return totalAmount;
    }

    void OnScrollbarChange()
    {

        if (GameManager.gameLogic != null)
        {

            int scrollTotalAmount = getScrollTotalAmount();
            // Truncated toward zero, so 0.5 of 7 gives 3.
            int scrollAmount = (int)(scrollTotalAmount * slider.value);
            GameManager.gameLogic.getPlayer().setWantBuyAmount(scrollAmount);

            labelAmount.text = scrollAmount.ToString();

            int cost = GameManager.gameLogic.getPlayer().getWantBuyGoods().getCurrentPrice() * scrollAmount;

            labelCost.text = PersistenceManager.getParamNullForConfig("WORD_COST")+ ":" + cost.ToString() + "  " +
                             PersistenceManager.getParamNullForConfig("WORD_CAPACITY") + ":";
            // Example: 60 stored plus 30 wanted against 100 capacity shows 90/100, while plus 50
            // shows 110 in red over 100.
            if (GameManager.gameLogic.getPlayer().getExistGoodsCapacity() + scrollAmount <= GameManager.gameLogic.getPlayer().getStoreCapacity())
            {
                labelCost.text = labelCost.text + (GameManager.gameLogic.getPlayer().getExistGoodsCapacity() + scrollAmount) + "/" + GameManager.gameLogic.getPlayer().getStoreCapacity();
            }
            else
            {
                labelCost.text = labelCost.text + ("[FF0000]" + (GameManager.gameLogic.getPlayer().getExistGoodsCapacity() + scrollAmount) + "[-]") + "/" + GameManager.gameLogic.getPlayer().getStoreCapacity();
            }
        }
    }    
}
