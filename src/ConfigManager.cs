/*
 * Loads key/value settings from the "Data/config" text resource into a static Hashtable that
 * static getters read by key. Awake creates the table and parses the XML, so the getters work only
 * after it has run. While parsing, two flags that control the word-prefix voice are also set.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

public class ConfigManager : MonoBehaviour {

    public const int UN_INIT_NUMBER = int.MinValue;
    public const string EVENT_CONFIG_CASH_GOODS_TAG = "|goods";
    public const string EVENT_CONFIG_CASH_LEFT_MIN_TAG = "|left_min";
    public const string TCFSJ_GAME_EVENT_FILENAME = "game_event";
    public const string TCFSJ_GAME_GOODS_FILENAME = "game_goods";
    public const string TCFSJ_GAME_COMMON_FILENAME = "game_common";

    public string xmldata;

    /// <summary>
    /// Holds one value per key; a later duplicate replaces an earlier one.
    /// </summary>
    private static Hashtable param;	//  配置文件的根节点下的Attribute

    //判断是否播放单词前缀
    public static bool isPrefixWhereIsVoice;
    //判断是否仅仅播放音效、不播放人声
    public static bool isPrefixWhereIsVoiceOnlyAudio = true;

    //测评表术语判断相关
    private static Dictionary<string, int> bz;


    // Use this for initialization
    void Awake()
    {
        param = new Hashtable();

        TextAsset asset = (TextAsset)Resources.Load("Data/config");
        loadParams(asset.text.Trim());
    }

    /// <summary>
    /// Can be called again with more XML: matching keys are replaced and other keys stay.
    /// </summary>
    public void loadParams(string xml)
    {
        // Kept because GetAllData parses this string again each time it is called.
        xmldata = xml;

        XmlNodeList nodelist = GetAllData();
        foreach (XmlNode node in nodelist)
        {
            configParams(node);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    /**
     * 根据key来获取配置文件里的参数
     * 
     * @param key
     * @return
     */
    public static string getParams(string key)
    {
        // The Hashtable indexer returns null for a missing key.
        return (string)param[key];
    }

    /**
     * 根据key来获取配置文件里的参数(float)
     * <floatParam key="VOICE_TOPIC_SPEED_MAX" value="2000" />
     */
    public static float getParamsToFloat(string key)
    {

        // float.Parse uses the current culture and throws if the key is missing or the value is
        // not a number.
        float valueFloat = float.Parse((string)param[key]);
        return valueFloat;
    }

    /**
     * 根据key来获取配置文件里的参数(int)
     * 
     * @param key
     * @return
     * <intParam key="LOADING_UI_FONTSIZE" value="25" />
     */
    public static int getParamsToInt(string key)
    {

        int valueInt = int.Parse((string)param[key]);
        return valueInt;
    }

    void configParams(XmlNode node)
    {
        //先移除掉相同的key
        param.Remove(node.Attributes["key"].Value);
        //再add
        param.Add(node.Attributes["key"].Value, node.Attributes["value"].Value);

        //判断是否播放单词前缀
        string value = node.Attributes["value"].Value;
        switch (node.Attributes["key"].Value)
        {
            case "isPrefixWhereIsVoice":
                // Only the exact string "false" turns a flag off; any other value, including
                // "False", turns it on.
                if (value == "false")
                {
                    isPrefixWhereIsVoice = false;
                }
                else
                {
                    isPrefixWhereIsVoice = true;
                }
                break;

            //判断是否仅仅播放音效、不播放人声
            case "isPrefixWhereIsVoiceOnlyAudio":
                if (value == "false")
                {
                    isPrefixWhereIsVoiceOnlyAudio = false;
                }
                else
                {
                    isPrefixWhereIsVoiceOnlyAudio = true;
                }
                break;
        }
    }



    /**
     * 获取配置文件的所有节点数据
     * @return
     */
    public XmlDocument LoadXmlByData()
    {
        //// Open the config XML file
        XmlDocument binDoc = new XmlDocument();
        binDoc.LoadXml(xmldata);
        return binDoc;
    }

    /**
  * 获取配置文件的所有节点数据
  * @return
  */
    public XmlNodeList GetAllData()
    {
        XmlDocument binDoc = LoadXmlByData();
        XmlNode Root = binDoc.SelectSingleNode("Root");//指向根节点 
        XmlNodeList nodeList = Root.ChildNodes;
        return nodeList;
    }



    public static bool hasLocalDebug()
    {
        // True only when LOCAL_DEBUG is exactly "Y".
        if (getParams("LOCAL_DEBUG").Equals("Y"))
        {
            return true;
        }
        return false;
    }
}
