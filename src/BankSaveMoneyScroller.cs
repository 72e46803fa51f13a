/*
 * Keeps the deposit label in step with the slider. The amount is cash times the slider value,
 * truncated, so 0.25 of 90 shows 22.
 */
using UnityEngine;

public class BankSaveMoneyScroller : MonoBehaviour {

    public UISlider slider;
    public UILabel label;
	// Use this for initialization
	void Start ()
    {
        EventDelegate.Add(slider.onChange, OnScrollbarChange);
    }
    void OnScrollbarChange()
    {
        int amount = (int)(GameManager.gameLogic.getPlayer().getCash() * slider.value);
        label.text = amount.ToString();
    }
}
