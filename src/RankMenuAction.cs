/*
 * Switches the main state to the ranking screen on click, but only if this GameObject is named
 * RankingButton.
 */
using UnityEngine;

public class RankMenuAction : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        if (gameObject.name.Equals("RankingButton"))
        {
            GameManager.switchGameMainState(GameManager.GAME_MAINSTATE.RANKING);
        }
    }
}
