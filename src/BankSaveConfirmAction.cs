/*
 * Confirms a bank deposit. It reads the amount from Label_Input_Save_Money, which
 * BankSaveMoneyEnable and the slider fill. An amount of zero or less gets a warning. Any other
 * amount is saved, capped at the player's cash, and the code then queues a success dialog, closes
 * the tab and plays a sound.
 */
using UnityEngine;

public class BankSaveConfirmAction : MonoBehaviour
{

	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnClick(){  
       
        // A negative label value falls into the same zero warning.
        int amount = int.Parse(GameObject.Find("Label_Input_Save_Money").GetComponent<UILabel>().text);
        if (amount <= 0)
        {
            amount = 0;
            Dialog dialog = new Dialog();
            dialog.title = PersistenceManager.getParamNullForConfig("WORD_SAVE_MONEY");
            dialog.content = "[FA0000]" + PersistenceManager.getParamNullForConfig("WORD_SAVE_MONEY_ZERO_WARING") + "[-]";
            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
            GameManager.gameLogic.addDialogQueue(dialog);
            GameManager.gameLogic.showDialogQueue();
            GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_BANK_SAVE_MONEY_FAIL"));
        }
        else
        {
            // Example: a label of 800 with 450 cash saves 450, and the dialog reports 450.
            if (amount > GameManager.gameLogic.getPlayer().getCash())
            {
                amount = GameManager.gameLogic.getPlayer().getCash();
            }
            GameManager.gameLogic.getPlayer().saveMoney(amount);
            Dialog dialog = new Dialog();
            dialog.title = PersistenceManager.getParamNullForConfig("WORD_SAVE_MONEY");
            dialog.content = PersistenceManager.getParamNullForConfig("WORD_SAVE_MONEY_SUCCESS") + ":[00FF00]" + amount + "[-]";
            dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
            GameManager.gameLogic.addDialogQueue(dialog);
            GameManager.gameLogic.showDialogQueue();
            // The tab closes only here; after the warning it stays open so the amount can be
            // changed.
            GameManager.gameLogic.closeBankTab();
            GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_BANK_SAVE_MONEY_SUCCESS"));
        }        
    }
}
