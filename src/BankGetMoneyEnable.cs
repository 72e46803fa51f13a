/*
 * Each time the withdraw panel is enabled, it presets the panel to the full deposit. The slider
 * goes to its maximum, and both the input field and the amount label show the player's deposit.
 */
using UnityEngine;

public class BankGetMoneyEnable : MonoBehaviour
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
        // Skipped while GameManager.gameLogic is still null, since the deposit comes from its
        // player.
        if (GameManager.gameLogic != null) 
        {
            GameObject sliderObject = GameObject.Find("Slider_Get_Money");
            if (sliderObject != null)
            {
                GameObject.Find("Slider_Get_Money").GetComponent<UISlider>().value = 1f;
            }
            GameObject.Find("Input_Get_Money").GetComponent<UIInput>().value = GameManager.gameLogic.getPlayer().getDeposit().ToString();

            UILabel labelAmount = GameObject.Find("Label_Input_Get_Money").GetComponent<UILabel>();
            labelAmount.text = GameManager.gameLogic.getPlayer().getDeposit().ToString();
        }
    }
}
