/*
 * Keeps the withdraw label in step with the slider. The amount is the deposit times the slider
 * value, truncated, so 0.5 of 301 shows 150.
 */
using UnityEngine;

public class BankGetMoneyScroller : MonoBehaviour
{
    public UISlider slider;
    public UILabel label;
	// Use this for initialization
	void Start ()
    {
        EventDelegate.Add(slider.onChange, OnScrollbarChange);
    }
    void OnScrollbarChange()
    { 
        int amount = (int)(GameManager.gameLogic.getPlayer().getDeposit() * slider.value);
        label.text = amount.ToString();
    }
}
