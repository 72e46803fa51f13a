/*
 * Runs one session of a trading game in Unity. newGame or resumeGame loads the config, goods,
 * events and cities and builds the Player. After that, PassDay advances an encoded day counter,
 * rerolls which goods trade and at what price, draws random events, applies debt and deposit
 * interest, and saves. Every popup goes through listDialogQueue: each close handler refreshes the
 * player panel, then opens the next queued item or falls back to the WAITTING_PALYER state.
 * switchGameLogicState is the only place in this class that assigns the static gamePlayState, and
 * NGUI widgets are located by object name, so they must be active when looked up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameLogic : MonoBehaviour
{
	/// <summary>
	/// Set true at the start of newGame and resumeGame and cleared by finishLoadGameLogic at their
	/// end; being static, it can be read without a GameLogic reference.
	/// </summary>
	public static bool isLoadingGameLogic = false;
	
	/// <summary>
	/// Members without an initializer continue from the previous value: SHOW_GOODS_BIG_WAVE 0,
	/// SHOW_GAME_EVENT 1, PLAYER_CHOOSE_CITY 2, PLAYER_PAY_MONEY_BACK 11, PLAYER_BUYSELL_TAB 12,
	/// PLAYER_BUY_STORE 4, PLAYER_BUY_HEALTH 5, GAME_OVER 6, GAME_INTRO 7, WAITTING_PALYER 13,
	/// ENTER_NAME 14, so no two members share a value.
	/// </summary>
	public enum GAME_LOGIC_STATE{
		SHOW_GOODS_BIG_WAVE,
		SHOW_GAME_EVENT,
		PLAYER_CHOOSE_CITY,
		PLAYER_PAY_MONEY_BACK = 11,
		PLAYER_BUYSELL_TAB,
		PLAYER_BUY_STORE = 4,
		PLAYER_BUY_HEALTH,		
		GAME_OVER,			
		GAME_INTRO,
		WAITTING_PALYER = 13,
		ENTER_NAME
	};
	/// <summary>
	/// Static and shared by every instance; read by the close handlers and hasDialogQueue to decide
	/// whether queued popups may still be shown.
	/// </summary>
	public static GAME_LOGIC_STATE gamePlayState;
	
	/// <summary>
	/// Holds the maximum day only in the encoded form produced by Util.getEncryptDES_IntToString;
	/// it stays null until setMaxGameDay runs, and getMaxGameDay reports that as 0.
	/// </summary>
	private string strMaxGameDays;
	
	/// <summary>
	/// Days passed, stored in the same encoded form as strMaxGameDays and null until setPassDay
	/// runs.
	/// </summary>
	private string strPassDays;	
		
	public List<City> ListCity;
		
	//玩家
	private Player player;
	
	public List<Goods> ListGoods;
			
	/// <summary>
	/// Positions in ListGoods of the goods that can be traded today, drawn without repeats by
	/// GenerateCityGoods or restored by resumeTodayGoods.
	/// </summary>
	public List<int> ListTradeGoodsIndex; //开放交易物品的索引
	/// <summary>
	/// Goods Ids matching ListTradeGoodsIndex entry for entry; a Contains check on this list
	/// decides whether a goods has a market price today.
	/// </summary>
	public List<int> listTradeGoodsId;
		
	/// <summary>
	/// Every parsed event; listGoodEvent and listBadEvent take those whose good_bad_thing is
	/// exactly "good" or "bad", and events with any other value appear only here.
	/// </summary>
	private List<GameEvent> ListAllEvent;
	private List<GameEvent> listGoodEvent;
	private List<GameEvent> listBadEvent;
		
	public City currentCity; //玩家当前驻地城市
	public bool hasCurrentCity;
	
	public bool hasCurrentGoodsBigWave; //今天是否有大波动事件
	/// <summary>
	/// Filled by GenerateCityGoods on days with a big price wave and null otherwise; its Title and
	/// Story become a queued message.
	/// </summary>
	private GoodsBigWave currentGoodsBigWave;
	
	public bool hasCurrentGameEvent; //今天是否有事件发生
	/// <summary>
	/// Picked by GenerateGameEvent, or null on days without an event.
	/// </summary>
	private GameEvent currentGameEvent;
	
	public List<Dialog> listDialog;
	
	/// <summary>
	/// Pending popups, Dialog or InteractiveDialog, in show order. newGame and resumeGame replace
	/// it with an empty list, so the queue methods rely on one of them having run.
	/// </summary>
	public List<UnityEngine.Object> listDialogQueue;
	//天数信息连放
	public List<NoticeDayMessage> listNoticeDayMessage;
	
	//GameLogic预置
	private GameObject goGame_BuySell_TabPrefab;
	public GameObject goGame_BuySell_Tab;	
	public GameObject goBuyPanel;
	public GameObject goBuyPlayerInfo;
	public GameObject goBuy_Goods_ItemPrefab;
	private GameObject goDialogPrefab;
	public GameObject goDialog;
	private GameObject goDialogBigPrefab;
	public GameObject goDialogBig;
	public GameObject goSell_Goods_ItemPrefab;
	public GameObject goSellPanel;
	
	//银行预置
	public GameObject goBankPrefab;
	public GameObject goBank;
		
	//交互对话框预置
	private GameObject goInteractiveDialogPrefab;	
	public GameObject goInteractiveDialog;
	
	//输入名字预置
	private GameObject goEnterNamePrefab;	
	public GameObject goEnterName;
		
	/// <summary>
	/// Pixel offsets used by setGameMapOffset, divided by Screen.height to become anchor fractions.
	/// </summary>
	public static float WordBoardView_offset_y;
	public static float wordBoardBtn_offset_y;
	
    void Start() {
		
		// Prefabs are loaded once here, and every show or open method instantiates from these
		// fields, so they depend on Start having run; the public item and bank prefab fields are
		// overwritten by these loads.
		goGame_BuySell_TabPrefab = Resources.Load ("Prefab/Game/tcfsj_Game_BuySell_Tab") as GameObject;	
		goBuy_Goods_ItemPrefab = Resources.Load ("Prefab/Game/tcfsj_buy_goods_item") as GameObject;
		goDialogPrefab = Resources.Load ("Prefab/Game/tcfsj_Dialog") as GameObject;
		goDialogBigPrefab = Resources.Load ("Prefab/Game/tcfsj_DialogBig") as GameObject;
		goSell_Goods_ItemPrefab = Resources.Load ("Prefab/Game/tcfsj_sell_goods_item") as GameObject;
		goBankPrefab = Resources.Load ("Prefab/Game/tcfsj_Bank_Tab") as GameObject;		
		goInteractiveDialogPrefab = Resources.Load ("Prefab/Game/tcfsj_Interactive_Dialog") as GameObject;
		goEnterNamePrefab = Resources.Load ("Prefab/Game/tcfsj_EnterName") as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	#region 游戏广告

	/// <summary>
	/// Moves the map anchor and two top buttons down by the banner height expressed as a fraction
	/// of Screen.height, keeping each x offset. Nothing happens when Anchor_Game_Map is absent;
	/// once it is found, both buttons are looked up without a null check.
	/// </summary>
	public void setUpBlankForAD(){
		GameObject go;
		UIAnchor ua;
		go = GameObject.Find("Anchor_Game_Map");
		if(go != null){
			ua = go.GetComponent<UIAnchor>();
			ua.relativeOffset = new Vector2(ua.relativeOffset.x,-0.26f-(GameManager.AD_BANNER_HEIGHT/Screen.height));
			
			ua = GameObject.Find("fm_btn_backMainMenu").GetComponent<UIAnchor>();
			ua.relativeOffset = new Vector2(ua.relativeOffset.x,-0.032f-(GameManager.AD_BANNER_HEIGHT/Screen.height));
			
			ua = GameObject.Find("GamePlay_SoundButton").GetComponent<UIAnchor>();
			ua.relativeOffset = new Vector2(ua.relativeOffset.x,-0.032f-(GameManager.AD_BANNER_HEIGHT/Screen.height));
		}
	}
	#endregion
	
	#region 总游戏天数设定
	/// <summary>
	/// Decodes the stored string on every call rather than caching an int.
	/// </summary>
	public int getMaxGameDay(){
		//如果是首次访问，返回0
		if(strMaxGameDays == null){
			return 0;
		}			
		int day = Util.getDecryptDES_StringToInt(strMaxGameDays);
		return day;
	}
	
	public void setMaxGameDay(int day){		
		strMaxGameDays = Util.getEncryptDES_IntToString(day);
	}	
	#endregion
	
	#region 游戏已经过多少天
	public int getPassDay(){
		//如果是首次访问，返回0
		if(strPassDays == null){
			return 0;
		}
		int day = Util.getDecryptDES_StringToInt(strPassDays);
		return day;
	}
	
	public void setPassDay(int passDay){
		strPassDays = Util.getEncryptDES_IntToString(passDay);
	}
	
	/// <summary>
	/// Read, add and re-encode: with 7 stored, addPassDay(1) decodes 7 and stores the encoding of
	/// 8.
	/// </summary>
	public void addPassDay(int addDay){
		int day = getPassDay()+addDay;
		setPassDay(day);
	}
	#endregion
	
	#region 重新装载玩家信息
	
	/// <summary>
	/// Does nothing when Anchor_Player_Info is not in the scene; otherwise rewrites every HUD value
	/// from the current Player and then updates the buy/sell tab too.
	/// </summary>
	public void reloadPlayerInfo(){
		if(GameObject.Find("Anchor_Player_Info") != null ){
			// NGUI color tags: cash above 0 is green and 0 or less is red; debt is the reverse,
			// red when above 0; deposit follows the cash rule.
			GameObject.Find("player_info_cash_Value").GetComponent<UILabel>().text = getPlayer().getCash()>0?"[00FF00]"+getPlayer().getCash().ToString()+"[-]":"[FF0000]"+getPlayer().getCash().ToString()+"[-]";
			GameObject.Find("player_info_debt_Value").GetComponent<UILabel>().text = getPlayer().getDebt()>0?"[FF0000]"+getPlayer().getDebt().ToString()+"[-]":"[00FF00]"+getPlayer().getDebt().ToString()+"[-]";
			GameObject.Find("player_info_deposit_Value").GetComponent<UILabel>().text = getPlayer().getDeposit()>0?"[00FF00]"+getPlayer().getDeposit().ToString()+"[-]":"[FF0000]"+getPlayer().getDeposit().ToString()+"[-]";
			// Capacity is shown as used/total, e.g. 14/100.
			GameObject.Find("player_info_capacity_Value").GetComponent<UILabel>().text = getPlayer().getExistGoodsCapacity().ToString()+"/"+getPlayer().getStoreCapacity().ToString();
			
			// per scales health 0..100 to 0..255. Above 50, gv becomes (255-per)*2 capped at 255
			// and rv stays 255: health 80 gives per 204 and gv 102. At 50 or below, rv becomes
			// per*2: health 30 gives per 76 and rv 152. gv and rv are passed to Util.ConvertColor
			// in that order.
			int per = (getPlayer().getHealth()*255)/100;
			int gv = 255;
			int rv = 255;
		    if(getPlayer().getHealth()>50){
					gv -= per;
					gv *= 2;
				if(gv>255){
					gv = 255;
				}
			}else{
				rv -= (255-per);
				rv *= 2;
				if(rv<0){
					rv = 0;
				}
			}			
			GameObject.Find("player_info_health_Value").GetComponent<UILabel>().color = Util.ConvertColor(gv,rv,0);
			GameObject.Find("player_info_health_Value").GetComponent<UILabel>().text = getPlayer().getHealth().ToString();
			
			// Shown as passed/max, e.g. 12/40.
			GameObject.Find("player_info_passday_Value").GetComponent<UILabel>().text = getPassDay().ToString()+"/"+getMaxGameDay().ToString();
			
			reloadBuyPlayerInfo();
		}		
	}
	#endregion
	
	#region 游戏逻辑
	/// <summary>
	/// The handler for the new state runs first and gamePlayState is assigned after it returns, so
	/// a handler that reads gamePlayState still sees the previous state.
	/// </summary>
	public void switchGameLogicState(GAME_LOGIC_STATE state){
		switch(state){
			// SHOW_GOODS_BIG_WAVE, SHOW_GAME_EVENT, GAME_INTRO and WAITTING_PALYER run no code
			// here; switching to them only records the state.
			case GAME_LOGIC_STATE.SHOW_GOODS_BIG_WAVE:				
				break;
			case GAME_LOGIC_STATE.SHOW_GAME_EVENT:
				break;
			case GAME_LOGIC_STATE.PLAYER_CHOOSE_CITY:
				PlayerChooseCity();
				break;			
			case GAME_LOGIC_STATE.PLAYER_BUY_STORE:
				buyStore();
				break;
			case GAME_LOGIC_STATE.PLAYER_BUY_HEALTH:
				playerBuyHealth();
				break;
			case GAME_LOGIC_STATE.PLAYER_PAY_MONEY_BACK:
				payMoneyBack();
				break;
			case GAME_LOGIC_STATE.GAME_OVER:
				gameOver();
				break;
			case GAME_LOGIC_STATE.GAME_INTRO:
				break;
			case GAME_LOGIC_STATE.PLAYER_BUYSELL_TAB:
				showGame_BuySell_Tab();
				break;
			case GAME_LOGIC_STATE.WAITTING_PALYER:
				break;
			case GAME_LOGIC_STATE.ENTER_NAME:
				showEnterName();
				break;
		}
		gamePlayState = state;				
	}
	
	/// <summary>
	/// Instantiates the name-entry panel on first use and reuses it afterwards. It is activated
	/// before the label lookups because GameObject.Find ignores inactive objects. The message text
	/// depends on whether Unity reports the network as unreachable.
	/// </summary>
	public void showEnterName(){
		if(goEnterName == null){
			goEnterName = (GameObject) Instantiate(goEnterNamePrefab);
			goEnterName.transform.parent = GameObject.Find("Anchor_Game").transform;
			goEnterName.transform.localScale = new Vector3(1f,1f,1f);
		}
		goEnterName.SetActive(true);
		if(Application.internetReachability==NetworkReachability.NotReachable){ //网络无法联通
			GameObject.Find("EnterName_Content_Dialog").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_UNREACHABLE_NETWORK_FAIL_RANKING");
		}else{//网络畅通
			GameObject.Find("EnterName_Content_Dialog").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_YOUR_SCORE_UPLOAD_RANKING");
		}
		GameObject.Find("Label_YourName").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_DEFAULT_USER_NAME");
	}
	
	public void closeEnterName(){
		if(goEnterName!=null){
			goEnterName.SetActive(false);
		}
	}	
	
	/// <summary>
	/// Only performs a game-over check; switchGameLogicState does not call it for WAITTING_PALYER.
	/// </summary>
	public void waittingPlayer(){
		checkGameOver();
	}
		
	/// <summary>
	/// With no further StoreHourse level, a plain message is queued and shown if the small dialog
	/// is idle. Otherwise a RENTING interactive dialog opens, filling $p1$ with the next level's
	/// capacity and $p2$ with getStoreLevelPrice.
	/// </summary>
	public void buyStore(){
		if(!StoreHourse.hasNextStoreHourse()){
			Dialog dia = new Dialog();
			dia.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
			dia.title = PersistenceManager.getParamNullForConfig("WORD_HOUSE_AGENCY");
			dia.content = PersistenceManager.getParamNullForConfig("WORD_STORE_NO_CAP");
			GameManager.gameLogic.addDialogQueueAndShow(dia);
			return;
		}
				
		StoreHourse hs = StoreHourse.getNextStoreHourse();
		
		InteractiveDialog inter = new InteractiveDialog();		
		inter.title = PersistenceManager.getParamNullForConfig("WORD_HOUSE_AGENCY");
		string sf = PersistenceManager.getParamNullForConfig("WORD_STORE_CAP_NOTICE");
		sf = sf.Replace("$p1$",hs.cap.ToString());
		sf = sf.Replace("$p2$",getStoreLevelPrice().ToString());
		
		inter.content = sf;
		inter.dialogType = InteractiveDialog.INTER_DIALOG_TYPE.RENTING;
		
		openInterDialog(inter);				
	}
	
	public int getStoreLevelPrice(){
		StoreHourse hs = StoreHourse.getNextStoreHourse();
		// Price grows with days passed: money 1000, day 20 and STORE_POINT_BASIC 40 give
		// 1000*(1+0.5) = 1500, truncated to int by the cast.
		int price = (int)(hs.money*(1+(getPassDay()/PersistenceManager.getParamFloatNullForConfig("STORE_POINT_BASIC"))));
		return price;
	}	
	
	public void payMoneyBack(){
		// Only a positive debt opens the PAYBACK dialog with the amount in $p1$; zero or negative
		// debt gets the no-debt message.
		if(getPlayer().getDebt()>0){ //是否有欠款
			InteractiveDialog inter = new InteractiveDialog();		
			inter.title = PersistenceManager.getParamNullForConfig("WORD_DEBT");
			string sf = PersistenceManager.getParamNullForConfig("WORD_PAY_DEBT_NOTICE");
			sf = sf.Replace("$p1$",getPlayer().getDebt().ToString());
			
			inter.content = sf;
			inter.dialogType = InteractiveDialog.INTER_DIALOG_TYPE.PAYBACK;
			
			openInterDialog(inter);
		}else{	//没负债
			Dialog dia = new Dialog();
			dia.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
			dia.title = PersistenceManager.getParamNullForConfig("WORD_DEBT");
			dia.content = PersistenceManager.getParamNullForConfig("WORD_NO_DEBT_WARNING");	
			GameManager.gameLogic.addDialogQueueAndShow(dia);
		}
	}
	//玩家动作
	public void playerBuyHealth(){
		// Treatment is offered only below 100 health; at 100 or above the player gets the no-need
		// message.
		if(getPlayer().getHealth()<100){
			InteractiveDialog inter = new InteractiveDialog();
			inter.title = PersistenceManager.getParamNullForConfig("WORD_HOSPITAL");
			string sf = PersistenceManager.getParamNullForConfig("WORD_HOSPITAL_HEALTH_CARE_NOTICE");
			sf = sf.Replace("$p1$",getPlayer().getHealth().ToString());
			sf = sf.Replace("$p2$",recoverHealthCost().ToString());
			
			inter.content = sf;
			inter.dialogType = InteractiveDialog.INTER_DIALOG_TYPE.HOSPITAL;
			
			openInterDialog(inter);			
		}else{
			Dialog dia = new Dialog();
			dia.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
			dia.title = PersistenceManager.getParamNullForConfig("WORD_HOSPITAL");
			dia.content = PersistenceManager.getParamNullForConfig("WORD_HOSPITAL_HEALTH_CARE_NO_NEED");			
			GameManager.gameLogic.addDialogQueueAndShow(dia);
		}
	}
	//回血
	public int recoverHealthCost(){
		// Cost = HEALTH_PER_POINT_BASIC * (1 + days * HEALTH_PER_POINT_DAY_BASIC) * missing
		// health. With base 10, day 10, rate 0.1 and health 60, that is 10*2*40 = 800.
		int cash = (int)((PersistenceManager.getParamIntNullForConfig("HEALTH_PER_POINT_BASIC"))*(1+(getPassDay()*PersistenceManager.getParamFloatNullForConfig("HEALTH_PER_POINT_DAY_BASIC")))*(100-getPlayer().getHealth()));
		return cash;
	}	
	
	/// <summary>
	/// The first call instantiates under Anchor_Game and later calls reactivate the same object;
	/// activation has to come before the title and content lookups because GameObject.Find only
	/// returns active objects. The InteractiveDialog is stored on the InteractiveDialogHost
	/// component.
	/// </summary>
	public void openInterDialog(InteractiveDialog id){
		if(goInteractiveDialog == null){
			goInteractiveDialog = (GameObject) Instantiate(goInteractiveDialogPrefab);
			goInteractiveDialog.transform.parent = GameObject.Find("Anchor_Game").transform;
			goInteractiveDialog.transform.localScale = new Vector3(1f,1f,1f);
		}else{
			goInteractiveDialog.SetActive(true);
		}
		goInteractiveDialog.GetComponent<InteractiveDialogHost>().interDialog = id;
		GameObject.Find("Title_Interactive_Dialog").GetComponent<UILabel>().text = id.title;
		GameObject.Find("Content_Interactive_Dialog").GetComponent<UILabel>().text = id.content;
	
		// Sound plays only for INTERACTION_EVENT dialogs whose event has a non-null, non-empty
		// Audio path.
		if(id.dialogType==InteractiveDialog.INTER_DIALOG_TYPE.INTERACTION_EVENT){
			if(id.gameEvent.Audio!=null && !String.Empty.Equals(id.gameEvent.Audio)){
				GameManager.audioManager.playAudioEffectByPath(id.gameEvent.Audio);
			}			
		}
		
	}	
	
	/// <summary>
	/// Hides the interactive dialog, refreshes the HUD, then either opens the next allowed queued
	/// item or, unless the game is over, returns to WAITTING_PALYER.
	/// </summary>
	public void closeInterDialog(){		
		if(goInteractiveDialog!=null){
			goInteractiveDialog.SetActive(false);					
		}
		reloadPlayerInfo();
		if(hasDialogQueue()){			
			showDialogQueue();
		}else{
			if(gamePlayState!=GAME_LOGIC_STATE.GAME_OVER){
				switchGameLogicState(GAME_LOGIC_STATE.WAITTING_PALYER);
			}
		}
	}
	#endregion
	
	#region 银行	
	/// <summary>
	/// The bank panel is hidden at once and then destroyed. Unity's == reports a destroyed object
	/// as null, so the next showBankTab instantiates a fresh copy.
	/// </summary>
	public void closeBankTab(){
		if(goBank!=null)
		{		
			goBank.SetActive(false);					
			Destroy(goBank);		
		}
		reloadPlayerInfo();
	}
	
	/// <summary>
	/// The title lookup follows the activation because GameObject.Find skips inactive objects.
	/// </summary>
	public void showBankTab(){
		if(goBank == null){
			goBank = (GameObject) Instantiate(goBankPrefab);
			goBank.transform.parent = GameObject.Find("Anchor_Game").transform;
			goBank.transform.localScale = new Vector3(1f,1f,1f);
		}else{
			goBank.SetActive(true);
		}
		GameObject.Find("Bank_Title").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_BANK");
	}
	#endregion
	
	#region 买卖标签
	/// <summary>
	/// Destruction is deferred by Unity until the end of the frame, which is why
	/// closeGame_BuySell_Tab also deactivates the tab first.
	/// </summary>
	public void destroyGame_BuySell_Tab(){
		if(goGame_BuySell_Tab!=null)
		{
			Destroy(goGame_BuySell_Tab);
		}
	}
	/// <summary>
	/// BuyPanel, BuyUserInfoPanel and SellPanel are looked up only right after instantiation, while
	/// they are still active; both trade panels are then hidden, leaving only the player info part
	/// visible. currentCity must be set, since its Name becomes the title.
	/// </summary>
	public void showGame_BuySell_Tab(){
		if(goGame_BuySell_Tab == null){
			goGame_BuySell_Tab = (GameObject) Instantiate(goGame_BuySell_TabPrefab);
			goGame_BuySell_Tab.transform.parent = GameObject.Find("Anchor_Game").transform;
			goGame_BuySell_Tab.transform.localScale = new Vector3(1f,1f,1f);
			goBuyPanel = GameObject.Find("BuyPanel");
			goBuyPlayerInfo = GameObject.Find("BuyUserInfoPanel");
			goSellPanel = GameObject.Find("SellPanel");
		}else{
			goGame_BuySell_Tab.SetActive(true);
		}
		Util.Find(goGame_BuySell_Tab,"Game_BuySell_Tab_Title").GetComponent<UILabel>().text = currentCity.Name;
		goBuyPlayerInfo.SetActive(true);
		reloadBuyPlayerInfo();
		goBuyPanel.SetActive(false);
		goSellPanel.SetActive(false);
					
	}
	
	/// <summary>
	/// Updates the buy/sell tab's cash and deposit labels when that tab has been built: green above
	/// 0, red at 0 or below.
	/// </summary>
	public void reloadBuyPlayerInfo(){
		if(goBuyPlayerInfo != null){
			Util.Find(goBuyPlayerInfo,"Label_BuySell_Buy_UserInfo_PlayerCash_Value").GetComponent<UILabel>().text = getPlayer().getCash()<=0?"[FF0000]"+getPlayer().getCash().ToString()+"[-]":"[00FF00]"+getPlayer().getCash().ToString()+"[-]";			
			Util.Find(goBuyPlayerInfo,"Label_BuySell_PlayerInfo_Deposit_Value").GetComponent<UILabel>().text =  getPlayer().getDeposit()<=0?"[FF0000]"+getPlayer().getDeposit().ToString()+"[-]":"[00FF00]"+getPlayer().getDeposit().ToString()+"[-]";
		}
	}
	
	public void closeGame_BuySell_Tab(){
		if(goGame_BuySell_Tab!=null)
		{
			goGame_BuySell_Tab.SetActive(false);
			destroyGame_BuySell_Tab();
		}
	}
	
	#endregion
	
	#region 对话框
	/// <summary>
	/// A single big-dialog object is reused. The Dialog is stored on DialogHost so that
	/// closeDialogBig can read its type back.
	/// </summary>
	public void showDialogBig(Dialog dialog){		
		if(goDialogBig == null)
		{			
			goDialogBig = (GameObject) Instantiate(goDialogBigPrefab);
			goDialogBig.transform.parent = GameObject.Find("Anchor_Game").transform;
			goDialogBig.transform.localScale = new Vector3(1f,1f,1f);					
		}
		goDialogBig.GetComponent<DialogHost>().dialog = dialog;		
		goDialogBig.SetActive(true);		
		Util.Find( goDialogBig,"Title_Dialog").GetComponent<UILabel>().text = dialog.title;
		Util.Find( goDialogBig,"Content_Dialog").GetComponent<UILabel>().text = dialog.content;		
	}	
		
	/// <summary>
	/// Closing a SPECIAL_STATEMENT dialog chains straight into the game intro; any other type
	/// refreshes the HUD and moves on to the queue or to WAITTING_PALYER.
	/// </summary>
	public void closeDialogBig(){
		if(goDialogBig!=null){
			Dialog dialog = goDialogBig.GetComponent<DialogHost>().dialog;
			goDialogBig.SetActive(false);
			if(dialog.dialogType==Dialog.DIALOG_TYPE.SPECIAL_STATEMENT){
				Dialog game_intro_dia = new Dialog();
				game_intro_dia.dialogType = Dialog.DIALOG_TYPE.SPECIAL_STATEMENT;
				game_intro_dia.title = PersistenceManager.getParamNullForConfig("WORD_GAME_INTRO_TITLE");
				game_intro_dia.content = PersistenceManager.getParamNullForConfig("WORD_GAME_INTRO_MEMO");
				// This second assignment replaces SPECIAL_STATEMENT, so the intro is shown as
				// GAMEINTRO and closing it takes the else branch instead of looping.
				game_intro_dia.dialogType = Dialog.DIALOG_TYPE.GAMEINTRO;
				showDialogBig(game_intro_dia);
			}else{
				reloadPlayerInfo();
				if(hasDialogQueue()){			
					showDialogQueue();				
				}else{		
					if(gamePlayState!=GAME_LOGIC_STATE.GAME_OVER){
						switchGameLogicState(GAME_LOGIC_STATE.WAITTING_PALYER);
					}
				}
			}			
		}		
	}
	
	/// <summary>
	/// Same reuse pattern as showDialogBig, but with the small dialog prefab.
	/// </summary>
	public void openDialog(Dialog dialog){		
		if(goDialog == null)
		{			
			goDialog = (GameObject) Instantiate(goDialogPrefab);
			goDialog.transform.parent = GameObject.Find("Anchor_Game").transform;
			goDialog.transform.localScale = new Vector3(1f,1f,1f);					
		}
		goDialog.GetComponent<DialogHost>().dialog = dialog;		
		goDialog.SetActive(true);		
		Util.Find(goDialog,"Title_Dialog").GetComponent<UILabel>().text = dialog.title;
		Util.Find(goDialog,"Content_Dialog").GetComponent<UILabel>().text = dialog.content;
		
		// EVENT dialogs take their sound from gameEvent and INTERACTION_EVENT dialogs from
		// gameEventInteraction; an empty or null path plays nothing.
		if(dialog.dialogType==Dialog.DIALOG_TYPE.EVENT){
			if(dialog.gameEvent.Audio!=null && !String.Empty.Equals(dialog.gameEvent.Audio)){
				GameManager.audioManager.playAudioEffectByPath(dialog.gameEvent.Audio);
			}			
		}else if(dialog.dialogType==Dialog.DIALOG_TYPE.INTERACTION_EVENT){
			if(dialog.gameEventInteraction.Audio!=null && !String.Empty.Equals(dialog.gameEventInteraction.Audio)){
				GameManager.audioManager.playAudioEffectByPath(dialog.gameEventInteraction.Audio);
			}
		}		
	}	
		
	/// <summary>
	/// Hides the small dialog, then continues with the same queue-or-wait step as the other close
	/// handlers.
	/// </summary>
	public void closeDialog(){		
		if(goDialog!=null)
		{		
			goDialog.SetActive(false);					
		}
		reloadPlayerInfo();
		if(hasDialogQueue()){			
			showDialogQueue();
		}else{		
			if(gamePlayState!=GAME_LOGIC_STATE.GAME_OVER){
				switchGameLogicState(GAME_LOGIC_STATE.WAITTING_PALYER);
			}
		}
	}
	#endregion
	
	#region 玩家动作
	public void showPLAYER_SELL_GOODS_DETAIL(){
		int capacity = player.getCash()/getGoodsById(ListGoods,player.iWantBuyGoodsId).getCurrentPrice();
	}
		
	#endregion
	
	#region 初始化游戏物品和事件
	/// <summary>
	/// A stored config version of -1 means the goods XML bundled in Resources is used; any other
	/// value reads game_goods_&lt;version&gt;.xml from device storage, e.g. game_goods_3.xml.
	/// </summary>
	private void loadGoods(){
		int version = PersistenceManager.getParamInt("TCFSJ_CURRENT_GAME_CONFIG_VERSION",-1);		
		
		if(version==-1){
			TextAsset goodtextAsset = (TextAsset) Resources.Load("Data/game_goods");
			string strGoods = goodtextAsset.text.Trim();
	        ListGoods = Goods.parseXML(strGoods);	
		}else{
			//从终端存储里并去文件
			string strGoods = PersistenceManager.readStringFromFileSystem("game_goods_"+version+".xml");
			ListGoods = Goods.parseXML(strGoods);	
		}
		
				
	}
	
	/// <summary>
	/// Chooses the source exactly as loadGoods does, then splits the parsed events by their
	/// good_bad_thing value.
	/// </summary>
	private void loadEvents(){
		//加载系统全部事件
		ListAllEvent = new List<GameEvent>();
		listGoodEvent = new List<GameEvent>();
		listBadEvent = new List<GameEvent>();
		
		int version = PersistenceManager.getParamInt("TCFSJ_CURRENT_GAME_CONFIG_VERSION",-1);
		if(version==-1){
			TextAsset eventtextAsset = (TextAsset) Resources.Load("Data/game_event");
			string strEvents = eventtextAsset.text.Trim();
			ListAllEvent = GameEvent.parseXML(strEvents);
		}else{
			string strEvents = PersistenceManager.readStringFromFileSystem("game_event_"+version+".xml");
			ListAllEvent = GameEvent.parseXML(strEvents);
		}
		
		
		foreach(GameEvent e in ListAllEvent){			
			if(e.good_bad_thing.Equals("good")){
				listGoodEvent.Add(e);
			}else if(e.good_bad_thing.Equals("bad")){
				listBadEvent.Add(e);
			}
		}
	}	

	/// <summary>
	/// Picks one of NOTICE_DAY_MESSAGE_NUMBER message sets at random and splits it on '$' into day,
	/// title, message triples: "3$T$B$7$T2$B2" yields notices for days 3 and 7.
	/// </summary>
	private static List<NoticeDayMessage> getListNoticeDayMessage(){				
		int sellDay = Util.getRandomInt(1,PersistenceManager.getParamIntNullForConfig("NOTICE_DAY_MESSAGE_NUMBER")+1);
		string stuff = PersistenceManager.getParamNullForConfig("NOTICE_DAY_MESSAGE_"+sellDay);
		List<NoticeDayMessage>  listNotice = new List<NoticeDayMessage>();
		string[] hints = stuff.Split('$');
		for(int i=0;i<hints.Length;i+=3){			
			NoticeDayMessage nm = new NoticeDayMessage();
			nm.day = int.Parse(hints[i]);
			nm.title = hints[i+1];
			nm.message = hints[i+2];
			listNotice.Add(nm);
		}		
		return listNotice;
	}	
	
	
    /// <summary>
    /// Resets the repeat-tracking table so every game starts without remembered events, sets the
    /// menu and HUD captions from config, and removes any buy/sell tab left over from an earlier
    /// session.
    /// </summary>
    public void loadCommon(){    	
		
		happenEvents = new Hashtable();
		GameManager.instance.loadGameCommon();				
		
		listNoticeDayMessage = getListNoticeDayMessage();
		GameObject.Find("fm_btn_renting").GetComponentInChildren<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_RENT");
		GameObject.Find("fm_btn_buysell").GetComponentInChildren<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_BUYSELL");
		GameObject.Find("fm_btn_bank").GetComponentInChildren<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_BANK");
		GameObject.Find("fm_btn_hospital").GetComponentInChildren<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_HOSPITAL");
		GameObject.Find("fm_btn_payback").GetComponentInChildren<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_PAYBACK");
		GameObject.Find("player_info_capacity_Title").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_CAPACITY");
		GameObject.Find("player_info_cash_Title").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_CASH");
		GameObject.Find("player_info_passday_Title").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_PASS_DAY");
		GameObject.Find("player_info_health_Title").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_HEALTH");
		GameObject.Find("player_info_debt_Title").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_PALYER_DEBT_LABEL");
		GameObject.Find("player_info_deposit_Title").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_PALYER_DEPOSIT_LABEL");
		
		closeGame_BuySell_Tab();
		
		GameManager.audioManager.loadMainMenuBGM();
	}
	
	
	
	//开始一个新游戏
	public void newGame(){		
		// The resume flag is cleared until the first saveGame of this run sets it again.
		isLoadingGameLogic = true;
		PersistenceManager.setParam("TCFSJ_HAS_RESUME", "N");
		currentCity = null;
		hasCurrentCity = false;		
		GameManager.gameLogic.switchGameLogicState(GAME_LOGIC_STATE.WAITTING_PALYER);		
		// Pins the config version for this game; resumeGame does not touch it, so a resumed game
		// keeps using the data files it started with.
		PersistenceManager.setParamInt("TCFSJ_CURRENT_GAME_CONFIG_VERSION",PersistenceManager.getParamInt("TCFSJ_GAME_CONFIG_VERSION",-1));		
		loadCommon();
		listDialogQueue = new List<UnityEngine.Object>();
		setMaxGameDay(PersistenceManager.getParamIntNullForConfig("MAX_GAME_DAYS"));
		setPassDay(0);				
		player = new Player();
		player.setHealth(PersistenceManager.getParamIntNullForConfig("PLAYER_HEALTH"));
		player.setCash(PersistenceManager.getParamIntNullForConfig("PLAYER_CASH"));
		player.setDebt(PersistenceManager.getParamIntNullForConfig("PLAYER_DEBT"));
		player.setStoreCapacity(PersistenceManager.getParamIntNullForConfig("PLAYER_STORE_CAPACITY"));
		player.setDeposit(PersistenceManager.getParamIntNullForConfig("PLAYER_DEPOSIT"));
		//判断主菜单是否有分享应用带给玩家的状态数据
		if(PersistenceManager.getParam("HAS_MAINMENU_SHARE_APP","N").Equals("Y")){
			player.setHealth(PersistenceManager.getParamIntNullForConfig("MAINMENU_SHARE_APP_HEALTH"));
			player.setCash(PersistenceManager.getParamIntNullForConfig("MAINMENU_SHARE_APP_CASH"));
			player.setDebt(PersistenceManager.getParamIntNullForConfig("MAINMENU_SHARE_APP_DEBT"));
			player.setStoreCapacity(PersistenceManager.getParamIntNullForConfig("MAINMENU_SHARE_APP_STORECAPACITY"));
			player.setDeposit(PersistenceManager.getParamIntNullForConfig("MAINMENU_SHARE_APP_DEPOSIT"));
			PersistenceManager.setParam("HAS_MAINMENU_SHARE_APP","N");
		}		
				
		// Order matters: loadGameLogicStuff reads ListGoods[0] and the Player, both created above,
		// and GenerateDayLogic needs the goods list.
		loadGoods();
		loadGameLogicStuff();
		loadEvents();		
		loadCity();
		// The first day only rolls goods and prices; no event, big wave or interest is applied.
		GenerateDayLogic(true);
		Dialog dia = new Dialog();
		// When SHOW_SPECIAL_STATEMENT is "Y" the statement is shown first and closeDialogBig
		// follows it with the intro; otherwise the intro is shown directly.
		if(PersistenceManager.getParamNullForConfig("SHOW_SPECIAL_STATEMENT").Equals("Y")){
			dia.dialogType = Dialog.DIALOG_TYPE.SPECIAL_STATEMENT;
			dia.title = PersistenceManager.getParamNullForConfig("WORD_SPECIAL_STATEMENT");			
			dia.content = PersistenceManager.getParamNullForConfig("WORD_SPECIAL_STATEMENT_CONTENT");		
		}else{
			dia.title = PersistenceManager.getParamNullForConfig("WORD_GAME_INTRO_TITLE");
			dia.content = PersistenceManager.getParamNullForConfig("WORD_GAME_INTRO_MEMO");
			dia.dialogType = Dialog.DIALOG_TYPE.GAMEINTRO;				
		}
		
		showDialogBig(dia);
		finishLoadGameLogic();
	}
	
	/// <summary>
	/// Rebuilds a game from the values written by saveGame, with config values as fallbacks
	/// wherever nothing was saved.
	/// </summary>
	public void resumeGame(){
		isLoadingGameLogic = true;
		GameManager.gameLogic.switchGameLogicState(GAME_LOGIC_STATE.WAITTING_PALYER);
		loadCommon();		
		listDialogQueue = new List<UnityEngine.Object>();
		setMaxGameDay(PersistenceManager.getParamIntNullForConfig("MAX_GAME_DAYS"));
		setPassDay(PersistenceManager.getParamInt("TCFSJ_PASS_DAYS",0));
		player = new Player();		
		player.setHealth(PersistenceManager.getParamInt("TCFSJ_PLAYER_HEALTH",ConfigManager.getParamsToInt("PLAYER_HEALTH")));
		player.setCash(PersistenceManager.getParamInt("TCFSJ_PLAYER_CASH",ConfigManager.getParamsToInt("PLAYER_CASH")));
		player.setDebt(PersistenceManager.getParamInt("TCFSJ_PLAYER_DEBT",ConfigManager.getParamsToInt("PLAYER_DEBT")));
		player.setDeposit(PersistenceManager.getParamInt("TCFSJ_PLAYER_DEPOSIT",ConfigManager.getParamsToInt("PLAYER_DEPOSIT")));
		player.setStoreCapacity(PersistenceManager.getParamInt("TCFSJ_PLAYER_STORE_CAPACITY",ConfigManager.getParamsToInt("PLAYER_STORE_CAPACITY")));
		player.ListGoods = Player.getListGoodsFromXml(PersistenceManager.readStringFromFileSystem("TCFSJ_PLAYER_GOODS_FILESYS.xml"));
		
		// resumeTodayGoods has to follow loadGoods because it writes prices into ListGoods. The
		// city is set before the buy/sell tab is opened because that tab shows currentCity.Name; a
		// missing saved city id falls back to 1.
		loadGoods();
		loadGameLogicStuff();
		loadEvents();
		loadCity();		
		resumeTodayGoods();
		setCurrentCity(getCity(PersistenceManager.getParamInt("TCFSJ_LAST_STAND_CITY_ID",1)));		
		GameManager.gameLogic.switchGameLogicState(GAME_LOGIC_STATE.PLAYER_BUYSELL_TAB);
		finishLoadGameLogic();
	}
	
	private void finishLoadGameLogic(){
		isLoadingGameLogic=false;
	}
	
	/// <summary>
	/// Creates the small dialog in advance and hides it, because addDialogQueueAndShow only shows a
	/// popup immediately when goDialog exists and is inactive. It also preselects the first goods
	/// as the goods to buy.
	/// </summary>
	private void loadGameLogicStuff(){		
		hasCurrentCity = false;
		if(goDialog == null)
		{			
			goDialog = (GameObject) Instantiate(goDialogPrefab);
			goDialog.transform.parent = GameObject.Find("Anchor_Game").transform;
			goDialog.transform.localScale = new Vector3(1f,1f,1f);					
		}
		goDialog.SetActive(false);
		setUpBlankForAD();
		if(ListGoods.Count>0){
			getPlayer().iWantBuyGoodsId = ListGoods[0].Id;
			getPlayer().iWantBuyGoodsId = ListGoods[0].Id;
		}
	}
	
	//计算每天的逻辑
	public void GenerateDayLogic(bool isFirstDay){		
		
		// Goods and prices are rolled every day. Events, the big-wave message and interest are
		// added only when isFirstDay is false, which is how PassDay calls it.
		GenerateCityGoods();		
		if(!isFirstDay){			
			GenerateGameEvent();
			if(hasCurrentGameEvent){				
				// The first five event types all fall through to one plain EVENT dialog built from
				// getContent; INTERACTION events become an interactive dialog using Story. Both
				// are only queued here and displayed later by PassDay.
				switch (currentGameEvent.gameEventType){
					case GameEvent.GAME_EVENT_TYPE.NORMAL:						
					case GameEvent.GAME_EVENT_TYPE.GIVE_GOODS:						
					case GameEvent.GAME_EVENT_TYPE.LOST_GOODS:				
					case GameEvent.GAME_EVENT_TYPE.AD_INTERSTITIAL:						
					case GameEvent.GAME_EVENT_TYPE.SHARE_APP:						
						Dialog dia = new Dialog();
						dia.dialogType = Dialog.DIALOG_TYPE.EVENT;
						dia.gameEvent = currentGameEvent;
						dia.title = currentGameEvent.Title;						
						dia.content = currentGameEvent.getContent();					
						GameManager.gameLogic.addDialogQueue(dia);						
					break;
					case GameEvent.GAME_EVENT_TYPE.INTERACTION:						
						InteractiveDialog id = new InteractiveDialog();
						id.dialogType = InteractiveDialog.INTER_DIALOG_TYPE.INTERACTION_EVENT;						
						id.gameEvent = currentGameEvent;
						id.title = currentGameEvent.Title;						
						id.content = currentGameEvent.Story;						
						GameManager.gameLogic.addDialogQueue(id);
					break;
				}

			}
		
			if(hasCurrentGoodsBigWave){
				Dialog dia = new Dialog();
				dia.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
				dia.title = currentGoodsBigWave.Title;						
				dia.content = currentGoodsBigWave.Story;
				GameManager.gameLogic.addDialogQueue(dia);
			}		
		
			//欠款的利息
			if(getPlayer().getDebt()>0){
				// DEBT_INTEREST is applied as a direct multiplier, not as 1+rate: a debt of 5000
				// with 1.1 becomes 5500, with the fraction truncated.
				int debt = (int)(getPlayer().getDebt() * (PersistenceManager.getParamFloatNullForConfig("DEBT_INTEREST")));
				getPlayer().setDebt(debt);
			}		
			//存款的利息
			if(getPlayer().getDeposit()>0){			
				// Deposits grow by 1+rate: 1000 at 0.01 becomes 1010.
				int deposit = (int)(getPlayer().getDeposit() * (1+PersistenceManager.getParamFloatNullForConfig("BANK_INTEREST_RATE")));
				getPlayer().setDeposit(deposit);
			}
		}
	}	
	
	/// <summary>
	/// Finds the first notice whose day equals today and puts it at the front of the queue, so it
	/// appears before that day's events.
	/// </summary>
	private void NoticeDayMessage(){
		foreach(NoticeDayMessage nm in listNoticeDayMessage){
			if(nm.day==getPassDay()){
				Dialog dialog = new Dialog();
				dialog.title = nm.title;
				dialog.content = nm.message;
				dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
				addDialogQueueFirst(dialog);
				break;
			}
		}
	}
	
	/// <summary>
	/// Day count first: with a maximum of 30, day 30 is still played and reaching 31 ends the game.
	/// Otherwise the day is generated and saved, the notice goes to the head of the queue, the
	/// first popup opens, and the buy/sell tab is shown; the HUD is refreshed in both cases.
	/// </summary>
	public void PassDay(){				
		addPassDay(1);
		if(getPassDay()>getMaxGameDay()){					
			switchGameLogicState(GAME_LOGIC_STATE.GAME_OVER); //游戏时间到
		}else{
			GenerateDayLogic(false);	
			saveGame();			
			this.NoticeDayMessage();
			showDialogQueue();	
			GameManager.gameLogic.switchGameLogicState(GAME_LOGIC_STATE.PLAYER_BUYSELL_TAB);
		}
		reloadPlayerInfo();
	}
	
	//玩家选择城市	
	public void PlayerChooseCity(){
		// Choosing a city costs one day here.
		PassDay();
	}
	//查看大波动
	public void PlayerPressGoodsBigWave(){
		// Goes to SHOW_GAME_EVENT when an event exists and otherwise to WAITTING_PALYER; neither
		// state runs a handler.
		if(currentGameEvent!=null){
			switchGameLogicState(GAME_LOGIC_STATE.SHOW_GAME_EVENT);
		}else{
			switchGameLogicState(GAME_LOGIC_STATE.WAITTING_PALYER);
		}	
	}
	//查看游戏随机事件
	public void PlayerPressGameEvent(){
		switchGameLogicState(GAME_LOGIC_STATE.WAITTING_PALYER);		
	}	
	//玩家买、卖货物
	public void BuyGoods(int iGoodsId,int amount){
		// Deducts amount times today's price, e.g. 3 at 40 removes 120 cash, and adds the goods to
		// the player's holdings.
		Goods goods = getGoodsById(ListGoods,iGoodsId);
		int cash = amount*goods.getCurrentPrice();
		player.addCash(-cash);
		player.addGoods(goods,amount);
	}
	public void SellGoods(int iGoodsId,int amount){		
		// Sells the goods returned by getWantSellGoods, rebuilds the sell list and hides the sell
		// panel.
		PlayerGoods wantGoods = getPlayer().getWantSellGoods();
		player.soldGoods(wantGoods,amount);
		
		reloadSellList();
		goSellPanel.SetActive(false);		
	}
	
	public void confirmRenting(){
	}
	
	public void confirmPayback(){
		
	}
	public void confirmHospital(){
		
	}
	
	//计算每天随机事件
	public void GenerateGameEvent(){
		
		bool bLuckyDay = false;
		string strLuckyDays = PersistenceManager.getParamNullForConfig("LUCKY_DAYS");
		// LUCKY_DAYS is a comma-separated list compared as strings with the current day, so "5,12"
		// marks days 5 and 12.
		string[] luckyDays = strLuckyDays.Split(',');
		string passDay = getPassDay().ToString();
		for(int i=0;i<luckyDays.Length;i++){
			if(luckyDays[i].Equals(passDay)){
				bLuckyDay = true;
				break;
			}
		}
		//幸运日，并且有好事儿时，100%生成事件
		if(bLuckyDay&&listGoodEvent.Count>0){
			int iRandom = Util.getRandomInt(0,listGoodEvent.Count);
			currentGameEvent = listGoodEvent[iRandom];
			hasCurrentGameEvent = true;
			return;
		}		
		int iTemp = Util.getRandomInt(0,100);		
		Debug.Log("事件随机数:"+iTemp);
		// Otherwise an event happens when the roll is at or below HAPPEN_GAME_EVENT_PROBABILITY,
		// and the event is drawn from ListAllEvent with repeat avoidance.
		if(iTemp<=PersistenceManager.getParamIntNullForConfig("HAPPEN_GAME_EVENT_PROBABILITY")){
			iTemp = Util.getRandomInt(0,ListAllEvent.Count);
			generateGameEventBaseOnHappenEvent(iTemp,1);
		}else{
			currentGameEvent = null;
			hasCurrentGameEvent = false;
		}
	}
	//游戏事件重复值判断处理
	private void generateGameEventBaseOnHappenEvent(int iRandom,int count){								
		// Redraws while the chosen index has already happened and count is within
		// GAME_EVENT_REPEAT_TIMES. With a limit of 3, count goes 1, 2, 3, 4, so there are at most
		// three redraws, after which a repeated event is accepted. The chosen index is then marked
		// as happened.
		if(hasEventHappen(iRandom)&&count<=PersistenceManager.getParamIntNullForConfig("GAME_EVENT_REPEAT_TIMES")){			
			Debug.Log("重复事件,count=:"+count);
			count++;
			iRandom = Util.getRandomInt(0,ListAllEvent.Count);			
			generateGameEventBaseOnHappenEvent(iRandom,count);
		}else{	
			currentGameEvent = ListAllEvent[iRandom];
			hasCurrentGameEvent = true;
			setEventToHappen(iRandom);
		}			
	}
	
	//计算每城市物品价值
	public void GenerateCityGoods(){		
		// The minimum and maximum number of tradable goods come from config through
		// GameEvent.getPercentageInt and are clamped to between 0 and the number of goods.
		int minGoods = GameEvent.getPercentageInt(ListGoods.Count,PersistenceManager.getParamNullForConfig("CITY_MIN_GOODS_NUMBER"));
		int maxGoods = GameEvent.getPercentageInt(ListGoods.Count,PersistenceManager.getParamNullForConfig("CITY_MAX_GOODS_NUMBER"));
		
		minGoods = minGoods>ListGoods.Count?ListGoods.Count:minGoods;		
		minGoods = minGoods<0?0:minGoods;
		maxGoods = maxGoods>ListGoods.Count?ListGoods.Count:maxGoods;
		maxGoods = maxGoods<0?0:maxGoods;
		
		int iTemp = Util.getRandomInt(minGoods,maxGoods);
		
		// Draws iTemp goods without repeats: each chosen position is removed from the pool, so no
		// index can appear twice in ListTradeGoodsIndex.
		List<int> arrIndex = new List<int>();
		for(int i=0;i<ListGoods.Count;i++){
			arrIndex.Add(i);
		}
		ListTradeGoodsIndex = new List<int>(); //城市开放买卖物品索引		
		for(int i=0;i<iTemp;i++){
			int idx = Util.getRandomInt(0,arrIndex.Count);
			int gx = arrIndex[idx];
			ListTradeGoodsIndex.Add(gx);
			arrIndex.RemoveAt(idx);
		}
		
		listTradeGoodsId = new List<int>();
		for(int i=0;i<ListTradeGoodsIndex.Count;i++){
			listTradeGoodsId.Add(ListGoods[ListTradeGoodsIndex[i]].Id);
		}
		//生成当前物品价值
		foreach(Goods g in ListGoods){
			g.GenerateWave();
		}
		//生成物品大波动
		iTemp = Util.getRandomInt(0,100);	
		Debug.Log("大波动随机数:"+iTemp);
		if(iTemp<=PersistenceManager.getParamIntNullForConfig("HAPPEN_GOODS_BIG_WAVE_PROBABILITY")){
			iTemp = Util.getRandomInt(0,ListTradeGoodsIndex.Count);
			currentGoodsBigWave = ListGoods[ListTradeGoodsIndex[iTemp]].GenerateBigWave();
			hasCurrentGoodsBigWave = true;			
		}else{
			currentGoodsBigWave = null;
			hasCurrentGoodsBigWave = false;
		}
	}
	
	/// <summary>
	/// Saves the player stats and day as params and the held goods as XML; the resume flag is set
	/// to "Y" only at this point. currentCity must already be set here.
	/// </summary>
	public void saveGame(){		
		PersistenceManager.setParamInt("TCFSJ_PASS_DAYS",getPassDay());
		//玩家数值
		PersistenceManager.setParamInt("TCFSJ_PLAYER_CASH",player.getCash());
		PersistenceManager.setParamInt("TCFSJ_PLAYER_HEALTH",player.getHealth());
		PersistenceManager.setParamInt("TCFSJ_PLAYER_DEBT",player.getDebt());
		PersistenceManager.setParamInt("TCFSJ_PLAYER_DEPOSIT",player.getDeposit());
		PersistenceManager.setParamInt("TCFSJ_PLAYER_STORE_CAPACITY",player.getStoreCapacity());
		//设置
		PersistenceManager.setParamInt("TCFSJ_MAX_GAME_DAYS",getMaxGameDay());
		//城市
		PersistenceManager.writeStringToFileSystem("TCFSJ_PLAYER_GOODS_FILESYS.xml",Player.getXmlFromListGoods(player.ListGoods));
		
		PersistenceManager.setParamInt("TCFSJ_LAST_STAND_CITY_ID",currentCity.Id);			
		PersistenceManager.setParam("TCFSJ_HAS_RESUME","Y");
		
		// Today's trade lists and every price are written so that resumeTodayGoods can restore the
		// same market.
		PersistenceManager.writeStringToFileSystem("TCFSJ_TODAY_GOODS_FILESYS.xml",getXmlFromTodayGoods());
	}
	
	
	#endregion
	
	#region 物品，事件相关
	/// <summary>
	/// Linear search by Id; returns null when no goods matches.
	/// </summary>
	public Goods getGoodsById(List<Goods> goods,int gid){
		Goods tmp_goods = null;
		foreach(Goods g in goods){
			if(g.Id==gid){
				tmp_goods = g;
				break;
			}
		}
		return tmp_goods;
	}
	
	public Goods getSellGoodsById(int gid){
		// Returns goods only if they trade in the current city today, otherwise null.
		if(listTradeGoodsId.Contains(gid)){
			return getGoodsById(ListGoods,gid);
		}
		return null;
	}
	#endregion
		
	#region 玩家，城市相关
	public Player getPlayer(){
		return player;
	}
	
	//City
	public void setCurrentCity(City city){
		// Stores the matching instance from ListCity rather than the argument itself; if no Id
		// matches, currentCity and hasCurrentCity stay unchanged.
		foreach(City c in ListCity){
			if(c.Id==city.Id){
				currentCity = c;
				hasCurrentCity = true;
				break;
			}
		}
	}	
		
	#endregion
	
	#region 买卖相关
	//重新装载玩家出售物品列表
	public void reloadSellList(){
		// Only runs while Content_Sell is in the scene. It deletes the old rows by tag and creates
		// one row per held goods, showing purchase price, amount and today's market price, or the
		// no-market text when the goods is not tradable today.
		if(GameManager.gameLogic!=null){
			if(GameObject.Find("Content_Sell")!=null){
				GameObject[] sell_goods_list_items = GameObject.FindGameObjectsWithTag("SellGoodsItem");
				foreach(GameObject go in sell_goods_list_items){
					Destroy(go);
				}
				
				for(int i=0;i<GameManager.gameLogic.getPlayer().ListGoods.Count;i++){					
					PlayerGoods pg = GameManager.gameLogic.getPlayer().ListGoods[i];					
					GameObject go_item = (GameObject) Instantiate(GameManager.gameLogic.goSell_Goods_ItemPrefab);
					Util.Find(go_item,"Label_Sell_Goods_Name").GetComponent<UILabel>().text = pg.Name;
					Util.Find(go_item,"Label_PurchasePrice_Goods_Price_Value").GetComponent<UILabel>().text = pg.getCurrentPrice().ToString();
					Util.Find(go_item,"Label_PurchasePrice_Goods_Amount").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_AMOUNT")+":"+pg.getAmount();
					
					//计算市场价的差价
					if(GameManager.gameLogic.listTradeGoodsId.Contains(pg.Id)){
						Goods g = GameManager.gameLogic.getGoodsById(GameManager.gameLogic.ListGoods,pg.Id);
						Util.Find(go_item,"Label_Sell_Goods_Price_Value").GetComponent<UILabel>().text = g.getCurrentPrice().ToString();
					}else{
						Util.Find(go_item,"Label_Sell_Goods_Price_Value").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_NO_GOODS_MARKET");
					}
					
					go_item.transform.parent = GameObject.Find("SellGoodsList_UIGrid").transform;
					go_item.transform.localScale = new Vector3(1f,1f,1f);
					// The row's Goods component gets the held goods' Id so the row can be matched
					// back to it.
					Goods goods = go_item.GetComponent<Goods>();
					goods.Id = pg.Id;
				}			
			    StartCoroutine("sellListReposition");			
			}			
		}
	}
	private IEnumerator sellListReposition(){
		// Object.Destroy takes effect only at the end of the frame, so the grid is repositioned
		// after a short wait so that the rows just destroyed are no longer counted.
		yield return new WaitForSeconds(0.001f);
		if(GameObject.Find("SellGoodsList_UIGrid")!=null){
			GameObject.Find("SellGoodsList_UIGrid").GetComponent<UIGrid>().Reposition();
			UIScrollBar scrollBar = Util.Find(GameObject.Find("SellGoodsList"),"Scroll Bar").GetComponent<UIScrollBar>();
			scrollBar.value = 0.0001f;
		}
	}
	
	//重新装载出售物品面板
	public void reloadSellPanel(){
		// Preselects the whole holding as the sell amount. Profit is (market minus purchase price)
		// times amount: market 120, purchase 100 and 5 units give sales 600 and profit 100 in
		// green; zero or negative profit is shown in red.
		PlayerGoods pg = GameManager.gameLogic.getPlayer().getWantSellGoods();
		GameObject.Find("Label_BuySell_Sell_Goods_Name").GetComponent<UILabel>().text = pg.Name;
		GameObject.Find("Label_BuySell_Sell_PurchasePrice_Value").GetComponent<UILabel>().text = pg.getCurrentPrice().ToString();
		
		int maxAmount = pg.getAmount();
		if(listTradeGoodsId.Contains(getPlayer().iWantSellGoodsId)){
			Goods g = getSellGoodsById(getPlayer().iWantSellGoodsId);
			GameObject.Find("Label_BuySell_Sell_Goods_Price_Value").GetComponent<UILabel>().text = g.getCurrentPrice().ToString();
			
			int earn = (g.getCurrentPrice()-pg.getCurrentPrice())*maxAmount;
			if(earn>0){
				GameObject.Find("Label_Slider_BuySell_Cost").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_SALES")+":"+(g.getCurrentPrice()*maxAmount)+"  "+PersistenceManager.getParamNullForConfig("WORD_PROFIT")+":[00D200]"+earn+"[-]";
			}else{
				GameObject.Find("Label_Slider_BuySell_Cost").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_SALES")+":"+(g.getCurrentPrice()*maxAmount)+"  "+PersistenceManager.getParamNullForConfig("WORD_PROFIT")+":[FF0000]"+earn+"[-]";
			}
		}else{			
			GameObject.Find("Label_BuySell_Sell_Goods_Price_Value").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_NO_GOODS_MARKET");			
			
			GameObject.Find("Label_Slider_BuySell_Cost").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_NO_GOODS_MARKET");
		}
		 
		getPlayer().setWantSellAmount(maxAmount);
		GameObject.Find("Label_BuySell_Sell_Amount").GetComponent<UILabel>().text = maxAmount.ToString();
		GameObject.Find("Input_BuySell_Sell").GetComponent<UIInput>().value = maxAmount.ToString();
		GameObject.Find("Slider_BuySell_Sell").GetComponent<UISlider>().value = 1f;
	}
	//重新装载买入物品面板
	public void reloadBuyPanel (){
		// Runs only while the buy panel is visible. It sets the want-buy amount to the maximum
		// buyable amount and shows cost and resulting capacity: price 50, 4 units, 10 used of 100
		// gives cost 200 and capacity 14/100.
		if(goBuyPanel!=null && goBuyPanel.activeSelf){			
			
			
			UILabel labelCash = GameObject.Find("Label_BuySell_Buy_PlayerCash_Value").GetComponent<UILabel>();
			labelCash.text = GameManager.gameLogic.getPlayer().getCash().ToString();			
		
			Goods goods = GameManager.gameLogic.getPlayer().getWantBuyGoods();
			GameObject.Find("Label_BuySell_Buy_Goods_Name").GetComponent<UILabel>().text = goods.Name;			
			GameObject.Find("Label_BuySell_Goods_Price_Value").GetComponent<UILabel>().text = goods.getCurrentPrice().ToString();
			
			int mxamount = GameManager.gameLogic.getPlayer().canBuyGoodsAmountUseForBuyScroller(GameManager.gameLogic.getPlayer().iWantBuyGoodsId);
			
			getPlayer().setWantBuyAmount(mxamount);
			
			int iWantBuyAmount = getPlayer().getWantBuyAmount();
									
			// When nothing can be bought the divisor is forced to 1, so the slider gets 0 and
			// never a NaN from 0/0 if the scroller total were also 0.
			float groupcount = mxamount==0?1:(BuySell_Buy_Scroller.getScrollTotalAmount()*1f);
			
			float rate = (mxamount*1f)/groupcount;
			GameObject.Find("Slider_BuySell_Buy").GetComponent<UISlider>().value = rate;
			
			mxamount = iWantBuyAmount;
			getPlayer().setWantBuyAmount(iWantBuyAmount);
			
			GameObject.Find("Label_Slider_BuySell_Cost").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_COST")+":"+goods.getCurrentPrice()*mxamount+"  "+PersistenceManager.getParamNullForConfig("WORD_CAPACITY")+":"+(GameManager.gameLogic.getPlayer().getExistGoodsCapacity()+mxamount)+"/"+GameManager.gameLogic.getPlayer().getStoreCapacity();
			
			GameObject.Find("Label_BuySell_Buy_Amount").GetComponent<UILabel>().text = mxamount.ToString();
			GameObject.Find("Input_BuySell_Buy").GetComponent<UIInput>().value = mxamount.ToString();
		}
	}
		
	#endregion
	
	#region 调整主游戏界面
	/// <summary>
	/// The word board shifts by its offset as a screen fraction: an offset of 50 on a 1000-pixel
	/// screen moves it from 0.04 to -0.01. The help and sound buttons move by wordBoardBtn_offset_y
	/// the same way.
	/// </summary>
	public void setGameMapOffset(){		
		GameObject go;
		UIAnchor ua;
		go = GameObject.Find("Anchor_Word_Board");	
		if(go != null){						
			ua = go.GetComponent<UIAnchor>();
			ua.relativeOffset = new Vector2(ua.relativeOffset.x,0.04f-(WordBoardView_offset_y/Screen.height));
			
			ua = GameObject.Find("fm_btn_help").GetComponent<UIAnchor>();
			ua.relativeOffset = new Vector2(ua.relativeOffset.x,-0.045f-(wordBoardBtn_offset_y/Screen.height));
			
			ua = GameObject.Find("GamePlay_SoundButton").GetComponent<UIAnchor>();
			ua.relativeOffset = new Vector2(ua.relativeOffset.x,-0.045f-(wordBoardBtn_offset_y/Screen.height));
		}
	}
	#endregion
	
	#region 对话框队列
	public void addDialogQueue(UnityEngine.Object obj){
		listDialogQueue.Add(obj);
	}
	public void addDialogQueueFirst(UnityEngine.Object obj){
		listDialogQueue.Insert(0,obj);
	}
	/// <summary>
	/// The item is shown at once only when the small dialog already exists and is hidden; otherwise
	/// it waits until a close handler drains the queue. Interactive or big dialogs that are
	/// currently open are not checked.
	/// </summary>
	public void addDialogQueueFirstAndShow(UnityEngine.Object obj){
		listDialogQueue.Insert(0,obj);
		if((null!=goDialog) && (!goDialog.activeSelf)){
			showDialogQueue();
		}
	}		
	public void addDialogQueueAndShow(UnityEngine.Object obj){
		listDialogQueue.Add(obj);
		if((null!=goDialog) && (!goDialog.activeSelf)){
			showDialogQueue();
		}
	}
	
	
	/// <summary>
	/// Outside GAME_OVER, any queued item counts. After game over, only a Dialog of type GAMEOVER
	/// at the head counts, so every other leftover popup is held back. Type checks use exact types.
	/// </summary>
	public bool hasDialogQueue(){		
		if(listDialogQueue.Count>0){
			if(gamePlayState!=GAME_LOGIC_STATE.GAME_OVER){
				return true;
			}else{
				UnityEngine.Object obj = listDialogQueue[0];
				if(obj.GetType()==typeof(Dialog)){
					Dialog dia = (Dialog)obj;
					if(dia.dialogType==Dialog.DIALOG_TYPE.GAMEOVER){						
						return true;
					}else{			
						return false;
					}
				}else{					
					return false;
				}
			}
		}else{
			return false;
		}
	}
	
    /// <summary>
    /// Returns false only while the small dialog is open with the share-app title, matched by
    /// comparing the displayed title text.
    /// </summary>
    public bool hasCanAndroidEscape(){
		bool _return = true;
		if((null!=goDialog) && goDialog.activeSelf){
			string title = Util.Find(goDialog,"Title_Dialog").GetComponent<UILabel>().text;
			if(title.Equals(PersistenceManager.getParamNullForConfig("WORD_SHARE_APP_OPENING_BOARD"))){
				_return = false;
			}
		}		
		return _return;
	}
	/// <summary>
	/// Holds the last item taken from the queue.
	/// </summary>
	UnityEngine.Object objDialog;
	/// <summary>
	/// Removes the head and opens it by its exact type; an item that is neither Dialog nor
	/// InteractiveDialog is dropped without being shown.
	/// </summary>
	public void showDialogQueue(){		
		if(hasDialogQueue()){
			objDialog = listDialogQueue[0];
			listDialogQueue.RemoveAt(0);
			if(objDialog.GetType()==typeof(Dialog)){
				openDialog((Dialog)objDialog);
			}else if(objDialog.GetType()==typeof(InteractiveDialog)){
				openInterDialog((InteractiveDialog)objDialog);
			}
		}
	}
	#endregion
	
	#region 生命值，游戏结束
	/// <summary>
	/// Returns true when the game is already over, or when health is 0 or below, in which case it
	/// also switches to GAME_OVER.
	/// </summary>
	public bool checkGameOver(){
		if(gamePlayState!=GAME_LOGIC_STATE.GAME_OVER){
			if(getPlayer().getHealth()<=0){
				switchGameLogicState(GAME_LOGIC_STATE.GAME_OVER);
				return true;
			}else{
				return false;
			}
		}else{
			return true;
		}		
	}
	#endregion
		
	#region 定义游戏所有城市
	/// <summary>
	/// Builds eleven cities with fixed Ids from 1 to 12, with no 7; their list order is not Id
	/// order, so lookups go by Id.
	/// </summary>
	public void loadCity(){		
		ListCity = new List<City>();				
		
		City city = new City();
		city.Id = 2;
		city.Name = "北京";
		ListCity.Add(city);
		
		city = new City();
		city.Id = 8;
		city.Name = "长沙";
		ListCity.Add(city);
		
		city = new City();
		city.Id = 6;
		city.Name = "重庆";
		ListCity.Add(city);
		
		city = new City();
		city.Id = 4;
		city.Name = "哈尔滨";
		ListCity.Add(city);
		
		city = new City();
		city.Id = 9;
		city.Name = "拉萨";
		ListCity.Add(city);
		
		city = new City();
		city.Id = 11;
		city.Name = "三亚";
		ListCity.Add(city);
		
		city = new City();
		city.Id = 5;
		city.Name = "上海";
		ListCity.Add(city);
		
		city = new City();
		city.Id = 3;
		city.Name = "深圳";
		ListCity.Add(city);
		
		city = new City();
		city.Id = 12;
		city.Name = "台北";
		ListCity.Add(city);
		
		city = new City();
		city.Id = 1;
		city.Name = "太原";
		ListCity.Add(city);
		
		city = new City();
		city.Id = 10;
		city.Name = "乌鲁木齐";
		ListCity.Add(city);
	}
	
	public City getCity(int id){	
		City targetCity = null;
		foreach(City c in ListCity){
			if(c.Id==id){
				targetCity = c;
				break;
			}
		}
		return targetCity;
	}
	#endregion
	
	#region 游戏结束
		
	//判断是否游戏成功结束
	public bool checkIsSuccessGameOver(){
		// Counts as a successful ending only when health is above 0.
		if(getPlayer().getHealth()>0){
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// A living player gets the success music as looping background; otherwise a one-shot fail
	/// sound plays. Rankings are then fetched and the summary dialog is built.
	/// </summary>
	public void gameOver(){
		if(getPlayer().isAlive()){
			AudioClip ac = GameManager.audioManager.getAudioClipByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_GAMEOVER_SUCCESS"));
			GameManager.audioManager.changeMainMenuBGM(ac);
			GameManager.audioManager.playAudioBackground(ac,true);
		}else{
			GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_GAMEOVER_FAIL"));
		}
		GameManager.rankingManager.fetchRankingFromServer();
		Dialog dialog = new Dialog();
		dialog.dialogType = Dialog.DIALOG_TYPE.GAMEOVER;
		dialog.title = PersistenceManager.getParamNullForConfig("WORD_GAME_OVER_TITLE");
		if(checkIsSuccessGameOver()){
			dialog.content = getGameOverContent(true,getPlayer().getMoney());			
		}else{
			dialog.content = getGameOverContent(false,getPlayer().getMoney());
		}		
		// Inserted at the head because after GAME_OVER hasDialogQueue only lets a GAMEOVER dialog
		// through when it is first.
		addDialogQueueFirstAndShow(dialog);
	}
	
	public void gameOverConfirm(){
		
		GameManager.shareManager.hasFinishGame = true;//防止游戏被记录成战败事件
		PersistenceManager.setParam("TCFSJ_HAS_RESUME", "N");
		showEnterName();
	}	
	
	/// <summary>
	/// The config string lists money thresholds with texts, assumed in ascending order, and the
	/// scan runs from the highest down. With "0,A,10000,B,50000,C", money 20000 picks B, and -5
	/// falls back to the first text, A. The default user name is returned only when the list is
	/// empty.
	/// </summary>
	public static string getGameOverContent(bool alive,int money){		
		
		string _return = PersistenceManager.getParamNullForConfig("WORD_DEFAULT_USER_NAME");						
		List<MoneyAndGameOverContent> list = null;
		if(alive){
			string stuff = PersistenceManager.getParamNullForConfig("WORD_GAME_OVER_LIVE");
		    list = getListGameOverContent(stuff);
		}else{			
			string stuff = PersistenceManager.getParamNullForConfig("WORD_GAME_OVER_DEAD");
		    list = getListGameOverContent(stuff);
		}					
		if(list.Count>0){
			MoneyAndGameOverContent mg = null;
			_return = getEncodeGameOverContent(list[0].content);
			for(int i=list.Count-1;i>=0;i--){
				mg = list[i];
				if(money>=mg.money){							
					_return = getEncodeGameOverContent(mg.content);
					break;
				}
			}
		}		
		return _return;
	}
	
	/// <summary>
	/// Fills $MONEY$, $HEALTH$ and $PASSDAY$ from the live game, then passes the result through
	/// Util.encodeContent.
	/// </summary>
	private static string getEncodeGameOverContent(string content){
		string _return = content.Replace("$MONEY$",GameManager.gameLogic.getPlayer().getMoney().ToString());				
		_return = _return.Replace("$HEALTH$",GameManager.gameLogic.getPlayer().getHealth().ToString());
		_return = _return.Replace("$PASSDAY$",GameManager.gameLogic.getPassDay().ToString());
		_return = Util.encodeContent(_return);		
		return _return;
	}
	
	/// <summary>
	/// Reads comma-separated pairs, each a money value followed by its text.
	/// </summary>
	private static List<MoneyAndGameOverContent> getListGameOverContent(string stuff){
		List<MoneyAndGameOverContent> listGameOverContent = new List<MoneyAndGameOverContent>();
		string[] sms = stuff.Split(',');		
		for(int i=0;i<sms.Length;i+=2){			
			MoneyAndGameOverContent mg = new MoneyAndGameOverContent();
			mg.money = int.Parse(sms[i]);
			mg.content = sms[i+1];
			listGameOverContent.Add(mg);
		}
		return listGameOverContent;
	}
	
	
	
	
	
	/// <summary>
	/// Tracks which ListAllEvent indexes have already fired, keyed by the index as a string; it is
	/// static and reset by loadCommon.
	/// </summary>
	private static Hashtable happenEvents;
	
	
	
	public void setEventToHappen(int eventId){
		// Hashtable.Add throws on a duplicate key, so any existing entry is removed first.
		happenEvents.Remove(eventId.ToString());
		happenEvents.Add(eventId.ToString(),eventId.ToString());
	}
	
	public bool hasEventHappen(int eventId){
		return happenEvents.Contains(eventId.ToString());
	}
	
	#endregion
	
	#region 分享游戏的回馈和等待操作
	/// <summary>
	/// Holds a GameEvent or GameEventInteraction while a share is pending; showShareResult clears
	/// it.
	/// </summary>
	public object shareGameEvent;
	
	/// <summary>
	/// On success the event's normal effect is applied and a success dialog lists its cash, health,
	/// debt and deposit; on failure only a message with those values is shown. Either dialog goes
	/// to the head of the queue, and nothing happens when no share is pending.
	/// </summary>
	public void showShareResult(bool isSuccess,string memo){
		if(shareGameEvent != null){			
			if(isSuccess){
				Dialog dia = new Dialog();
				dia.dialogType = Dialog.DIALOG_TYPE.ADV;			
				dia.title = PersistenceManager.getParamNullForConfig("WORD_SHARE_APP_GAME_SUCCESS_TITLE");

				if(shareGameEvent.GetType() == typeof(GameEvent)){
					GameEvent e = (GameEvent) shareGameEvent;
					DialogAction.doEventNormal(e);										
					dia.content = Util.encodeContentByPlayerParams(PersistenceManager.getParamNullForConfig("WORD_SHARE_APP_GAME_SUCCESS_CONTENT"),
							e.getCash(),e.getHealth(),e.getDebt(),0,e.getDeposit());
				}else if(shareGameEvent.GetType() == typeof(GameEventInteraction)){
					GameEventInteraction e = (GameEventInteraction) shareGameEvent;
					DialogAction.doInteractionEventNormal(e);											
					dia.content = Util.encodeContentByPlayerParams(PersistenceManager.getParamNullForConfig("WORD_SHARE_APP_GAME_SUCCESS_CONTENT"),
							e.getCash(),e.getHealth(),e.getDebt(),0,e.getDeposit());
				}
				GameManager.gameLogic.addDialogQueueFirstAndShow(dia);
			}else{
				Dialog dia = new Dialog();
				dia.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
				dia.title = PersistenceManager.getParamNullForConfig("WORD_SHARE_APP_GAME_FAIL_TITLE");			
				if(shareGameEvent.GetType() == typeof(GameEvent)){
					GameEvent e = (GameEvent) shareGameEvent;
					dia.content = Util.encodeContentByPlayerParams(PersistenceManager.getParamNullForConfig("WORD_SHARE_APP_GAME_FAIL_CONTENT"),
							e.getCash(),e.getHealth(),e.getDebt(),0,e.getDeposit());
				}else if(shareGameEvent.GetType() == typeof(GameEventInteraction)){
					GameEventInteraction e = (GameEventInteraction) shareGameEvent;									
					dia.content = Util.encodeContentByPlayerParams(PersistenceManager.getParamNullForConfig("WORD_SHARE_APP_GAME_FAIL_CONTENT"),
							e.getCash(),e.getHealth(),e.getDebt(),0,e.getDeposit());
				}
				GameManager.gameLogic.addDialogQueueFirstAndShow(dia);
			}
		}
		shareGameEvent = null;
	}				
	#endregion
	
	/// <summary>
	/// Reads the XML written by getXmlFromTodayGoods: goodsIndex rebuilds the trade positions,
	/// goodsIdx rebuilds the Ids, and each goods element restores one price in ListGoods.
	/// </summary>
	public void resumeTodayGoods(){
		string xmlData = PersistenceManager.readStringFromFileSystem("TCFSJ_TODAY_GOODS_FILESYS.xml");
		System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();    													
		// With a null XmlResolver, LoadXml does not fetch external resources such as referenced
		// DTDs.
		xmldoc.XmlResolver = null;
        xmldoc.LoadXml(xmlData);
		System.Xml.XmlNode node = xmldoc.SelectSingleNode(@"Root");
		System.Xml.XmlNodeList xmlGoodsList = node.ChildNodes;
		foreach(System.Xml.XmlNode nd in xmlGoodsList){				
			if(nd.Name.Equals("goodsIndex")){
				string[] goodsIndex = nd.Attributes["value"].Value.Trim().Split(','); 
				ListTradeGoodsIndex = new List<int>();
				foreach(var s in goodsIndex){
					ListTradeGoodsIndex.Add(int.Parse(s));
				}
			}else if(nd.Name.Equals("goodsIdx")){
				string[] goodsIdx = nd.Attributes["value"].Value.Trim().Split(','); 
				listTradeGoodsId = new List<int>();
				foreach(var s in goodsIdx){
					listTradeGoodsId.Add(int.Parse(s));
				}
			}else if(nd.Name.Equals("goods")){				
				int goodsId = int.Parse(nd.Attributes["id"].Value.Trim());
				int currentPrice = int.Parse(nd.Attributes["currentPrice"].Value.Trim());
				getGoodsById(ListGoods,goodsId).setCurrentPrice(currentPrice);
			}		
		}		
	}
	
	/// <summary>
	/// Builds the XML by string concatenation: positions [3,0,5] become value="3,0,5", and each
	/// goods adds an id/currentPrice element.
	/// </summary>
	public string getXmlFromTodayGoods(){
		string xmltext = @"<?xml version=""1.0"" encoding=""utf-8""?><Root name=""user_goods"">";		
		string strGoodsIndex = string.Empty;
		foreach(var s in ListTradeGoodsIndex){
			strGoodsIndex += s+",";
		}
		// Removes the trailing comma left by the loop.
		strGoodsIndex = strGoodsIndex.Substring(0,strGoodsIndex.Length-1);
		xmltext += "<goodsIndex name=\"gIndex\" value=\""+strGoodsIndex+"\"></goodsIndex>";
		
		string strGoodsId = string.Empty;
		foreach(var s in listTradeGoodsId){
			strGoodsId += s+",";
		}
		strGoodsId = strGoodsId.Substring(0,strGoodsId.Length-1);
		xmltext += "<goodsIdx name=\"gId\" value=\""+strGoodsId+"\"></goodsIdx>";
		
		foreach(Goods goods in ListGoods){
			xmltext+="<goods ";
			xmltext+="id=\""+goods.Id+"\"  ";
			xmltext+="currentPrice=\""+goods.getCurrentPrice()+"\"  ";
			xmltext+="></goods>";
		}
		xmltext += "</Root>";
		
		return xmltext;
	}
	
	
}
