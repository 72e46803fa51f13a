/*
 * Rebuilds the buy list each time the buy content is enabled. It destroys the previous items
 * tagged BuyGoodsItem and creates one item per tradable goods index, showing its name and current
 * price. It then repositions the grid on a later frame and restores the remembered scroll
 * position. BuySell_Buy_Goods_Scroller records that static value on every scroll change, so a
 * rebuilt list returns to where the player left it.
 */
using UnityEngine;
using System.Collections;

public class BuySell_BuyContentEnable : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnEnable(){
        if (GameManager.gameLogic != null && GameObject.Find("Content_Buy") != null)
        {
            GameObject[] buyGoodsItemObjects = GameObject.FindGameObjectsWithTag("BuyGoodsItem");
            foreach (GameObject obj in buyGoodsItemObjects)
            {
                // Unity defers Destroy to the end of the frame, which is why the grid reposition
                // waits in a coroutine instead of running at once.
                Destroy(obj);
            }
            for (int i = 0; i < GameManager.gameLogic.ListTradeGoodsIndex.Count; i++)
            { 
                int idx = GameManager.gameLogic.ListTradeGoodsIndex[i];
                Goods obj = GameManager.gameLogic.ListGoods[idx];
                GameObject buyGoodsItemObject = (GameObject)Instantiate(GameManager.gameLogic.goBuy_Goods_ItemPrefab);
                Util.Find(buyGoodsItemObject, "Label_Buy_Goods_Name").GetComponent<UILabel>().text = obj.Name;
                Util.Find(buyGoodsItemObject, "Label_Buy_Goods_Price_Value").GetComponent<UILabel>().text = obj.getCurrentPrice().ToString();
                buyGoodsItemObject.transform.parent = GameObject.Find("BuyGoodsList_UIGrid").transform;
                buyGoodsItemObject.transform.localScale = new Vector3(1f, 1f, 1f);
                // The item's own Goods component carries only the id, which
                // BuySell_Buy_Goods_Item_Action reads on click.
                Goods buyItemGoods = buyGoodsItemObject.GetComponent<Goods>();
                buyItemGoods.Id = obj.Id;              
            } 
            StartCoroutine("buyListReposition");
            GameManager.gameLogic.reloadBuyPlayerInfo();
            GameManager.gameLogic.reloadBuyPanel();
        }
    }

    private IEnumerator buyListReposition()
    {
        yield return new WaitForSeconds(0.001f);
        GameObject.Find("BuyGoodsList_UIGrid").GetComponent<UIGrid>().Reposition();
        Debug.Log("memoryScrollValue=" + memoryScrollValue); 
        UIScrollBar uiScrollbar = Util.Find(GameObject.Find("BuyGoodsList"), "Scroll Bar").GetComponent<UIScrollBar>();
        uiScrollbar.value = memoryScrollValue;
    }


    /// <summary>
    /// Restored by buyListReposition; resetScrollValue puts back this starting value.
    /// </summary>
    private static float memoryScrollValue = 0.0001f;
    public static void recordScrollValue()
    {
        UIScrollBar uiScrollbar = Util.Find(GameObject.Find("BuyGoodsList"), "Scroll Bar").GetComponent<UIScrollBar>();
        if (uiScrollbar != null)
        { 
            memoryScrollValue = uiScrollbar.value;
        }
    }

    public static void resetScrollValue()
    {
        memoryScrollValue = 0.0001f;
    }
}
