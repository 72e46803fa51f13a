/*
 * Carries what a dialog shows: a DIALOG_TYPE choosing its kind, title and content text, and
 * references to a GameEvent and a GameEventInteraction; Start and Update do nothing.
 */
using UnityEngine;

public class Dialog : MonoBehaviour {


    public enum DIALOG_TYPE
    {
        EVENT=0,
        MESSAGE=1,
        GAMEOVER=2,
        GAMEINTRO=3,
        INTERACTION_EVENT = 4,
        SPECIAL_STATEMENT = 5,
        GAME_REMARKS = 6,
        ADV = 7,
        SHARE_APP = 8,
    }

    public DIALOG_TYPE dialogType;
    public string title;
    public string content;
    public GameEvent gameEvent;
    public GameEventInteraction gameEventInteraction;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
