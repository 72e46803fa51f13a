/*
 * A sound on/off button: clicking flips the global AudioManager.mEnableAudio flag, enables or
 * disables the two audio sources found in Start, shows the SoundBanBackground texture while sound
 * is off, and saves the choice. OnEnable and the static turnOnOffAudioTexture bring the texture
 * and main-menu music back in line with the current flag.
 */
using UnityEngine;

public class SoundAction : MonoBehaviour {
	
	GameObject Audio_Background;
	GameObject Audio_Effect;
	GameObject SoundBanBackground;
	// Use this for initialization
	void Start () {
		Audio_Background = GameObject.Find ("Audio_Background");
		Audio_Effect = GameObject.Find ("Audio_Effect");
		GameObject.Find ("SoundBanBackground").GetComponent<UITexture> ().enabled = !AudioManager.mEnableAudio;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable(){
		// OnEnable runs before Start on first activation, so the static method looks objects up
		// itself instead of using the fields.
		turnOnOffAudioTexture ();
	}
	
	#region OnClick()
	public static void turnOnOffAudioTexture(){
		if (AudioManager.mEnableAudio) {
			if(GameObject.Find ("SoundBanBackground")!=null){
				GameObject.Find ("SoundBanBackground").GetComponent<UITexture>().enabled = false;
				if(GameManager.gameMainState==GameManager.GAME_MAINSTATE.MAINMENU){
					GameManager.audioManager.playAudioBackground(AudioManager.ac_mainMenu,false);
				}else{
					// Outside the main menu, an enabled flag stops background music instead of
					// resuming it.
					GameManager.audioManager.stopAudioBackground();
				}
			}
		}else{
			if(GameObject.Find ("SoundBanBackground")!=null){
				GameObject.Find ("SoundBanBackground").GetComponent<UITexture>().enabled = true;
			}
		}
	}
	
	void OnClick () {
		// The flag is flipped first, so the branch below applies the new state.
		AudioManager.mEnableAudio = !AudioManager.mEnableAudio;
		
		if (AudioManager.mEnableAudio) {
			Audio_Background.GetComponent<AudioSource>().enabled = true;
			Audio_Effect.GetComponent<AudioSource>().enabled = true;
			if(GameManager.gameMainState==GameManager.GAME_MAINSTATE.MAINMENU){
				GameManager.audioManager.playAudioBackground(AudioManager.ac_mainMenu,false);
			}
			GameObject.Find ("SoundBanBackground").GetComponent<UITexture>().enabled = false;
			AudioManager.saveTurnOnOffAudio(true);
		} else {
			Audio_Background.GetComponent<AudioSource>().enabled = false;
			Audio_Effect.GetComponent<AudioSource>().enabled = false;
			GameObject.Find ("SoundBanBackground").GetComponent<UITexture>().enabled = true;
			AudioManager.saveTurnOnOffAudio(false);
		}
	}
	#endregion
}
