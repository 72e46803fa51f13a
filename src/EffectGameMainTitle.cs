/*
 * Applies the main title text, font and size from config to this object's UILabel at Start. It
 * then scales the object named "GameMainTitle" uniformly by a configured factor; that object need
 * not be this one. The font path loads through Resources.
 */
using UnityEngine;

public class EffectGameMainTitle : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Font font = Resources.Load(PersistenceManager.getParamNullForConfig("GameMainTitle_font")) as Font;
        int fontsize = PersistenceManager.getParamIntNullForConfig("GameMainTitle_fontsize");
        string title = PersistenceManager.getParamNullForConfig("GameMainTitle");
        UILabel label = gameObject.GetComponent<UILabel>();
        label.text = title;
        label.trueTypeFont = font;
        label.fontSize = fontsize;

        float scale = PersistenceManager.getParamFloatNullForConfig("GameMainTitle_font_scale");
        GameObject.Find("GameMainTitle").transform.localScale =new Vector3(scale,scale,scale);

    }

    void Update()
    {
    }
	
}
