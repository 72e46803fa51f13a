/*
 * Clamps a typed deposit amount against the player's cash when the input changes or is submitted.
 * An empty or null input counts as zero.
 */
using UnityEngine;

public class BankSaveMoneyInput : MonoBehaviour {

    public UIInput input;
    public UILabel label;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Example: with 200 cash, typing 350 clamps to 200 and typing -5 clamps to 0.
    /// </summary>
    void OnInputChange()
    {
        int amount = 0;
        if (input.value == null || input.value.Equals(string.Empty))
        {
            amount = 0;
        }
        else
        {
            amount = int.Parse(input.value);
            if (amount > GameManager.gameLogic.getPlayer().getCash())
            {
                amount = GameManager.gameLogic.getPlayer().getCash();
            }
            else if (amount < 0)
            {
                amount = 0;
            }

        }
        label.text = amount.ToString();
    }

    /// <summary>
    /// Unlike OnInputChange, only the upper cap against cash applies here.
    /// </summary>
    void OnInputSubmit()
    { 
        int amount = string.IsNullOrEmpty(input.value) ? 0 : int.Parse(input.value);
        if (amount > GameManager.gameLogic.getPlayer().getCash())
        {
            amount = GameManager.gameLogic.getPlayer().getCash();
        }
        label.text = amount.ToString();
    }
}
