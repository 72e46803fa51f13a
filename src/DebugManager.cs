/*
 * Keeps the most recent debug messages, at most six, in a static list and shows them joined by
 * "|||" on a UILabel named Debug_Label. setDebugInfo passes messages through only in the
 * SHOW_AD_BANNER_INFO mode, but it always remembers the latest one. setDebugState can then show
 * that message again when switching back to that mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares the same history.
    /// </summary>
    static List<string> listDebugInfo = new List<string>();
    public enum DEBUG_MAINSTATE
    {
        /// <summary>
        /// 显示广告选单调试信息
        /// </summary>
        SHOW_AD_BANNER_INFO = 0,
        /// <summary>
        /// 显示UUID信息
        /// </summary>
        UINFO = 1,
        /// <summary>
        /// 显示广告高度信息
        /// </summary>
        BANNER_HEIGHT = 2,
        /// <summary>
        /// 显示DeviceId
        /// </summary>
        ANDROID_DEVICE_ID = 3,
        /// <summary>
        /// 显示水货处理的XML
        /// </summary>
        SHUIHUO_XML = 4,

    };

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    static string preDebugInfo;
    /// <summary>
    /// Defaults to SHOW_AD_BANNER_INFO (value 0), so messages are shown before setDebugState is
    /// ever called.
    /// </summary>
    static DEBUG_MAINSTATE debugState;
    //切换调试状态
    public static void setDebugState(DEBUG_MAINSTATE state)
    {
        debugState = state;
        switch (debugState)
        {
            case DEBUG_MAINSTATE.SHOW_AD_BANNER_INFO:
                //显示广告模式
                setDebugInfoWhatEver(preDebugInfo);
                break;
            case DEBUG_MAINSTATE.UINFO:
                //UUID模式
                break;
            case DEBUG_MAINSTATE.BANNER_HEIGHT:
                //显示广告条高度模式
                break;
            case DEBUG_MAINSTATE.ANDROID_DEVICE_ID:
                //显示设备Id
                break;
        }
    }

    /// <summary>
    /// 设置调试信息
    /// </summary>
    /// <param name="debugInfo"></param>
    public static void setDebugInfoWhatEver(string debugInfo)
    {
        // The check runs before the add, which caps the list at six: with six entries, the oldest
        // is dropped and then the new one is added.
        if (listDebugInfo.Count > 5)
        {
            listDebugInfo.RemoveAt(0);
        }

        listDebugInfo.Add(debugInfo);

        // The history is updated even when the label is not present.
        GameObject gODebugInfo = GameObject.Find("Debug_Label");
        if (gODebugInfo != null)
        {
            // Concatenating onto null treats it as empty, and the text ends with a trailing "|||".
            string debug = null;
            foreach (string info in listDebugInfo)
            {
                debug += info + "|||";
            }
            gODebugInfo.GetComponent<UILabel>().text = debug;
        }
    }

    public void setDebugInfo(string debugInfo)
    {
        switch (debugState)
        {
            case DEBUG_MAINSTATE.SHOW_AD_BANNER_INFO:
                //显示广告模式
                setDebugInfoWhatEver(debugInfo);
                break;
            case DEBUG_MAINSTATE.UINFO:
                //UUID模式
                break;
            case DEBUG_MAINSTATE.BANNER_HEIGHT:
                //显示广告条高度模式
                break;
            case DEBUG_MAINSTATE.ANDROID_DEVICE_ID:
                //显示设备Id
                break;
        }

        // Saved in every mode, so setDebugState can show it later.
        preDebugInfo = debugInfo;
    }
}
