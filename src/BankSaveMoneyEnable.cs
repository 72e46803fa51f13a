/*
 * Each time the deposit panel is enabled, it resets the panel to the full cash. The
 * Slider_Save_Money slider goes to its maximum, and both the input field and the amount label show
 * the player's cash.
 */
using UnityEngine;

public class BankSaveMoneyEnable : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable() //此函数当游戏脚本可用时都会被调用。
    {
        // Does nothing until GameManager.gameLogic exists, because the cash comes from its player.
        if (GameManager.gameLogic != null)
        {
            GameObject  sliderObject = GameObject.Find("Slider_Save_Money");
            if (sliderObject != null)
            { 
                GameObject.Find("Slider_Save_Money").GetComponent<UISlider>().value = 1f; 
            }
            GameObject.Find("Input_Save_Money").GetComponent<UIInput>().value = GameManager.gameLogic.getPlayer().getCash().ToString();
            UILabel labelAmount = GameObject.Find("Label_Input_Save_Money").GetComponent<UILabel>();
            labelAmount.text = GameManager.gameLogic.getPlayer().getCash().ToString();
        }
    }       

}
