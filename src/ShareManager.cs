/*
 * Wraps the ShareSDK plugin: Start sets the callback object name and opens the SDK with the
 * configured app key before any share call can work. shareMe checks isActiveShare; showShareMenu
 * then fills a Hashtable from config keys, and for score shares also from the current player, and
 * shows a menu for two platforms. Results come back through ShareResultHandler, which reports to
 * GameManager.instance.showShareResult, while the other handlers only print. GameEvent.parseXML
 * also calls isActiveShare to drop share events.
 */
using UnityEngine;
using System.Collections;
using System;
using cn.sharesdk.unity3d;

public class ShareManager : MonoBehaviour {

    public bool hasFinishGame = false;

    // Use this for initialization
    void Start () {

        ShareSDK.setCallbackObjectName("Camera");//设置ShareSDK的回调对象名称。此方法是必须调用的，否则分享结果无法回调
        ShareSDK.open(PersistenceManager.getParamNullForConfig("SHARE_SDK_APPKEY_ANDROID"));//参数为在mob.com申请的AppKey。此方法是必须调用的，否则无法调用ShareSDK的功能
    }
    // Update is called once per frame
    void Update () {

    }


	/// <summary>
	/// Returns without showing anything when isActiveShare is false; otherwise it shows the share
	/// menu for the given type.
	/// </summary>
	public void shareMe(SHARE_TYPE shareType){
		if(!isActiveShare()){
			return;
		}
		bool isWeb=false;
        String url = PersistenceManager.getParamNullForConfig("SHARE_URL_DEFAULT");
        url = PersistenceManager.getParamNullForConfig("SHARE_URL_ANDROID");
        isWeb = true;
		isWeb=true;
		if (isWeb) {
            showShareMenu(shareType);
		} else {
			Application.OpenURL (url);
		}
        
	}

    /// <summary>
    /// The share link is looked up per release channel under SHARE_SDK_SHARE_URL_ANDROID_ plus the
    /// channel name and used for both url and siteUrl; the content text goes through
    /// Util.encodeShareUrl with that link.
    /// </summary>
    public void showShareMenu(SHARE_TYPE shareType)
    {
        Hashtable content = new Hashtable();

        String channel = PersistenceManager.getParamNullForConfig("RELEASE_CHANNEL");
        String shareUrl = String.Empty;
        shareUrl = PersistenceManager.getParamNullForConfig("SHARE_SDK_SHARE_URL_ANDROID_" + channel);
        content["type"] = Convert.ToString((int)ContentType.Mult); 
        content["musicUrl"] = PersistenceManager.getParamNullForConfig("SHARE_SDK_MUSIC_URL");
        content["site"] = PersistenceManager.getParamNullForConfig("SHARE_SDK_SITE");
        content["siteUrl"] = shareUrl;
        content["url"] = shareUrl;

        switch (shareType)
        {
            case SHARE_TYPE.NORMAL:
                content["content"] = Util.encodeShareUrl(PersistenceManager.getParamNullForConfig("SHARE_SDK_CONTENT"), shareUrl);
                content["image"] = PersistenceManager.getParamNullForConfig("SHARE_SDK_IMAGE"); 
                content["title"] = PersistenceManager.getParamNullForConfig("SHARE_SDK_TITLE"); 
                content["description"] = PersistenceManager.getParamNullForConfig("SHARE_SDK_DESC"); 
                break;
            case SHARE_TYPE.SCORE:
                // The ranking key comes from Ranking.getRankingMs, using whether the player is
                // alive and their money; the same player figures fill the content, title and
                // description templates.
                Player player = GameManager.gameLogic.getPlayer();
                var rankingKey=Ranking.getRankingMs(player.isAlive(), player.getMoney());
                var shareContent = Util.encodeShareScoreContentByPlayerParams(PersistenceManager.getParamNullForConfig("SHARE_SDK_SCORE_CONTENT"), Player.userName, rankingKey, player.getMoney(), player.getHealth(), player.getDebt(), player.getStoreCapacity(), player.getDeposit());     
                shareContent = Util.encodeShareUrl(shareContent,shareUrl);
                content["content"] = shareContent;
                content["image"] = PersistenceManager.getParamNullForConfig("SHARE_SDK_SCORE_IMAGE");
                content["title"] = Util.encodeShareScoreContentByPlayerParams(PersistenceManager.getParamNullForConfig("SHARE_SDK_SCORE_TITLE"), Player.userName, rankingKey, player.getMoney(), player.getHealth(), player.getDebt(), player.getStoreCapacity(), player.getDeposit());
                content["description"] = Util.encodeShareScoreContentByPlayerParams(PersistenceManager.getParamNullForConfig("SHARE_SDK_SCORE_DESC"), Player.userName, rankingKey, player.getMoney(), player.getHealth(), player.getDebt(), player.getStoreCapacity(), player.getDeposit());
                break;
        }

        // The menu offers two platforms, and every outcome is routed to ShareResultHandler.
        PlatformType[] types={PlatformType.SinaWeibo, PlatformType.WeChatMoments };
        ShareResultEvent e = new ShareResultEvent(ShareResultHandler);
        ShareSDK.showShareMenu(types,content,100,100,MenuArrowDirection.Up,e);
    }

