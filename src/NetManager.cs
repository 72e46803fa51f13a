/*
 * Sends HTTP GET requests through coroutines that wrap Unity's WWW, with URLs taken from
 * ConfigManager. Each URL gets a "c" parameter from Util.getRandomInt(0, 300), so repeated
 * requests differ. Replies go to GameManager, to the admob manager, or into files through
 * PersistenceManager. A ranking upload records a pending flag and its data before it sends, so
 * updateRankingUnLoad can resend it later. A config update downloads the event, goods and common
 * XML files in a chain that shares the static GAME_CONFIG_VERSION, and stores that version only
 * when all three files are saved.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Net manager.
/// 网络管理类
/// </summary>
public class NetManager : MonoBehaviour
{
    //default configure version
	private static int GAME_CONFIG_VERSION = 0;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void requestGameConfigInfo()
    {
        // In local debug mode no request is made, so the server config is never applied.
        if (!ConfigManager.hasLocalDebug())
        {
            StartCoroutine(getGameConfig());
        }
    }

	IEnumerator getGameConfig()
	{
		// The base URL has no query string of its own, so "?c=" starts one.
		WWW www = new WWW (ConfigManager.getParams("SERVER_INFO_URL")+"?c="+Util.getRandomInt(0, 300));
		yield return www;
		
		// A failure is only logged: nothing is retried and none of the three handlers runs.
		if( www.error != null ){
            Debug.Log("Net error=" + www.error);
		}else{
            // The trimmed reply goes to the admob manager first, then the two GameManager calls
            // run in this order.
            GameManager.admobManager.recvGameConfigFromServer(www.text.Trim());
            GameManager.instance.handleLowestGameEngineAndUpdateGameContentConfig();
            GameManager.instance.checkActiveShareButton();
		}
	}

    /// <summary>
    /// Reports the server admob info.
    /// </summary>
    public void reportServerAdmobInfo(string bId, string iId, string deviceId)
    {
        StartCoroutine(reportAdmobInfo(bId, iId, deviceId));
    }

    IEnumerator reportAdmobInfo(string bId, string iId, string deviceId)
    {
        string url = ConfigManager.getParams("SERVER_GAME_CLIENT_REPORT_URL");
        string deviceType = "other";
        deviceType = "ANDROID";
        // Example: a template "...?a=@p1@@s@b=@p2@" becomes "...?a=<bId>&b=<iId>". The ids are
        // inserted as given, without URL escaping.
        url = url.Replace("@s@", "&");
        url = url.Replace("@p1@", bId);
        url = url.Replace("@p2@", iId);
        url = url.Replace("@p3@", deviceId);
        url = url.Replace("@p4@", deviceType);
        // This appends with "&", so the template must already contain a query string.
        url = url + "&c=" + Util.getRandomInt(0, 300);
        WWW www = new WWW(url);
        yield return www;

        // This is fire-and-forget: a failure is logged and a success is ignored.
        if (www.error != null)
        {
            Debug.Log("Net error=" + www.error);
        }
    }

    /// <summary>
    /// Fetchs the ranking from server.
    /// </summary>
    /// <param name="limit">Limit.</param>
    public void fetchRankingFromServer(int limit)
    {
        StartCoroutine(fetchRanking(limit));
    }
    IEnumerator fetchRanking(int limit)
    {
        string url = ConfigManager.getParams("SERVER_FETCH_RANKING_URL");
        // The template must contain "@p1@" for the limit to be sent; RankingManager passes
        // FETCH_RANKING_LIMIT here.
        url = url.Replace("@p1@", limit.ToString());
        url = url + "&c=" + Util.getRandomInt(0, 300);
        WWW www = new WWW (url);
        yield return www;
        
        if( www.error != null ){
            Debug.Log("Net error=" + www.error);
        }else{
			string backXml = www.text.Trim ();
			// This name matches PersistenceManager.TCFSJ_RANKING_SERVER_FILE_SYSTEM_FILE, which
			// RankingManager.getServerRankingList reads. A failed fetch leaves the earlier file in
			// place.
			PersistenceManager.writeStringToFileSystem("server_ranking.xml", backXml);
        }
    }

    public void updateRankingUnLoad()
    {
        // The default YES means that with no recorded upload nothing is resent. Only a flag left
        // at NO by a failed or unfinished updateRanking triggers a resend, and it passes false so
        // no message board appears.
        if (PersistenceManager.getParam(PersistenceManager.TCFSJ_HAS_UPLOAD_RANKING_DATE, PersistenceManager.TCFSJ_YES).Equals(PersistenceManager.TCFSJ_NO))
        {
            updateRankingToServer(PersistenceManager.getParam(PersistenceManager.TCFSJ_UPLOAD_RANKING_DATE_NAME, "张三_e"),
            PersistenceManager.getParamInt(PersistenceManager.TCFSJ_UPLOAD_RANKING_DATE_MONEY, 0), PersistenceManager.getParamInt(PersistenceManager.TCFSJ_UPLOAD_RANKING_DATE_HEALTH, 0), false);
        }
    }

    /// <summary>
    /// Updates the ranking to server.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="money">Money.</param>
    public void updateRankingToServer(string name, int money, int health, bool isShowFailNotice)
    {
        //业务规则：如果登录失败，则自动重复登录服务器（客户端上传排行榜）
        StartCoroutine(updateRanking(name, money, health, isShowFailNotice));
    }
    IEnumerator updateRanking(string name, int money, int health, bool isShowFailNotice)
    {
        string url = ConfigManager.getParams("SERVER_UPDATE_RANKING_URL");
        Player player = GameManager.gameLogic.getPlayer();
        url = url.Replace("@s@", "&");
        // Only the name needs escaping. Money, health and the device id are inserted as plain
        // text, and @p3@ always gets "-1".
        url = url.Replace("@p1@", money.ToString());
        url = url.Replace("@p2@", health.ToString());
        url = url.Replace("@p3@", "-1");
        url = url.Replace("@p4@", Util.getDeviceID());
        // The name is escaped as UTF-8 so that non-ASCII characters and reserved URL characters
        // survive in the query.
        string encode_name = WWW.EscapeURL(name, System.Text.Encoding.UTF8);
        url = url.Replace("@p5@", encode_name);
        url = url + "&c=" + Util.getRandomInt(0, 300);

        // The flag and the values are stored before the request goes out. If the request fails or
        // the app exits while waiting, updateRankingUnLoad can rebuild the same upload from these
        // keys.
        PersistenceManager.setParam(PersistenceManager.TCFSJ_HAS_UPLOAD_RANKING_DATE, PersistenceManager.TCFSJ_NO);
        PersistenceManager.setParam(PersistenceManager.TCFSJ_UPLOAD_RANKING_DATE_NAME, name);
        PersistenceManager.setParamInt(PersistenceManager.TCFSJ_UPLOAD_RANKING_DATE_MONEY, money);
        PersistenceManager.setParamInt(PersistenceManager.TCFSJ_UPLOAD_RANKING_DATE_HEALTH, health);

        WWW www = new WWW(url);
        yield return www;

        // On failure the flag stays NO; the notice appears only when the caller asked for it.
        if (www.error != null)
        {
            //业务上传：自动重复上传服务端需要客户端手机的名字并上传、更改状态
            if (isShowFailNotice)
            {
                MessageBoard mb = new MessageBoard();
                // The notice text comes from PlayerPrefs if that key is set there, and from
                // ConfigManager otherwise.
                mb.content = PersistenceManager.getParamNullForConfig("WORD_UPLOAD_FAIL_AUTO_UPLOAD_WHEN_CONNECT_SYS_OK");
                mb.isShowClose = true;
                GameManager.instance.addMessageBoardQueueAndShow(mb);
            }
        }
        else
        {
            // Success clears the pending flag, then a second request fetches this score's rank
            // with the same values.
            PersistenceManager.setParam(PersistenceManager.TCFSJ_HAS_UPLOAD_RANKING_DATE, PersistenceManager.TCFSJ_YES);
            //展示排名问题
            fetchRankingNumberToServer(name, money, health, isShowFailNotice);
        }
    }

    /// <summary>
    /// Fetchs the ranking number to server.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="money">Money.</param>
    /// <param name="health">Health.</param>
    /// <param name="isShowFailNotice">If set to <c>true</c> is show fail notice.</param>
    public void fetchRankingNumberToServer(string name, int money, int health, bool isShowFailNotice)
    {
        StartCoroutine(fetchRankingNumber(name, money, health, isShowFailNotice));
    }
    IEnumerator fetchRankingNumber(string name, int money, int health, bool isShowFailNotice)
    {
        // The URL is built exactly as in updateRanking, but from a different config key.
        string url = ConfigManager.getParams("SERVER_FETCH_RANKING_NUMBER_URL");
        Player player = GameManager.gameLogic.getPlayer();
        url = url.Replace("@s@", "&");
        url = url.Replace("@p1@", money.ToString());
        url = url.Replace("@p2@", health.ToString());
        url = url.Replace("@p3@", "-1");
        url = url.Replace("@p4@", Util.getDeviceID());
        string encode_name = WWW.EscapeURL(name, System.Text.Encoding.UTF8);
        url = url.Replace("@p5@", encode_name);
        url = url + "&c=" + Util.getRandomInt(0, 300);

        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            
        }
        else
        {
            // Here the flag decides whether the rank reply is shown; an upload from
            // updateRankingUnLoad passes false and shows nothing.
            if (isShowFailNotice)
            {
                //展示排名信息
                MessageBoard mb = new MessageBoard();
                // The reply is passed through Util.encodeContent before it is shown.
                mb.content = Util.encodeContent(www.text.Trim());
                mb.isShowClose = true;
                GameManager.instance.addMessageBoardQueueAndShow(mb);
            }
        }
    }

    public void loadSysMsgFromServer()
    {
        if (!ConfigManager.hasLocalDebug())
        {
            StartCoroutine(loadSysMsgBoard());
        }
    }
    IEnumerator loadSysMsgBoard()
    {
        string url = ConfigManager.getParams("SERVER_SYS_MSG_BOARD_URL") + "?c=" + Util.getRandomInt(0, 300);
        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("Net error=" + www.error);
        }
        else
        {
            // Only a successful reply reaches the parser; errors are only logged.
            GameManager.instance.parseAndLoadSysMsgBoard(www.text.Trim());
        }
    }
    //--------- 服务器推送游戏数据配置文件 begin ---------//
    /// <summary>
    /// Updates the game config from server.
    /// </summary>
    public void updateGameConfigFromServer()
    {
        if (!ConfigManager.hasLocalDebug())
        {
			// The stored version falls back to the factory version when nothing has been saved
			// yet.
			int preGameConfigVersion = PersistenceManager.getParamInt (PersistenceManager.TCFSJ_GAME_CONFIG_VERSION
			                                                     , ConfigManager.getParamsToInt ("GAME_LEAVE_FACTROY_CONFIG_VERSION"));
			// This static field is set before the chain starts, and every later step builds its
			// URLs and file names from it.
			GAME_CONFIG_VERSION = PersistenceManager.getParamIntNullForConfig ("GAME_CONFIG_VERSION");
			// Example: factory 3 and stored 3. A config version of 5 differs and exceeds 3, so the
			// download starts; 3 or 2 would not. After 5 is stored, later calls skip until the
			// version changes.
			if ((preGameConfigVersion != GAME_CONFIG_VERSION) 
			    && (GAME_CONFIG_VERSION > ConfigManager.getParamsToInt ("GAME_LEAVE_FACTROY_CONFIG_VERSION"))) {
				updateGameEventFromServer();
			}
        }
    }
    //场景事件
    private void updateGameEventFromServer()
    {
        StartCoroutine(updateGameEvent());
    }
    IEnumerator updateGameEvent()
    {
        // Example: with version 5 this requests "<base>_5.xml?c=<n>".
        string url = ConfigManager.getParams("SERVER_GAME_EVENT_URL")+"_"+GAME_CONFIG_VERSION+".xml?c="+Util.getRandomInt(0, 300);

        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("Net error=" + www.error);
        }
        else
        {
            // The file is saved as "game_event_5.xml" for version 5, so each version gets its own
            // file.
            string fileName = "game_event_" + GAME_CONFIG_VERSION + ".xml";
            PersistenceManager.writeStringToFileSystem(fileName, www.text.Trim());
            // Each step starts the next only on success. A failure stops the chain without storing
            // the version, so the next call downloads all three files again.
            updateGameGoodsFromServer();//next
        }
    }

    //商品相关
    private void updateGameGoodsFromServer()
    {
        StartCoroutine(updateGameGoods());
    }
    IEnumerator updateGameGoods()
    {
        string url = ConfigManager.getParams("SERVER_GAME_GOODS_URL") + "_" + GAME_CONFIG_VERSION + ".xml?c=" + Util.getRandomInt(0, 300);

        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("Net error=" + www.error);
        }
        else
        {
            string fileName = "game_goods_" + GAME_CONFIG_VERSION + ".xml";
            PersistenceManager.writeStringToFileSystem(fileName, www.text.Trim());
            updateGameCommonFromServer();//next
        }
    }

    //通用定义（当前游戏通用）
    private void updateGameCommonFromServer()
    {
        StartCoroutine(updateGameCommon());
    }
    IEnumerator updateGameCommon()
    {
        string url = ConfigManager.getParams("SERVER_GAME_COMMON_URL") + "_" + GAME_CONFIG_VERSION + ".xml?c=" + Util.getRandomInt(0, 300);

        WWW www = new WWW(url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("Net error=" + www.error);
        }
        else
        {
            string fileName = "game_common_" + GAME_CONFIG_VERSION + ".xml";
            PersistenceManager.writeStringToFileSystem(fileName, www.text.Trim());
            // While GameLogic is still loading, storing the version and the notice wait 5 seconds;
            // otherwise 0.1 seconds.
            if (GameLogic.isLoadingGameLogic)
            {
                //资源正在初始化，找管理器写业务
                StartCoroutine(rewriteGameConfigVersionAndNotice(5f));
            }
            else
            {
                StartCoroutine(rewriteGameConfigVersionAndNotice(0.1f));
            }
        }
    }

    IEnumerator rewriteGameConfigVersionAndNotice(float sleep)
    {
        //没更新之前策了，当是应用启动时，会出现问题，延迟反写游戏配置文件的版本号
        yield return new WaitForSeconds(sleep);
        // The new version is stored only here, after all three files are written. It then becomes
        // preGameConfigVersion in updateGameConfigFromServer.
        PersistenceManager.setParamInt(PersistenceManager.TCFSJ_GAME_CONFIG_VERSION, GAME_CONFIG_VERSION);

        GameManager.instance.updateGameConfigSuccessNotice();
    }
    //--------- 服务器推送游戏数据配置文件 end ---------//
}
