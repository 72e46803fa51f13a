/*
 * Handles the accept and cancel buttons of the interactive dialog. It reads the InteractiveDialog
 * from its host and tells the buttons apart by name. Accept pays for healing, for clearing the
 * whole debt or for the next storage upgrade when cash covers the full cost, then reports success
 * or failure in a message. For interaction events, both buttons queue a follow-up dialog built
 * from the event's accept or cancel outcome. The interactive dialog is closed after every click.
 */
using UnityEngine;

public class InteractiveDialogAction : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnClick() {
		Dialog d = new Dialog();
		d.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
		
		InteractiveDialog idialog = GameObject.Find("tcfsj_Interactive_Dialog(Clone)").GetComponent<InteractiveDialogHost>().interDialog;
		if(this.gameObject.name.Equals("Button_Accept_Interactive_Dialog")) {
			switch (idialog.dialogType) {
				case InteractiveDialog.INTER_DIALOG_TYPE.HOSPITAL:
					// Healing is all or nothing. With cost 300 and cash 500, cash drops to 200 and
					// health is set to 100. With cash 200, nothing changes.
					int needMoney = GameManager.gameLogic.recoverHealthCost();
					if(GameManager.gameLogic.getPlayer().getCash() >= needMoney) {
						d.title = PersistenceManager.getParamNullForConfig("WORD_HOSPITAL");
						d.content = PersistenceManager.getParamNullForConfig("WORD_HOSPITAL_HEALTH_CARE_SUCCESS");
						d.content = d.content.Replace("$p1$","[00FF00]" + needMoney + "[-]");
						
						GameManager.gameLogic.getPlayer().addCash(-needMoney);
						GameManager.gameLogic.getPlayer().setHealth(100);
						GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_HOSPITAL_CURE"));
					} else {
						d.title = PersistenceManager.getParamNullForConfig("WORD_HOSPITAL");
						d.content = PersistenceManager.getParamNullForConfig("WORD_HOSPITAL_HEALTH_CARE_NOT_ENOUGH_MONEY");
						GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_HOSPITAL_NO_CURE"));
					}
					
					GameManager.gameLogic.addDialogQueueAndShow(d);
					break;
				case InteractiveDialog.INTER_DIALOG_TYPE.PAYBACK:
					// Debt can only be paid in full; there is no partial repayment.
					if(GameManager.gameLogic.getPlayer().getCash() >= GameManager.gameLogic.getPlayer().getDebt()) {
						d.title = PersistenceManager.getParamNullForConfig("WORD_DEBT");
						d.content = PersistenceManager.getParamNullForConfig("WORD_PAY_DEBT_SUCCESS");
						// The message is filled before the debt is cleared, so it shows the amount
						// paid rather than 0.
						d.content = d.content.Replace("$p1$",GameManager.gameLogic.getPlayer().getDebt().ToString());
						GameManager.gameLogic.getPlayer().addCash(-GameManager.gameLogic.getPlayer().getDebt());
						GameManager.gameLogic.getPlayer().setDebt(0);
						GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_PAYBACK_SUCCESS"));
					} else {
						d.title = PersistenceManager.getParamNullForConfig("WORD_DEBT");
						d.content = PersistenceManager.getParamNullForConfig("WORD_PAY_DEBT_FAIL");
						GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_PAYBACK_FAIL"));
					}
					GameManager.gameLogic.addDialogQueueAndShow(d);
					break;
				case InteractiveDialog.INTER_DIALOG_TYPE.RENTING:
					int needMoneyX = GameManager.gameLogic.getStoreLevelPrice();
					//下一個StoreHourse
					StoreHourse s = StoreHourse.getNextStoreHourse();
					if(GameManager.gameLogic.getPlayer().getCash() >= needMoneyX) {
						d.title = PersistenceManager.getParamNullForConfig("WORD_HOUSE_AGENCY");
						d.content = PersistenceManager.getParamNullForConfig("WORD_STORE_CAP_SUCCESS");
						d.content = d.content.Replace("$p1$",needMoneyX + "");
						GameManager.gameLogic.getPlayer().addCash(-needMoneyX);
						GameManager.gameLogic.getPlayer().setStoreCapacity(s.cap);
						GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_AGENCY_SUCCESS"));
					} else {
						d.title = PersistenceManager.getParamNullForConfig("WORD_HOUSE_AGENCY");
						d.content = PersistenceManager.getParamNullForConfig("WORD_STORE_CAP_NOT_ENOUGH_MONEY");
						GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_AGENCY_FAIL"));
					}
					GameManager.gameLogic.addDialogQueueAndShow(d);
					break;
				case InteractiveDialog.INTER_DIALOG_TYPE.INTERACTION_EVENT:
					d.dialogType = Dialog.DIALOG_TYPE.INTERACTION_EVENT;
					// true picks the accepted outcome. DialogAction applies the queued
					// INTERACTION_EVENT dialog later, when it is confirmed.
					GameEventInteraction gei = idialog.gameEvent.getGameEventInteraction(true);
					d.gameEventInteraction = gei;
					d.title = gei.Title;
					d.content = gei.getContent();
					GameManager.gameLogic.addDialogQueueFirst(d);
					break;
				default:
					break;
			}
		} else if(this.gameObject.name.Equals("Button_Cancel_Interactive_Dialog")) {
			// Cancel has no effect for hospital, payback and renting beyond closing the dialog.
			switch (idialog.dialogType) {
				case InteractiveDialog.INTER_DIALOG_TYPE.HOSPITAL:
					break;
				case InteractiveDialog.INTER_DIALOG_TYPE.PAYBACK:
					break;
				case InteractiveDialog.INTER_DIALOG_TYPE.RENTING:
					break;
				case InteractiveDialog.INTER_DIALOG_TYPE.INTERACTION_EVENT:
					d.dialogType = Dialog.DIALOG_TYPE.INTERACTION_EVENT;
					// false picks the declined outcome, which is queued the same way as on accept.
					GameEventInteraction gei = idialog.gameEvent.getGameEventInteraction(false);
					d.gameEventInteraction = gei;
					d.title = gei.Title;
					d.content = gei.getContent();
					GameManager.gameLogic.addDialogQueueFirst(d);
					break;
				default:
					break;
			}
		}
		
		// Runs for any object carrying this component, whatever its name.
		GameManager.gameLogic.closeInterDialog();
	}
}
