/*
 * Rebuilds the server ranking list each time the object is enabled, in the same way as the local
 * list. The rows come from the server ranking for the current player and user name, and only the
 * row marked isMe is recoloured.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ranking_Server_ContentEnable : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnEnable() {
		//至少他要初始化過！
		if(GameManager.gameLogic != null && GameObject.Find("Ranking_Server") != null) {
			GameObject[] goRankingItems = GameObject.FindGameObjectsWithTag("RankingItem");
			foreach (GameObject goRankingItem in goRankingItems) {
				Destroy(goRankingItem);
			}
			
			// An empty list leaves the grid without rows and starts no reposition.
			List<Ranking> list = GameManager.rankingManager.getServerRankingList(GameManager.gameLogic.getPlayer(), Player.userName);
			
			if(list.Count > 0){
				for(int i=0;i<list.Count;i++) {
					Ranking ranking = list[i];
					GameObject RankingItem = (GameObject)Instantiate(GameManager.rankingManager.goRankingItemPrefab);
					Util.Find(RankingItem,"Label_Ranking_Name").GetComponent<UILabel>().text = ranking.NAME;
					if(ranking.isMe) {
						Util.Find(RankingItem,"Label_Ranking_Name").GetComponent<UILabel>().color = new Color(0,255,0);
					}
					Util.Find(RankingItem,"Label_Ranking_Money_Value").GetComponent<UILabel>().text = ranking.MONEY.ToString();
					Util.Find(RankingItem,"Label_Ranking_Health_Value").GetComponent<UILabel>().text = ranking.HEALTH.ToString();
					Util.Find(RankingItem,"Label_Ranking_Reputation_Value").GetComponent<UILabel>().text = ranking.REPUTATION_NAME;
					RankingItem.transform.parent = GameObject.Find("Ranking_Server_UIGrid").transform;
					RankingItem.transform.localScale = new Vector3(1,1,1);
				}
				StartCoroutine("rankingListReposition");
			}
		}
	}
	
	IEnumerator rankingListReposition() {
		// The short wait moves the reposition past the end of the frame, when the destroyed rows
		// are gone; the scroll bar is then set just above zero.
		yield return new WaitForSeconds(0.001f);
		GameObject.Find("Ranking_Server_UIGrid").GetComponent<UIGrid>().Reposition();
		UIScrollBar ub =Util.Find(GameObject.Find("Ranking_ServerList"),"Scroll Bar").GetComponent<UIScrollBar>();
		ub.value = 0.0001f;
	}
}
