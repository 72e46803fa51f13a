/*
 * Handles the main menu buttons. One script sits on each button and picks its action from the
 * GameObject's name. It either switches the game's main state through GameManager or shows the
 * restart confirmation panel. On hover it drives the button's Animator between its selected and
 * idle states.
 */
using UnityEngine;
using System;

public class MainMenuAction : MonoBehaviour
{
   public const int MENU_STATE_STAY = 0;
   public const int MENU_STATE_SELECT = 1;
   private Animator m_ani;
	// Use this for initialization
	void Start ()
	{
        // The Animator must be on the same GameObject, because OnHover uses it without a null
        // check.
        m_ani = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnClick(){
        if (gameObject.name.Equals("ExitButton"))
        {
            GameManager.switchGameMainState(GameManager.GAME_MAINSTATE.EXITMENU);
        }
        else if (gameObject.name.Equals("RestartButton"))
        {
            // Restart only shows the confirmation panel; RestartAcceptAction makes the actual
            // state switch.
            GameManager.Restart_Accept.SetActive(true);
        }
        else if (gameObject.name.Equals("ResumeButton"))
        {
            GameManager.switchGameMainState(GameManager.GAME_MAINSTATE.GAME_RESUME);
        }
        else if (gameObject.name.Equals("StartButton"))
        {
            GameManager.switchGameMainState(GameManager.GAME_MAINSTATE.GAME_PLAY);
        }
        else if (gameObject.name.Equals("RankingButton"))
        {
            GameManager.switchGameMainState(GameManager.GAME_MAINSTATE.RANKING);
        }
    }
    void OnHover(bool isOver)
    {
        if (isOver)
        {
            m_ani.SetInteger("MainMenuState", MENU_STATE_SELECT);
        }
        else
        {
            m_ani.SetInteger("MainMenuState", MENU_STATE_STAY);
        }
       
    }
}
