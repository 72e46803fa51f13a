/*
 * Collects ad settings from the Android host activity once, at Awake. The result of the activity's
 * getUInfo call is kept raw in AD_XML and parsed as XML whose Root children carry key and value
 * attributes. These fill EMAIL and the ordered banner and interstitial id lists, and the device id
 * is read afterwards. On other platforms the static defaults remain.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public class AndroidInterface : MonoBehaviour {
    public static string EMAIL;
	// Use this for initialization

    public static List<string> listBannerId = new List<string>();
    /// <summary>
    /// Static and never cleared, so each Awake on Android appends its ids again.
    /// </summary>
    public static List<string> listInterstitialId = new List<string>();
    public static string AD_XML = "no info!";

    public static string DEVICE_ID = "no";
    void Awake() 
    {
        if (Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            string adMsg = jo.Call<string>("getUInfo", "1", "2");
            #region 解析ADXML
            AD_XML = adMsg;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(adMsg);
                XmlNode rootNode = doc.SelectSingleNode("Root");
                XmlNodeList listNode = rootNode.ChildNodes;
                // Keys are matched exactly after trimming. Unknown keys are skipped, EMAIL keeps
                // the last value seen, and ids are appended in document order.
                foreach (XmlNode node in listNode)
                {
                    // A child without key or value attributes throws here; the catch below ends
                    // parsing and keeps the entries added before it.
                    string key = node.Attributes["key"].Value.Trim();
                    string value = node.Attributes["value"].Value.Trim();
                    if (key.Equals("EMAIL"))
                    {
                        EMAIL = value;
                    }
                    else if (key.Equals("ADMOB_ANDROID_BANNER_ID"))
                    {
                        listBannerId.Add(value);
                    }
                    else if (key.Equals("ADMOB_ANDROID_INTERSTITIAL_ID"))
                    {
                        listInterstitialId.Add(value);
                    }
                }
            }
            catch (Exception) { }
            #endregion

            //获取设备号
            DEVICE_ID = jo.Call<string>("getAndroidId", "1");
        
        }
            
    }
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
