/*
 * Responds to the confirm click on the standard dialog. It reads the Dialog held by the dialog
 * host, acts on its type, then closes the dialog. Event dialogs apply their cash, health, debt,
 * deposit and goods effects to the player through the static doEventNormal and
 * doInteractionEventNormal, which other classes can also call. Ad and share events go to doAdv and
 * doShareApp instead. Follow-up dialogs are put at the front of the queue, and game over is
 * checked after each event.
 */
using UnityEngine;

public class DialogAction : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnClick() {
		// The host is found by the name of the instantiated prefab clone, so the dialog instance
		// must be in the scene under exactly this name when the click arrives.
		DialogHost dialogHost = GameObject.Find("tcfsj_Dialog(Clone)").GetComponent<DialogHost>();
		Dialog dialog = dialogHost.dialog;
		
		Debug.Log("dialog.dialogType=" + dialog.dialogType);
		
		switch (dialog.dialogType) {
			case Dialog.DIALOG_TYPE.EVENT:
				doEvent(dialog.gameEvent);
				break;
			case Dialog.DIALOG_TYPE.INTERACTION_EVENT:
				doInteractionEvent(dialog.gameEventInteraction);
				break;
			// MESSAGE and SHARE_APP dialogs need no action beyond the close below.
			case Dialog.DIALOG_TYPE.MESSAGE:
				break;
			case Dialog.DIALOG_TYPE.GAMEOVER:
				GameManager.gameLogic.gameOverConfirm();
				break;
			case Dialog.DIALOG_TYPE.GAMEINTRO:
				overGameIntro();
				break;
			// An ADV dialog is the one doAdv queues after a shown interstitial; confirming it
			// requests the next interstitial.
			case Dialog.DIALOG_TYPE.ADV:
				Admob.requestInterstitial();
				break;
			case Dialog.DIALOG_TYPE.SHARE_APP:
				break;
		}
		
