/*
 * Leaving the ranking screen returns to the main menu. Once per finished game, while sharing is
 * active, it also shows a share message board and starts a score share.
 */
using UnityEngine;

public class RankingCanelAction : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnClick() {
		GameManager.switchGameMainState(GameManager.GAME_MAINSTATE.MAINMENU);
		
		if(GameManager.shareManager.hasFinishGame && GameManager.shareManager.isActiveShare()) {
			MessageBoard mb = new MessageBoard();
			mb.gameEventType = MessageBoard.MSG_BOARD_TYPE.SHARE_APP;
			mb.content = PersistenceManager.getParamNullForConfig("WORD_SCORE_SHARE_APP_MEMO");
			mb.isShowClose = true;
			GameManager.instance.addMessageBoardQueueAndShow(mb);
			GameManager.shareManager.shareMe(ShareManager.SHARE_TYPE.SCORE);
			// Clearing the flag keeps the share from repeating on later visits.
			GameManager.shareManager.hasFinishGame = false;
		}
	}
}
