/*
 * Styles the UILabel on this GameObject at Start with the exit title text, font and font size from
 * config. The font is a Resources path, and a missing or non-Font asset leaves trueTypeFont null.
 */
using UnityEngine;

public class EffectExitGameTitle : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Font font = Resources.Load(PersistenceManager.getParamNullForConfig("ExitGameTitle_font")) as Font;
        int fontsize = PersistenceManager.getParamIntNullForConfig("ExitGameTitle_fontsize");
        string title = PersistenceManager.getParamNullForConfig("ExitGameTitle");
        UILabel label = gameObject.GetComponent<UILabel>();
        label.text = title;
        label.trueTypeFont = font;
        label.fontSize = fontsize;
        
    }
	
}
