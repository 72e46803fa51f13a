/*
 * Rebuilds the local ranking list each time the object is enabled. Old ranking rows are destroyed
 * and one row is created from the prefab for each local entry. The name is green for players with
 * health above 0 and red otherwise. The grid is repositioned a moment later in a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ranking_Local_ContentEnable : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnEnable() {
		// Skipped until the game logic exists and the local ranking panel is active in the scene.
		if(GameManager.gameLogic != null && GameObject.Find("Ranking_Local") != null) {
			// Every object tagged RankingItem is destroyed, including rows under the server list.
			GameObject[] goRankingItems = GameObject.FindGameObjectsWithTag("RankingItem");
			foreach (GameObject goRankingItem in goRankingItems) {
				Destroy(goRankingItem);
			}
			
			List<Ranking> list = GameManager.rankingManager.getLocalRankingList(true);
			
			if(list.Count > 0){
				for(int i=0;i<list.Count;i++) {
					Ranking ranking = list[i];
					GameObject RankingItem = (GameObject)Instantiate(GameManager.rankingManager.goRankingItemPrefab);
					if(ranking.HEALTH > 0) {
						Util.Find(RankingItem,"Label_Ranking_Name").GetComponent<UILabel>().text = "[00FF00]" + ranking.NAME + "[-]";
					} else {
						Util.Find(RankingItem,"Label_Ranking_Name").GetComponent<UILabel>().text = "[FF0000]" + ranking.NAME + "[-]";
					}
					Util.Find(RankingItem,"Label_Ranking_Name").GetComponent<UILabel>().color = new Color(0,255,0);
					Util.Find(RankingItem,"Label_Ranking_Money_Value").GetComponent<UILabel>().text = ranking.MONEY.ToString();
					Util.Find(RankingItem,"Label_Ranking_Health_Value").GetComponent<UILabel>().text = ranking.HEALTH.ToString();
					Util.Find(RankingItem,"Label_Ranking_Reputation_Value").GetComponent<UILabel>().text = ranking.REPUTATION_NAME;
					RankingItem.transform.parent = GameObject.Find("Ranking_Local_UIGrid").transform;
					RankingItem.transform.localScale = new Vector3(1,1,1);
				}
				StartCoroutine("rankingListReposition");
			}
		}
	}
	
	IEnumerator rankingListReposition() {
		// Destroy takes effect only at the end of the frame, so waiting lets the grid lay out just
		// the new rows.
		yield return new WaitForSeconds(0.001f);
		GameObject.Find("Ranking_Local_UIGrid").GetComponent<UIGrid>().Reposition();
		UIScrollBar ub =Util.Find(GameObject.Find("Ranking_LocalList"),"Scroll Bar").GetComponent<UIScrollBar>();
		ub.value = 0.0001f;
	}
}
