/*
 * Passes iOS in-app purchase results to the game. Start renames its GameObject before initializing
 * UnityIOSKit. IOSIAPCallback treats its message as an Apple goods id: when goodsManager knows it,
 * it shows a configured success box and credits the goods; otherwise it shows a failure box
 * containing the raw message.
 */
using UnityEngine;

public class IOSBackInvoke : MonoBehaviour
{
    
    // Use this for initialization
    void Start()
    {
        name = "UGameObject";
        UnityIOSKit.Init();
    }
   
    void IOSIAPCallback(string msg) 
    {
        Debug.Log("IOSIAPCallback msg=" + msg);
        if (GameManager.goodsManager.hasGoodsByAppleGoodsId(msg))
        {
            Debug.Log("IOSIAPCallback success");

            UnityIOSKit.ShowWarningBox(ConfigManager.getParams("buy_goods_success_title"), ConfigManager.getParams("buy_goods_success_content"));
            GameManager.goodsManager.buyGoodsSuccess(msg);
        }
        else {
            Debug.Log("IOSIAPCallback fail");

            UnityIOSKit.ShowWarningBox(ConfigManager.getParams("buy_goods_fail_title"), msg);
            GameManager.goodsManager.buyGoodsFail(msg);
        }
    }
    
}
