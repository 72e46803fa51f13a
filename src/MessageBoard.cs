/*
 * Data for one message board entry with no behaviour of its own; the close button shows unless
 * isShowClose is cleared.
 */
using UnityEngine;

public class MessageBoard : MonoBehaviour {
    
    public enum MSG_BOARD_TYPE
    {
        NORMAL = 0,//普通
        SHARE_APP = 1,//分享应用

    };
    public string id; 
    public string link; 
    public string link_title; 
    public string content;
    public string show_type;
    public MSG_BOARD_TYPE gameEventType;
    public bool isShowClose = true;//是否显示关闭按钮 默认显示
	
}
