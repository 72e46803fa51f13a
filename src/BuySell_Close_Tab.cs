/*
 * Closes the buy and sell tab and puts the game logic back into its waiting-for-player state.
 */
using UnityEngine;

public class BuySell_Close_Tab : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnClick()
    { 
        GameManager.gameLogic.closeGame_BuySell_Tab(); 
        GameManager.gameLogic.switchGameLogicState(GameLogic.GAME_LOGIC_STATE.WAITTING_PALYER);
    }
}
