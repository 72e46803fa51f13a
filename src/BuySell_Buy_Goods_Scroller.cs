/*
 * Records the buy list's scroll position on every change, so BuySell_BuyContentEnable can restore
 * it when the list is rebuilt.
 */
using UnityEngine;

public class BuySell_Buy_Goods_Scroller : MonoBehaviour
{
    public UIScrollBar slider;

	// Use this for initialization
	void Start ()
	{
        EventDelegate.Add(slider.onChange, OnScrollbarChange);
	}
    void OnScrollbarChange()
    {  
        BuySell_BuyContentEnable.recordScrollValue();
    }

	// Update is called once per frame
	void Update ()
	{
	    
	}
}
