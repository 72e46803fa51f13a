/*
 * Confirms a bank withdrawal. It reads the amount from Label_Input_Get_Money, which
 * BankGetMoneyEnable and BankGetMoneyScroller fill. An amount of zero or less gets a warning
 * dialog and a fail sound. Any other amount is withdrawn, capped at the deposit, and followed by a
 * success dialog and a sound.
 */
using UnityEngine;

public class BankGetConfirmAction : MonoBehaviour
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
        
        int amount = int.Parse(GameObject.Find("Label_Input_Get_Money").GetComponent<UILabel>().text);
        // A negative label value is treated like zero and gets the same warning.
        if (amount <= 0)
        {
            amount = 0;
            Dialog dialog = new Dialog();
            dialog.title = PersistenceManager.getParamNullForConfig("WORD_BANK_GET_MONEY");
            dialog.content = "[FA0000]" + PersistenceManager.getParamNullForConfig("WORD_BANK_GET_MONEY_ZERO_WARING") + "[-]";
            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
            GameManager.gameLogic.addDialogQueue(dialog);
            GameManager.gameLogic.showDialogQueue();
            GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_BANK_GET_MONEY_FAIL"));
        }
        else
        {
            // Example: a label of 500 with 300 deposited withdraws 300, and the dialog reports
            // 300.
            if (amount > GameManager.gameLogic.getPlayer().getDeposit())
            {
                amount = GameManager.gameLogic.getPlayer().getDeposit();
            }
            GameManager.gameLogic.getPlayer().getMoneyFromBank(amount);
            Dialog dialog = new Dialog();
            dialog.title = PersistenceManager.getParamNullForConfig("WORD_BANK_GET_MONEY");
            dialog.content = PersistenceManager.getParamNullForConfig("WORD_BANK_GET_MONEY_SUCCESS") + ":[00FF00]" + amount + "[-]";
            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
            GameManager.gameLogic.addDialogQueue(dialog);
            GameManager.gameLogic.showDialogQueue();
            // Only the success path closes the bank tab, so after a warning the player can pick a
            // new amount.
            GameManager.gameLogic.closeBankTab();
            GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_BANK_GET_MONEY_SUCCESS"));
        }
    }
}
