/*
 * Closes the bank tab through the game logic whenever this object is clicked.
 */
using UnityEngine;

public class BankCloseAction : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnClick(){
        GameManager.gameLogic.closeBankTab();
    }
}
