/*
 * Drives the in-game function buttons and tells them apart by GameObject name. Clicks switch the
 * game logic to the shop, bank, hospital, payback or agency screens, but only once a city is
 * chosen; otherwise a choose-city prompt is shown. The back-to-menu button works in either case.
 * The exam and help buttons register themselves in static fields in Start, so CloseAllAnimator can
 * stop their hint animation and restore their scale from anywhere.
 */
using UnityEngine;

public class GamePlayFunctionAction : MonoBehaviour {
	
	public enum ANIMATOR_SWITCH_STATE {
		SHOW_EXAM, 				//見面提示
		CLOSE_EXAM, 			//關閉面提示
		SHOW_HELP, 				//幫助提示
		CLOSE_HELP				//關閉幫助提示
	};
	
	public Animator m_ani;
	/// <summary>
	/// Set in Start by the button with the matching name; each stays null until that button has
	/// started.
	/// </summary>
	public static GamePlayFunctionAction gpfaExam;
	public static GamePlayFunctionAction gpfaHelp;
	
	public static void CloseAllAnimator() {
		if(gpfaExam != null) {
			gpfaExam.ActiveAnimator(ANIMATOR_SWITCH_STATE.CLOSE_EXAM);
		}
		if(gpfaHelp != null) {
			gpfaHelp.ActiveAnimator(ANIMATOR_SWITCH_STATE.CLOSE_HELP);
		}
	}
	
	/// <summary>
	/// Each state acts only on the button whose name matches it and does nothing on any other
	/// object, so it can be called on any instance.
	/// </summary>
	public void ActiveAnimator(ANIMATOR_SWITCH_STATE state) {
		switch (state) {
			case ANIMATOR_SWITCH_STATE.SHOW_EXAM://見面提示
			{
				if(this.gameObject.name.Equals("fm_btn_exam")) {
					this.m_ani.enabled = true;
				}
			}
			break;
			case ANIMATOR_SWITCH_STATE.CLOSE_EXAM://關閉面提示
			{
				if(this.gameObject.name.Equals("fm_btn_exam")) {
					this.m_ani.enabled = false;
					// Closing restores the scale saved in Start, undoing whatever scale the
					// animation left behind.
					this.gameObject.transform.localScale = new Vector3(this.org_x,this.org_y,this.org_z);
				}
			}
			break;
			case ANIMATOR_SWITCH_STATE.SHOW_HELP://幫助提示
			{
				if(this.gameObject.name.Equals("fm_btn_help")) {
					this.m_ani.enabled = true;
				}
			}
			break;
			case ANIMATOR_SWITCH_STATE.CLOSE_HELP://關閉幫助提示
			{
				if(this.gameObject.name.Equals("fm_btn_help")) {
					this.m_ani.enabled = false;
					this.gameObject.transform.localScale = new Vector3(this.org_x,this.org_y,this.org_z);
				}
			}
			break;
			default:
			break;
		}
	}
	
	private float org_x;
	private float org_y;
	private float org_z;
	
	/// <summary>
	/// The original scale must be saved and m_ani fetched before the close calls below, because
	/// closing uses both.
	/// </summary>
	private void Start ()
	{
		org_x = this.gameObject.transform.localScale.x;
		org_y = this.gameObject.transform.localScale.y;
		org_z = this.gameObject.transform.localScale.z;
		
		m_ani = GetComponent<Animator>();
		//初始化都是playstop
		ActiveAnimator(ANIMATOR_SWITCH_STATE.CLOSE_EXAM);
		ActiveAnimator(ANIMATOR_SWITCH_STATE.CLOSE_HELP);
		
		if(this.gameObject.name.Equals("fm_btn_exam"))
		{
			// If several objects share this name, the last one to start holds the static slot.
			gpfaExam = this;
		}
		else if(this.gameObject.name.Equals("fm_btn_help"))
		{
			gpfaHelp = this;
		}
	}
	
	private void Update () {
		
	}
	
	private bool checkInCity() {
		return GameManager.gameLogic.hasCurrentCity;
	}
	
	private void OnClick() {
		if(this.gameObject.name.Equals("fm_btn_backMainMenu")) {
			GameManager.switchGameMainState(GameManager.GAME_MAINSTATE.MAINMENU);
		} else if(checkInCity()) {
			if(this.gameObject.name.Equals("fm_btn_buysell")) {
				GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_IN_BUYSELL"));
				GameManager.gameLogic.switchGameLogicState(GameLogic.GAME_LOGIC_STATE.PLAYER_BUYSELL_TAB);
			} else if(this.gameObject.name.Equals("fm_btn_bank")) {
				GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_IN_BANK"));
				GameManager.gameLogic.showBankTab();
			} else if(this.gameObject.name.Equals("fm_btn_hospital")) {
				GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_IN_HOSPITAL"));
				GameManager.gameLogic.switchGameLogicState(GameLogic.GAME_LOGIC_STATE.PLAYER_BUY_HEALTH);
			} else if(this.gameObject.name.Equals("fm_btn_payback")) {
				GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_IN_PAYBACK"));
				GameManager.gameLogic.switchGameLogicState(GameLogic.GAME_LOGIC_STATE.PLAYER_PAY_MONEY_BACK);
			} else if(this.gameObject.name.Equals("fm_btn_renting")) {
				GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_IN_AGENCY"));
				GameManager.gameLogic.switchGameLogicState(GameLogic.GAME_LOGIC_STATE.PLAYER_BUY_STORE);
			} else if(this.gameObject.name.Equals("fm_btn_help")) {
				
			}
		} else {
			Dialog d = new Dialog();
			d.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
			d.title = PersistenceManager.getParamNullForConfig("WORD_CHOOSE_CITY_START_TITLE");
			d.content = PersistenceManager.getParamNullForConfig("WORD_CHOOSE_CITY_START");
			GameManager.gameLogic.addDialogQueueAndShow(d);
		}
	}
}
