/*
 * A click on ShareButton starts a normal share through GameManager's share manager. It then builds
 * a closable message board of type SHARE_APP with the configured share text, and hands it to the
 * queue-and-show call.
 */
using UnityEngine;

public class ShareMenuAction : MonoBehaviour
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
        if (gameObject.name.Equals("ShareButton"))
        {
            
            GameManager.shareManager.shareMe(ShareManager.SHARE_TYPE.NORMAL);

            MessageBoard messageBoard = new MessageBoard();
            messageBoard.gameEventType = MessageBoard.MSG_BOARD_TYPE.SHARE_APP;

            messageBoard.content = PersistenceManager.getParamNullForConfig("WORD_MAINMENU_SHARE_APP_MEMO");
            messageBoard.isShowClose = true;
            GameManager.instance.addMessageBoardQueueAndShow(messageBoard);
       
        }
      
    }
}
