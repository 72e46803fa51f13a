/*
 * Accepts the typed player name. An empty name only shows a warning in the dialog. Otherwise the
 * name is stored, the local ranking is written, the ranking screen is shown and the score is sent
 * to the server.
 */
using UnityEngine;

public class EnterNameAcceptAction : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnClick() {
		string name = GameObject.Find("Label_YourName").GetComponent<UILabel>().text;
		
		if(name != null && !string.Empty.Equals(name)) {
			GameManager.gameLogic.closeEnterName();
			Player.userName = name;
			
			Player player = GameManager.gameLogic.getPlayer();
			// The score is net worth: cash 1000, deposit 500 and debt 300 give 1200.
			int rankingNumber = player.getCash() + player.getDeposit() - player.getDebt();
			//write local ranking
			GameManager.rankingManager.writeLocalRanking(player);
			
			GameManager.switchGameMainState(GameManager.GAME_MAINSTATE.MAINMENU);
			GameManager.switchGameMainState(GameManager.GAME_MAINSTATE.RANKING);
			
			//send ranking to server
			GameManager.netManager.updateRankingToServer(name, rankingNumber, player.getHealth(), true);
		} else {
			GameObject.Find("EnterName_Content_Dialog").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_NOT_EMPTY_NAME");
		}
	}
	
	
}
