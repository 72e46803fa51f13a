/*
 * Handles the message board buttons. The link button opens the URL held by the MessageBoard
 * component on the same GameObject. Cancel closes the board and then calls showMessageBoardQueue
 * so that remaining boards can appear.
 */
using UnityEngine;

public class MessageBoardAction : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick(){
        if (gameObject.name.Equals("Button_Message_Board_Link"))
        {  
            MessageBoard messageBoard = GetComponent<MessageBoard>();
            Application.OpenURL(messageBoard.link);   
        }
        else if (gameObject.name.Equals("Button_Message_Board_Cancel"))
        {
            GameManager.instance.closeAdBoard();
            GameManager.instance.showMessageBoardQueue();
        }
    }
}
