/*
 * Describes a dialog by type, title and content, plus a string-keyed parameter table and an
 * optional GameEvent. clearParams must run before setParam, because the table is null until it
 * does. setParam uses Hashtable.Add, so adding a key that is already present throws
 * ArgumentException.
 */
using UnityEngine;
using System.Collections;

public class InteractiveDialog : MonoBehaviour
{

    public enum INTER_DIALOG_TYPE
    {
        HOSPITAL = 0, BANK = 1, PAYBACK = 2, RENTING = 3, INTERACTION_EVENT = 4
    };
    public INTER_DIALOG_TYPE dialogType;
    public string title;
    public string content;
    private Hashtable param;
    //自带事件的话 可以直接赋值在这里
    public GameEvent gameEvent;
    public void clearParams()
    {
        param = new Hashtable();
    }
    public void setParam(string key, object value)
    {
        param.Add(key, value);
    }
    /// <summary>
    /// The as string cast yields null for a missing key or for a value that is not a string; the
    /// typed getters below parse that same lookup.
    /// </summary>
    public string getParams(string key)
    {
        return param[key] as string;
    }
    public float getParamsToFloat(string key)
    {
        return float.Parse((param[key] as string));
    }
    public int getParamsToInt(string key)
    {
        return int.Parse((param[key] as string));
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Accept()
    {
        switch (dialogType)
        {
            case INTER_DIALOG_TYPE.HOSPITAL:
                break;
            case INTER_DIALOG_TYPE.BANK:
                break;
            case INTER_DIALOG_TYPE.PAYBACK:
                break;
            case INTER_DIALOG_TYPE.RENTING:
                break;                
        }
    }
}
