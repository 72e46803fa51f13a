/*
 * Handles a click on a city object. Picking the city the player is already in only shows a message
 * and plays a sound. Picking any other city makes it the current city and moves the game logic
 * into its city-choosing state.
 */
using UnityEngine;

public class CityAction : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnClick() {
		City city = this.GetComponent<City>();
		
		// Cities are compared by Id, so a different City component with the same Id still counts
		// as the current city.
		if(GameManager.gameLogic.hasCurrentCity && GameManager.gameLogic.currentCity.Id == city.Id) {
			Dialog private_dialog = new Dialog();
			private_dialog.dialogType = Dialog.DIALOG_TYPE.MESSAGE;
			private_dialog.title = PersistenceManager.getParamNullForConfig("WORD_STILL_THIS_CITY_TITLE");
			private_dialog.title = private_dialog.title.Replace("$CITY$",GameManager.gameLogic.currentCity.Name);
			private_dialog.content = PersistenceManager.getParamNullForConfig("WORD_STILL_THIS_CITY_CONTENT");
			private_dialog.content = private_dialog.content.Replace("$CITY$",GameManager.gameLogic.currentCity.Name);
			GameManager.gameLogic.addDialogQueueAndShow(private_dialog);
			GameManager.audioManager.playAudioEffectByPath(PersistenceManager.getParamNullForConfig("AUDIO_PATH_ALREADY_IN_CITY"));
		} else {
			GameManager.gameLogic.setCurrentCity(city);
			GameManager.gameLogic.switchGameLogicState(GameLogic.GAME_LOGIC_STATE.PLAYER_CHOOSE_CITY);
		}
	}
}
