/*
 * Answers the restart confirmation panel: Button_Accept switches the main state to GAME_PLAY, and
 * Button_Cancel hides the shared Restart_Accept panel again.
 */
using UnityEngine;

public class RestartAcceptAction : MonoBehaviour
{
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

    void OnClick(){
        if (gameObject.name.Equals("Button_Accept"))  {
            GameManager.switchGameMainState(GameManager.GAME_MAINSTATE.GAME_PLAY);
        }
        else if (gameObject.name.Equals("Button_Cancel"))
        {
            GameManager.Restart_Accept.SetActive(false);

        }
    }
}
