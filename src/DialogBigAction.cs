/*
 * Handles the confirm click on the big dialog like DialogAction, but for fewer types: events and
 * the game intro act, and every other type just closes the big dialog.
 */
using UnityEngine;

public class DialogBigAction : DialogAction {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnClick() {
		DialogHost dialogHost = GameObject.Find("tcfsj_DialogBig(Clone)").GetComponent<DialogHost>();
		Dialog dialog = dialogHost.dialog;
		
		Debug.Log("dialog.dialogType=" + dialog.dialogType);
		
		switch (dialog.dialogType) {
			case Dialog.DIALOG_TYPE.EVENT:
				doEvent(dialog.gameEvent);
				break;
			case Dialog.DIALOG_TYPE.MESSAGE:
				break;
			case Dialog.DIALOG_TYPE.GAMEINTRO:
				overGameIntro();
				break;
		}
		
		GameManager.gameLogic.closeDialogBig();
	}
	
}