    /// <summary>
    /// Sends a fixed content table directly to the Email platform, without the isActiveShare check,
    /// and reports through ShareResultHandler.
    /// </summary>
    public void shareContent()
    {
        Hashtable content = new Hashtable();
        content["content"] = "我的测试数据.";  
        content["image"] = "http://img.baidu.com/img/image/zhenrenmeinv0207.jpg"; 
        content["title"] = "测试标题"; 
        content["description"] = "test description";
        content["url"] = "http://sharesdk.cn";
        content["type"] = Convert.ToString((int)ContentType.Mult); 
        content["siteUrl"] = "http://sharesdk.cn";
        content["site"] = "ShareSDK";
        content["musicUrl"] = "http://mp3.mwap8.com/destdir/Music/2009/20090601/ZuiXuanMinZuFeng20090601119.mp3";
        
        ShareResultEvent e = new ShareResultEvent(ShareResultHandler);
        ShareSDK.shareContent(PlatformType.Email,content,e);
    }
        
    /// <summary>
    /// Prints the outcome of an authorization; on failure it reads error_code and error_msg from
    /// the error table.
    /// </summary>
    void AuthResultHandler(ResponseState state, PlatformType type, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print ("success !");
        }
        else if (state == ResponseState.Fail)
        {
            print ("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel) 
        {
            print ("cancel !");
        }   
    }

    /// <summary>
    /// On success, prints the user table as JSON.
    /// </summary>
    void GetUserInfoResultHandler(ResponseState state, PlatformType type, Hashtable user, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print ("get user result :");
            print (MiniJSON.jsonEncode(user));              
        }
        else if (state == ResponseState.Fail)
        {
            print ("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel) 
        {
            print ("cancel !");
        }   
    }
            
    /// <summary>
    /// The handler these share calls register. Success passes the share info as JSON; failure
    /// passes the error code and message, and cancel passes the configured cancel word, both with
    /// false.
    /// </summary>
    void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
    {
        if (state == ResponseState.Success)
        {
            GameManager.instance.showShareResult(true, MiniJSON.jsonEncode(shareInfo));
        }
        else if (state == ResponseState.Fail)
        {
            GameManager.instance.showShareResult(false, "error_code=" + error["error_code"] + "; error msg = " + error["error_msg"]);
            print ("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel) 
        {
            GameManager.instance.showShareResult(false, PersistenceManager.getParamNullForConfig("WORD_SHARE_APP_USER_CANNEL"));
            print ("cancel !");
        }
    }
    
    /// <summary>
    /// Prints the friends list as JSON on success and the error fields on failure.
    /// </summary>
    void GetFriendsResultHandler(ResponseState state, PlatformType type, ArrayList friends, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print ("share result :");
            print (MiniJSON.jsonEncode(friends));
        }
        else if (state == ResponseState.Fail)
        {
            print ("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel) 
        {
            print ("cancel !");
        }
    }

    /// <summary>
    /// Prints the credential table as JSON on success and the error fields on failure.
    /// </summary>
    void GetTokenResultHandler(ResponseState state, PlatformType type, Hashtable credential, Hashtable error)
    {
        if (state == ResponseState.Success)
        {
            print ("share result :");
            print (MiniJSON.jsonEncode(credential));
        }
        else if (state == ResponseState.Fail)
        {
            print ("fail! error code = " + error["error_code"] + "; error msg = " + error["error_msg"]);
        }
        else if (state == ResponseState.Cancel) 
        {
            print ("cancel !");
        }
    }

    /// <summary>
    /// Sharing is on unless CLOSE_SHARE_ plus the channel equals GAME_ENGINE_VERSION: with both set
    /// to 7 it is off, and any other value, for example a new engine version, turns it back on.
    /// </summary>
    public Boolean isActiveShare()
    {
        String channel = ConfigManager.getParams("RELEASE_CHANNEL");
        int iClose = PersistenceManager.getParamIntNullForConfig("CLOSE_SHARE_" + channel);
        int currentVersion = PersistenceManager.getParamIntNullForConfig("GAME_ENGINE_VERSION");
        if (iClose != currentVersion)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// NORMAL uses the configured general share text; SCORE fills the templates from the current
    /// player.
    /// </summary>
    public enum SHARE_TYPE
    {
        NORMAL = 0,
        SCORE = 1
    }

}