		// Runs for every dialog type, including types not listed in the switch.
		GameManager.gameLogic.closeDialog();
	}
	
	/// <summary>
	/// Queues, without showing, the prompt to choose a starting city once the game intro is
	/// confirmed.
	/// </summary>
	public void overGameIntro() {
		Dialog d = new Dialog();
		d.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
		d.title = PersistenceManager.getParamNullForConfig("WORD_CHOOSE_CITY_START_TITLE");
		d.content = PersistenceManager.getParamNullForConfig("WORD_CHOOSE_CITY_START");
		GameManager.gameLogic.addDialogQueue(d);
	}
	
	private void doInteractionEvent(GameEventInteraction gei) {
		if(gei.gameEventType == GameEventInteraction.GAME_EVENT_TYPE.AD_INTERSTITIAL) {
			doAdv(gei);
		} else if(gei.gameEventType == GameEventInteraction.GAME_EVENT_TYPE.SHARE_APP) {
			doShareApp(gei);
		} else {
			doInteractionEventNormal(gei);
		}
		
		GameManager.gameLogic.checkGameOver();
	}
	
	public static void doInteractionEventNormal(GameEventInteraction gei) {
		//---------------金錢---------------
		if(gei.getCash() != 0) {
			// The cash change first passes through getDebtWithaddCash. The amount it returns is
			// added to debt and also to the cash change. For example, an event cash of -500 with a
			// returned 200 raises debt by 200 and changes cash by -300.
			int needReturn = GameManager.gameLogic.getPlayer().getDebtWithaddCash(gei.getCash());
			GameManager.gameLogic.getPlayer().addDebt(needReturn);
			GameManager.gameLogic.getPlayer().addCash(gei.getCash() + needReturn);
		}
		
		//---------------健康---------------
		if(gei.getHealth() != 0) {
			GameManager.gameLogic.getPlayer().addHealth(gei.getHealth());
		}
		
		//---------------債務---------------
		if(gei.getDebt() != 0) {
			GameManager.gameLogic.getPlayer().addDebt(gei.getDebt());
		}
		
		//---------------存款---------------
		if(gei.getDeposit() != 0) {
			GameManager.gameLogic.getPlayer().addDeposit(gei.getDeposit());
		}
		
		if(gei.gameEventType == GameEventInteraction.GAME_EVENT_TYPE.NONE) {
			//no thing
		} else if(gei.gameEventType == GameEventInteraction.GAME_EVENT_TYPE.GIVE_GOODS) {
			// Goods are given only if the whole number fits in the remaining capacity; otherwise
			// nothing is given.
			if(gei.number <= GameManager.gameLogic.getPlayer().remainGoodsCapacity()) {
				Goods goods = GameManager.gameLogic.getGoodsById(GameManager.gameLogic.ListGoods, gei.goodsID);
				int curPrice = goods.getCurrentPrice();
				// The shared Goods price is zeroed only for the addGoods call and restored right
				// after, so whatever addGoods reads from the current price sees zero.
				goods.setCurrentPrice(0);
				GameManager.gameLogic.getPlayer().addGoods(goods,gei.number);
				goods.setCurrentPrice(curPrice);
			}
		} else if(gei.gameEventType == GameEventInteraction.GAME_EVENT_TYPE.LOST_GOODS) {
			//隨便掉吧~反正都是隨機事件
			if(GameManager.gameLogic.getPlayer().ListGoods.Count >= 1) {
				// Only the first goods entry in the player's list loses stock.
				PlayerGoods pg = GameManager.gameLogic.getPlayer().ListGoods[0];
				// number is a percentage of that entry's amount. The result is truncated and
				// raised to at least 1. With 50 held and number 20 the loss is 10. With 3 held and
				// number 20 the loss is 0.6, which truncates to 0 and is lifted to 1.
				int amount = (int)(pg.getAmount() * (gei.number * 1.0f / 100.0f));
				if(amount < 1) {
					amount = 1;
				}
				GameManager.gameLogic.getPlayer().lostGoods(pg, amount);
			}
		}
		
	}
	
	public void doEvent(GameEvent gameEvent)
	{
		if(gameEvent.gameEventType == GameEvent.GAME_EVENT_TYPE.AD_INTERSTITIAL) {
			doAdv(gameEvent);
		} else if(gameEvent.gameEventType == GameEvent.GAME_EVENT_TYPE.SHARE_APP) {
			doShareApp(gameEvent);
		} else {
			doEventNormal(gameEvent);
		}
		
		GameManager.gameLogic.checkGameOver();
	}
	public static void doEventNormal(GameEvent gameEvent) {
		//---------------金錢---------------
		if(gameEvent.getCash() != 0) {
			int needReturn = GameManager.gameLogic.getPlayer().getDebtWithaddCash(gameEvent.getCash());
			GameManager.gameLogic.getPlayer().addDebt(needReturn);
			// Debt still grows by needReturn here, but cash changes by the event's cash alone, not
			// by cash plus needReturn as in doInteractionEventNormal.
			GameManager.gameLogic.getPlayer().addCash(gameEvent.getCash());
		}
		
		//---------------健康---------------
		if(gameEvent.getHealth() != 0) {
			GameManager.gameLogic.getPlayer().addHealth(gameEvent.getHealth());
		}
		
		//---------------債務---------------
		if(gameEvent.getDebt() != 0) {
			GameManager.gameLogic.getPlayer().addDebt(gameEvent.getDebt());
		}
		
		//---------------存款---------------
		if(gameEvent.getDeposit() != 0) {
			GameManager.gameLogic.getPlayer().addDeposit(gameEvent.getDeposit());
		}
		
		if(gameEvent.gameEventType == GameEvent.GAME_EVENT_TYPE.NONE) {
			//no thing
		} else if(gameEvent.gameEventType == GameEvent.GAME_EVENT_TYPE.GIVE_GOODS) {
			if(gameEvent.number <= GameManager.gameLogic.getPlayer().remainGoodsCapacity()) {
				Goods goods = GameManager.gameLogic.getGoodsById(GameManager.gameLogic.ListGoods, gameEvent.goodsID);
				int curPrice = goods.getCurrentPrice();
				goods.setCurrentPrice(0);
				GameManager.gameLogic.getPlayer().addGoods(goods,gameEvent.number);
				goods.setCurrentPrice(curPrice);
			}
		} else if(gameEvent.gameEventType == GameEvent.GAME_EVENT_TYPE.LOST_GOODS) {
			//隨便掉吧~反正都是隨機事件
			if(GameManager.gameLogic.getPlayer().ListGoods.Count >= 1) {
				PlayerGoods pg = GameManager.gameLogic.getPlayer().ListGoods[0];
				int amount = (int)(pg.getAmount() * (gameEvent.number * 1.0f / 100.0f));
				if(amount < 1) {
					amount = 1;
				}
				GameManager.gameLogic.getPlayer().lostGoods(pg, amount);
			}
		}
		
		
	}
	
	/// <summary>
	/// Records the event on the game logic, starts a normal share and puts a message with the
	/// event's text first in the queue; no player effects are applied here.
	/// </summary>
	private void doShareApp(object gameEvent) {
		GameManager.gameLogic.shareGameEvent = gameEvent;
		GameManager.shareManager.shareMe(ShareManager.SHARE_TYPE.NORMAL);
		
		Dialog d = new Dialog();
		d.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
		
		if(gameEvent.GetType() == typeof(GameEvent)) {
			GameEvent ge = (GameEvent)gameEvent;
			d.title = PersistenceManager.getParamNullForConfig("WORD_SHARE_APP_OPENING_BOARD");
			d.content = ge.getContent();
		} else if(gameEvent.GetType() == typeof(GameEventInteraction)) {
			GameEventInteraction gei = (GameEventInteraction)gameEvent;
			d.title = PersistenceManager.getParamNullForConfig("WORD_SHARE_APP_OPENING_BOARD");
			d.content = gei.getContent();
		}
		
		GameManager.gameLogic.addDialogQueueFirst(d);
	}
	
	private void doAdv(object gameEvent) {
		// Effects are applied only when the interstitial shows. Either way the resulting dialog
		// reports the event's cash, health, debt and deposit, with 0 in the fourth place.
		bool success = Admob.showInterstitialNow();
		
		if(success) {
			Dialog d = new Dialog();
			d.dialogType = Dialog.DIALOG_TYPE.ADV;
			
			d.title = PersistenceManager.getParamNullForConfig("WORD_AD_INTERSTITIAL_SUCCESS_TITLE");
			if(gameEvent.GetType() == typeof(GameEvent)) {
				GameEvent ge = (GameEvent)gameEvent;
				doEventNormal(ge);
				d.content = Util.encodeContentByPlayerParams(
				PersistenceManager.getParamNullForConfig("WORD_AD_INTERSTITIAL_SUCCESS_CONTENT"),
					ge.getCash(),ge.getHealth(),ge.getDebt(),0,ge.getDeposit());
			} else if(gameEvent.GetType() == typeof(GameEventInteraction)) {
				GameEventInteraction gei = (GameEventInteraction)gameEvent;
				doInteractionEventNormal(gei);
				d.content = Util.encodeContentByPlayerParams(
				PersistenceManager.getParamNullForConfig("WORD_AD_INTERSTITIAL_SUCCESS_CONTENT"),
					gei.getCash(),gei.getHealth(),gei.getDebt(),0,gei.getDeposit());
			}
			GameManager.gameLogic.addDialogQueueFirst(d);
		} else {
			// A failed show requests a new interstitial before the failure message is queued.
			Admob.requestInterstitial();
			
			Dialog d = new Dialog();
			d.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
			d.title = PersistenceManager.getParamNullForConfig("WORD_AD_INTERSTITIAL_FAIL_TITLE");
			
			if(gameEvent.GetType() == typeof(GameEvent)) {
				GameEvent ge = (GameEvent)gameEvent;
				d.content = Util.encodeContentByPlayerParams(
				PersistenceManager.getParamNullForConfig("WORD_AD_INTERSTITIAL_FAIL_CONTENT"),
					ge.getCash(),ge.getHealth(),ge.getDebt(),0,ge.getDeposit());
			} else if(gameEvent.GetType() == typeof(GameEventInteraction)) {
				GameEventInteraction gei = (GameEventInteraction)gameEvent;
				d.content = Util.encodeContentByPlayerParams(
				PersistenceManager.getParamNullForConfig("WORD_AD_INTERSTITIAL_FAIL_CONTENT"),
					gei.getCash(),gei.getHealth(),gei.getDebt(),0,gei.getDeposit());
			}
			GameManager.gameLogic.addDialogQueueFirst(d);
		}
	}
}
