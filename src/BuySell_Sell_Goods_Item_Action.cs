/*
 * Clicking a sell list item stores its goods id as the player's wanted sale, then shows the sell
 * panel and refreshes it for that id.
 */
using UnityEngine;

public class BuySell_Sell_Goods_Item_Action : MonoBehaviour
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
        Goods g = GetComponent<Goods>();
        GameManager.gameLogic.getPlayer().iWantSellGoodsId = g.Id;
        GameManager.gameLogic.goSellPanel.SetActive(true);
        GameManager.gameLogic.reloadSellPanel();
    }
}
