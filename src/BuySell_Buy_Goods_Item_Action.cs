/*
 * Clicking a buy list item stores its goods id as the player's wanted purchase. It then hides the
 * buy player info and shows the buy panel, refreshing it for that id.
 */
using UnityEngine;

public class BuySell_Buy_Goods_Item_Action : MonoBehaviour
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
        GameManager.gameLogic.getPlayer().iWantBuyGoodsId = g.Id;
        GameManager.gameLogic.goBuyPlayerInfo.SetActive(false);
        GameManager.gameLogic.goBuyPanel.SetActive(true);
        GameManager.gameLogic.reloadBuyPanel(); 
    }
}
