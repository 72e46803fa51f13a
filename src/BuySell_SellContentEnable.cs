/*
 * Reloads the sell list through the game logic each time this content is enabled.
 */
using UnityEngine;

public class BuySell_SellContentEnable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnEnable()
    {
        GameManager.gameLogic.reloadSellList(); 
           
    }
}
