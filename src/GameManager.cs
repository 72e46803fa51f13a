/*
 * Runs the game's main screen flow: it loads the game configuration, creates the manager
 * components, finds the UI roots, and switches between the main menu, exit menu, ranking and play
 * screens. Awake loads the configuration before Start runs, because Start and the version checks
 * read config values from the start. The static switchGameMainState stores the new state, turns UI
 * objects on or off for it, then calls setUpBlankForAD, which reads that same stored state. Update
 * maps the Android back key to state changes. Popup messages pass through a list-based queue and a
 * single shared message board instance.
 */
using System.Xml;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{

    /// <summary>
    /// 游戏主状态
    /// </summary>
    public enum GAME_MAINSTATE
    {
        MAINMENU,// 主菜单
        EXITMENU, //退出菜单
        MAINMENU_OPTIONMENU,// 主菜单选项打开
        GAME_PLAY,// 游戏玩
        GAME_PLAY_OPTIONMENU,// 游戏玩选项打开
        GAME_RESUME,// 游戏玩继续
        RANKING,// 排行榜
    };

    /// <summary>
    /// Assigned in Start and used by the static switchGameMainState to call setUpBlankForAD, so no
    /// state switch may happen before Start assigns it.
    /// </summary>
    public static GameManager instance = null;

    public static ConfigManager configManager = null;

    public static AudioManager audioManager = null;

    public static GoodsManager goodsManager = null;

    public static NetManager netManager = null;

    public static RankingManager rankingManager = null;

    public static AdmobManager admobManager = null;

    public static ShareManager shareManager = null;

    public static DebugManager debugManager = null;

    public static GameLogic gameLogic = null;

    public static GameObject MainMenu = null;//对MainMenu的引用

    public static GameObject Restart_Accept = null;//对Restart_Accept的引用

    public static GameObject StartButton = null;//对StartButton的引用

    public static GameObject ResumeButton = null;//对ResumeButton的引用

    public static GameObject RestartButton = null;//对RestartButton的引用

    public static GameObject adBanner = null;//对adBanner的引用
    public static GameObject mainBGpanel = null;//对mainBG的引用

    public static GameObject ExitMenu = null;//对ExitMenu的引用

    public static GameObject playCanvas = null;// 对游戏玩的引用

    public static GameObject rankingCanvas = null;// 对排行榜的引用

    public GameObject shareButton = null;// 对分享的引用

    public static GameObject debugCanvas = null;// 对debug的引用

    private static GameObject debugLable = null;//debug Label

    public static GameObject goMessageBoard = null;//对Message面板的全局引用

    /// <summary>
    /// FIFO queue of boards waiting to be shown. Only one board is visible at a time, through
    /// goMessageBoard.
    /// </summary>
    private List<MessageBoard> listMessageBoardQueue = null;

    /// <summary>
    /// 游戏主状态
    /// </summary>
    public static GAME_MAINSTATE gameMainState = GAME_MAINSTATE.MAINMENU;

    /// <summary>
    /// 广告条的高度px
    /// </summary>
    public static float AD_BANNER_HEIGHT = 0;

    /// <summary>
    /// Runs before any Start, so the debug and config components exist and the configuration is
    /// parsed before Start or another component reads config values.
    /// </summary>
    void Awake()
    {
        debugManager = GameObject.Find("Manager").AddComponent<DebugManager>();
        configManager = GameObject.Find("Manager").AddComponent<ConfigManager>();
        listMessageBoardQueue = new List<MessageBoard>();
        loadGameCommon();
    }

    /// <summary>
    /// Writes text only when debugLable refers to an object; otherwise the call does nothing.
    /// </summary>
    public static void debug(string debug){
        if (debugLable != null)
        {
            UILabel label = debugLable.GetComponentInChildren<UILabel>();
            label.text = debug;
        }
    }

    void Start()
    {

        // The key contains the engine version. For example, version 12 gives
        // HAS_FIRST_OPEN_APP_12, so each new engine version sees a missing key, gets the default
        // "Y", and wipes stored data once.
        string keyKey = "HAS_FIRST_OPEN_APP_" + ConfigManager.getParams("GAME_ENGINE_VERSION");
        string hasFirstOpenApp = PersistenceManager.getParam(keyKey, "Y");
        if (hasFirstOpenApp.Equals("Y"))
        {// 第一次进入当前apk
            PersistenceManager.deleteAllRecords();// 清除全部游戏数据
            // Set after the wipe so it survives deleteAllRecords and the wipe does not repeat on
            // the next launch.
            PersistenceManager.setParam(keyKey, "N");// 只有第一次更新数据
        }

        debugLable = null;

        // Must come before switchGameMainState, which ends by calling instance.setUpBlankForAD.
        instance = this;

        adBanner = GameObject.Find("Anchor_ad_banner");

        AdmobManager.openLocalAdBanner();//开启本地广告


        // All managers are added to the same "Manager" object before loadSysMsgBoard uses
        // netManager and the GAME_PLAY branch uses gameLogic.
        shareManager = GameObject.Find("Manager").AddComponent<ShareManager>();
        netManager = GameObject.Find("Manager").AddComponent<NetManager>();
        admobManager = GameObject.Find("Manager").AddComponent<AdmobManager>();
        audioManager = GameObject.Find("Manager").AddComponent<AudioManager>();
        goodsManager = GameObject.Find("Manager").AddComponent<GoodsManager>();
        rankingManager = GameObject.Find("Manager").AddComponent<RankingManager>();
        gameLogic = GameObject.Find("Manager").AddComponent<GameLogic>();

        MainMenu = GameObject.Find("Anchor_Main");
        StartButton = GameObject.Find("StartButton");
        ResumeButton = GameObject.Find("ResumeButton");
        RestartButton = GameObject.Find("RestartButton");
        Restart_Accept = GameObject.Find("Restart_Accept");
        mainBGpanel = GameObject.Find("MainBgPanel");

        ExitMenu = GameObject.Find("Anchor_Exit");

        playCanvas = GameObject.Find("Anchor_Game");

        debugCanvas = GameObject.Find("Anchor_Static_Debug");

        rankingCanvas = GameObject.Find("Anchor_Ranking");

        debugCanvas.SetActive(false);

        shareButton = GameObject.Find("ShareButton");

        checkActiveShareButton();


        // Needs every UI reference above. The MAINMENU branch calls SetActive on them, so a
        // missing object would fail here.
        switchGameMainState(GAME_MAINSTATE.MAINMENU);


        // Must run before handleLowestGameEngine, because adding a message to the queue reads
        // goMessageBoard.activeSelf.
        loadSysMsgBoard();


        handleLowestGameEngine();

        Admob.requestInterstitial();

    }

    /// <summary>
    /// 检测game_engine版本,可以正常运行并且可以更新游戏配置时,从服务端更新游戏配置
    /// </summary>
    public void handleLowestGameEngineAndUpdateGameContentConfig()
    {
        // Config is fetched only when the app's engine version reaches both server thresholds. For
        // example, app 5 with lowestRun 3 and lowestContentUpdate 6 fetches nothing.
        int app_GameEngineInt = ConfigManager.getParamsToInt("GAME_ENGINE_VERSION");// app自带game_engine版本

        // 最低支持运行游戏的game_engine版本,专门用来在服务端控制版本阻断,安全策略，防止当前版本的安全漏洞被攻击而升级到新版本
        int lowestRun = PersistenceManager.getParamIntNullForConfig("ANDROID_LOWEST_ENGINE_RUN_GAME_ENGINE_VERSION");

        // 最低支持更新game_content的game_engine版本
        int lowestContentUpdate = PersistenceManager.getParamIntNullForConfig("ANDROID_LOWEST_CONTENT_UPDATE_GAME_ENGINE_VERSION");

        if (app_GameEngineInt >= lowestRun && app_GameEngineInt >= lowestContentUpdate)
        { // 可以正常启动游戏,并且可以更新游戏配置
            netManager.updateGameConfigFromServer();// 更新游戏配置
        }
    }

    private void handleLowestGameEngine()
    {
        int app_GameEngineInt = ConfigManager.getParamsToInt("GAME_ENGINE_VERSION");// app自带game_engine版本

        // 最低支持运行游戏的game_engine版本,专门用来在服务端控制版本阻断,安全策略，防止当前版本的安全漏洞被攻击而升级到新版本
        int lowestRun = PersistenceManager.getParamIntNullForConfig("ANDROID_LOWEST_ENGINE_RUN_GAME_ENGINE_VERSION");

        // 最低支持更新game_content的game_engine版本
        int lowestContentUpdate = PersistenceManager.getParamIntNullForConfig("ANDROID_LOWEST_CONTENT_UPDATE_GAME_ENGINE_VERSION");

        // Three outcomes. At or above both thresholds nothing is shown. At or above the run
        // threshold but below the content threshold, a closable notice is queued. Below the run
        // threshold, a notice with isShowClose false is queued.
        if (app_GameEngineInt >= lowestRun)
        { // >= 最低可以启动游戏的版本,可以启动游戏
            if (app_GameEngineInt >= lowestContentUpdate)
            { // >= 最低可以更新游戏内容的版本,已经执行了自更新game_config的逻辑
            }
            else
            { // < 最低可以更新游戏内容的版本
                // show一个消息
                MessageBoard mb = new MessageBoard();
                mb.content = PersistenceManager.getParamNullForConfig("WORD_TOO_LOW_ENGINE_UNABLE_UPDATE_CONTENT");
                mb.link_title = PersistenceManager.getParamNullForConfig("WORD_DOWNLOAD_NEW_GAME_VERSION");
                mb.link = PersistenceManager.getParamNullForConfig("ANDROID_NEW_GAME_VERSION_URL");
                addMessageBoardQueueAndShow(mb);
            }
        }
        else
        { // < 最低可以启动游戏的版本,禁止游戏运行,提示消息需要更新游戏
            // show一个消息
            MessageBoard mb = new MessageBoard();
            mb.content = PersistenceManager.getParamNullForConfig("WORD_TOO_LOW_ENGINE_UNABLE_PLAY");
            mb.link_title = PersistenceManager.getParamNullForConfig("WORD_DOWNLOAD_NEW_GAME_VERSION");
            mb.link = PersistenceManager.getParamNullForConfig("ANDROID_NEW_GAME_VERSION_URL");
            // With a non-empty link, showMessageBoard scales the cancel button to zero, so this
            // notice can't be dismissed. With no link, the cancel button stays visible.
            mb.isShowClose = false;
            addMessageBoardQueueAndShow(mb);
        }
    }

    /// <summary>
    /// 加载系统通知
    /// </summary>
    public void loadSysMsgBoard()
    {
        // The board is created once, under the "Camera" object, and left hidden. Every later
        // message reuses this one instance.
        GameObject gameObj = Resources.Load("Prefab/MessageBoard") as GameObject;
        goMessageBoard = (GameObject)Instantiate(gameObj);
        goMessageBoard.transform.parent = GameObject.Find("Camera").transform;
        goMessageBoard.transform.localScale = new Vector3(1f, 1f, 1f);
        goMessageBoard.SetActive(false);
        // Requested only after goMessageBoard exists, so a message arriving from the server has a
        // board to display on.
        netManager.loadSysMsgFromServer();
    }

    public static void switchGameMainState(GAME_MAINSTATE state)
    {
        // Stored before the branches run, because setUpBlankForAD at the end reads gameMainState.
        gameMainState = state;

        switch (state)
        {
            case GAME_MAINSTATE.RANKING:
                // Only shows the ranking canvas and background. The other canvases are not turned
                // off in this branch.
                rankingCanvas.SetActive(true);
                mainBGpanel.SetActive(true);
                GameObject.Find("Game_Ranking_Title").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_RANKING");
                // The tab labels are set only when this label object is present in the scene.
                if (GameObject.Find("Ranking_Tab_Discuzz_Label") != null)
                {
                    GameObject.Find("Ranking_Tab_Discuzz_Label").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WROD_FORUM");
                    GameObject.Find("RankingServerLabel").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_RANKING_SERVER_TITLE");
                    GameObject.Find("RankingLocalLabel").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("WORD_RANKING_LOCAL_TITLE");
                    string closeForum = "Y";
                    closeForum = PersistenceManager.getParamNullForConfig("CLOSE_FORUM_IOS");//关闭App Store版本论坛入口
                    closeForum = PersistenceManager.getParamNullForConfig("CLOSE_FORUM_ANDROID");//关闭安卓版论坛入口
                    // The forum tab is hidden when the last value read is exactly "Y".
                    if (closeForum.Equals("Y"))
                    {
                        GameObject.Find("Ranking_Tab_Discuzz").SetActive(false);
                    }
                }
                break;
            case GAME_MAINSTATE.EXITMENU:
                playCanvas.SetActive(false);
                MainMenu.SetActive(false);
                rankingCanvas.SetActive(false);
                ExitMenu.SetActive(true);
                debugCanvas.SetActive(false);
                // Builds the about text by replacing the $name$, $engine_version$ and
                // $content_version$ placeholders with config values.
                Util.Find(ExitMenu, "ScrollBar_About").GetComponent<UIScrollBar>().value = PersistenceManager.getParamFloatNullForConfig("ABOUT_SCROLL_INIT_VALUE");
                string WORD_ABOUT_COMPANY_VERSION_INFO = PersistenceManager.getParamNullForConfig("WORD_ABOUT_COMPANY_VERSION_INFO");
                WORD_ABOUT_COMPANY_VERSION_INFO = Util.encodeContent(WORD_ABOUT_COMPANY_VERSION_INFO);
                WORD_ABOUT_COMPANY_VERSION_INFO = WORD_ABOUT_COMPANY_VERSION_INFO.Replace("$name$", PersistenceManager.getParamNullForConfig("GameMainTitle"));
                WORD_ABOUT_COMPANY_VERSION_INFO = WORD_ABOUT_COMPANY_VERSION_INFO.Replace("$engine_version$", PersistenceManager.getParamNullForConfig("GAME_ENGINE_VERSION"));
                // The stored config version falls back to the factory version. The text "0.1" is
                // used only when the result is -1. For example, a stored 7 gives "7".
                int gameContentVersionInt = PersistenceManager.getParamInt("TCFSJ_GAME_CONFIG_VERSION", ConfigManager.getParamsToInt("GAME_LEAVE_FACTROY_CONFIG_VERSION"));// 获取updateGame过的game_content版本
                string gameContentVersion = "0.1";
                if (gameContentVersionInt != -1)
                {// 获取updateGame过的game_content版本
                    gameContentVersion = gameContentVersionInt + "";
                }
                WORD_ABOUT_COMPANY_VERSION_INFO = WORD_ABOUT_COMPANY_VERSION_INFO.Replace("$content_version$", gameContentVersion);

                GameObject.Find("CompanyLabel").GetComponent<UILabel>().text = WORD_ABOUT_COMPANY_VERSION_INFO;

                string WORD_STUFF_LIST = PersistenceManager.getParamNullForConfig("WORD_STUFF_LIST");
                WORD_STUFF_LIST = Util.encodeContent(WORD_STUFF_LIST);
                UILabel labelObj = GameObject.Find("StuffList").GetComponent<UILabel>();
                labelObj.text = WORD_STUFF_LIST;

                string forumAbout = PersistenceManager.getParamNullForConfig("WROD_ABOUT_FORUM_LABEL");
                forumAbout = Util.encodeContent(forumAbout);
                UILabel forumLabel = GameObject.Find("ForumLabel").GetComponent<UILabel>();
                forumLabel.text = forumAbout;
                break;
            case GAME_MAINSTATE.GAME_PLAY:
                // New game: the play canvas is shown and gameLogic starts fresh. GAME_RESUME
                // differs only in calling resumeGame.
                netManager.updateRankingUnLoad();
                mainBGpanel.SetActive(false);
                rankingCanvas.SetActive(false);
                ExitMenu.SetActive(false);
                MainMenu.SetActive(false);
                playCanvas.SetActive(true);
                gameLogic.newGame();
                gameLogic.reloadPlayerInfo();
                break;
            case GAME_MAINSTATE.GAME_RESUME:
                netManager.updateRankingUnLoad();
                mainBGpanel.SetActive(false);
                rankingCanvas.SetActive(false);
                ExitMenu.SetActive(false);
                MainMenu.SetActive(false);
                playCanvas.SetActive(true);
                gameLogic.resumeGame();
                gameLogic.reloadPlayerInfo();
                // Replaced here so Update and later checks treat a resumed game the same as
                // GAME_PLAY.
                gameMainState = GAME_MAINSTATE.GAME_PLAY;
                break;
            case GAME_MAINSTATE.GAME_PLAY_OPTIONMENU:
                break;
            case GAME_MAINSTATE.MAINMENU:
                mainBGpanel.SetActive(true);
                rankingCanvas.SetActive(false);
                ExitMenu.SetActive(false);
                playCanvas.SetActive(false);
                MainMenu.SetActive(true);
                Restart_Accept.SetActive(false);
                Admob.setTurnOnOffBanner(true);

                // Defaults to "N". Only the exact value "N" shows the Start button; any other
                // stored value shows Resume and Restart instead.
                string hasResume = PersistenceManager.getParam("TCFSJ_HAS_RESUME", "N");
                if (hasResume.Equals("N"))
                {
                    ResumeButton.SetActive(false);
                    RestartButton.SetActive(false);
                    StartButton.SetActive(true);
                }
                else
                {
                    ResumeButton.SetActive(true);
                    RestartButton.SetActive(true);
                    StartButton.SetActive(false);
                }
                break;
            default:
                break;
        }

        // Runs for every state, after the branch has updated gameMainState.
        instance.setUpBlankForAD();
    }

    void Update()
    {

        // Handles the Android back key, checked once per frame for the current state.
        // GAME_PLAY_OPTIONMENU ignores it.
        switch (gameMainState)
        {
            case GAME_MAINSTATE.RANKING:
                //普通返回按钮
                if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
                {
                    switchGameMainState(GAME_MAINSTATE.MAINMENU);
                }
                break;
            case GAME_MAINSTATE.EXITMENU:
                //普通返回按钮
                if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
                {
                    switchGameMainState(GAME_MAINSTATE.MAINMENU);
                }
                break;
            case GAME_MAINSTATE.GAME_PLAY:
                //普通返回按钮
                if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)
                    && gameLogic.getPassDay() <= gameLogic.getMaxGameDay()
                    && gameLogic.getPlayer().isAlive() && gameLogic.hasCanAndroidEscape())
                {
                    switchGameMainState(GAME_MAINSTATE.MAINMENU);
                }
                break;
            case GAME_MAINSTATE.GAME_PLAY_OPTIONMENU:
                break;
            case GAME_MAINSTATE.MAINMENU:
                //普通返回按钮
                if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) && !goMessageBoard.activeSelf)
                {
                    switchGameMainState(GAME_MAINSTATE.EXITMENU);
                }
                break;
            case GAME_MAINSTATE.MAINMENU_OPTIONMENU:
                //普通返回按钮
                if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
                {
                    switchGameMainState(GAME_MAINSTATE.MAINMENU);
                }
                break;
            default:
                break;
        }
    }

    public bool isShuihuo()
    {
        // True only for the exact config value "Y".
        if (PersistenceManager.getParamNullForConfig("SHUIHUO_ENABLE").Equals("Y"))
        {
            return true;
        }
        return false;
    }

    public bool isShuihuoInterstitial()
    {
        if (PersistenceManager.getParamNullForConfig("SHUIHUO_INTERSTITIAL_ENABLE").Equals("Y"))
        {
            return true;
        }
        return false;
    }

    public void updateGameConfigSuccessNotice()
    {
        MessageBoard mb = new MessageBoard();
        mb.content = PersistenceManager.getParamNullForConfig("UPDATE_GAME_CONFIG_NOTICE");
        addMessageBoardQueueAndShow(mb);
    }





    /// <summary>
    /// Queues without showing. The board appears only when showMessageBoardQueue is called later.
    /// </summary>
    public void addMessageBoardQueue(MessageBoard obj)
    {
        listMessageBoardQueue.Add(obj);
    }

    /// <summary>
    /// Puts the board at the front, so it is the next one shown.
    /// </summary>
    public void addMessageBoardQueueFirst(MessageBoard obj)
    {
        listMessageBoardQueue.Insert(0, obj);
    }

    /// <summary>
    /// Shows the board at once only if no board is visible. Otherwise it waits in the queue behind
    /// earlier entries.
    /// </summary>
    public void addMessageBoardQueueAndShow(MessageBoard obj)
    {
        listMessageBoardQueue.Add(obj);
        if (!goMessageBoard.activeSelf)
        {
            showMessageBoardQueue();
        }
    }

    public bool hasMessageBoardQueue()
    {
        if (listMessageBoardQueue.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Takes the oldest entry and displays it. Does nothing when the queue is empty.
    /// </summary>
    public void showMessageBoardQueue()
    {
        if (hasMessageBoardQueue())
        {
            MessageBoard item = listMessageBoardQueue[0];
            listMessageBoardQueue.RemoveAt(0);
            showMessageBoard(item);
        }
    }

    public void parseAndLoadSysMsgBoard(string xml)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // A null resolver stops the parser from fetching external entities or DTDs referenced by
        // the server XML.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xml);
        XmlNode root = xmlDoc.SelectSingleNode("Root");
        XmlNodeList nodes = root.ChildNodes;

        string id = null;
        string content = null;
        string link = null;
        string link_title = null;
        string show_type = null;
        string show_close = null;

        // Reads only the first child of Root, because of the break. That child must have all six
        // attributes. With no child, show_close stays null and the Equals call below fails.
        foreach (XmlNode node in nodes)
        {
            id = node.Attributes["id"].Value.Trim();

            content = node.Attributes["content"].Value.Trim();

            link = node.Attributes["link"].Value.Trim();

            link_title = node.Attributes["link_title"].Value.Trim();

            show_type = node.Attributes["show_type"].Value.Trim();

            show_close = node.Attributes["show_close"].Value.Trim();
            break;
        }

        // Only the exact text "false" hides the close button; any other value shows it.
        bool showClose = show_close.Equals("false") ? false : true;

        // 显示系统广告
        showSystemMessageBoard(id, content, link, link_title, show_type, showClose);
    }

    public void showSystemMessageBoard(string id, string content, string link, string link_title, string show_type, bool showClose)
    {

        // The type "no" skips both showing the message and saving its id.
        if (!show_type.Equals("no"))
        { // xml既不等于no
            string adBoardId = PersistenceManager.getParam("TCFSJ_AD_BOARD_ID", "-99");
            // Shown when the id differs from the stored one (default "-99") or the type is
            // "always". For example, stored "3" with incoming id "3" of another type shows
            // nothing, while id "4" is shown and stored.
            if (!adBoardId.Equals(id) || show_type.Equals("always"))
            {// 每次弹出或者有新消息id的情况 弹出消息
                MessageBoard mb = new MessageBoard();
                mb.content = content;
                mb.link_title = link_title;
                mb.link = link;
                mb.isShowClose = showClose;
                addMessageBoardQueueAndShow(mb);
            }
            PersistenceManager.setParam("TCFSJ_AD_BOARD_ID", id);// 当使用alway类型show_type之后,必须改id,强制刷新,显示一次广告之后,再强制不间隔消息通知显示
        }
    }

    public void showMessageBoard(MessageBoard mb)
    {
        // The board shows the content in every case. The link button, link label and cancel button
        // depend on whether a link is given.
        Util.Find(goMessageBoard, "Message_Board_Content").GetComponent<UILabel>().text = mb.content;

        if (mb.link != null && !string.Empty.Equals(mb.link))
        { // 有需要的连接
            (Util.Find(goMessageBoard, "Button_Message_Board_Link").GetComponent<BoxCollider>()).enabled = true;
            (Util.Find(goMessageBoard, "Label_Message_Board_Link").GetComponent<UILabel>()).enabled = true;
            Util.Find(goMessageBoard, "Label_Message_Board_Link").GetComponent<UILabel>().text = mb.link_title;

            // Copies the message onto the MessageBoard component of the link button, so the button
            // has the link available when it is clicked.
            Util.Find(goMessageBoard, "Button_Message_Board_Link").GetComponent<MessageBoard>().content = mb.content;
            Util.Find(goMessageBoard, "Button_Message_Board_Link").GetComponent<MessageBoard>().link = mb.link;
            Util.Find(goMessageBoard, "Button_Message_Board_Link").GetComponent<MessageBoard>().link_title = mb.link_title;

            GameObject cancelObj = Util.Find(goMessageBoard, "Button_Message_Board_Cancel");
            if (mb.isShowClose)
            {
                cancelObj.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                cancelObj.transform.localScale = new Vector3(0f, 0f, 0f);
            }
        }
        else
        {// 没有需要的链接
            (Util.Find(goMessageBoard, "Button_Message_Board_Link").GetComponent<BoxCollider>()).enabled = false;
            (Util.Find(goMessageBoard, "Label_Message_Board_Link").GetComponent<UILabel>()).enabled = false;
            // Without a link, the cancel button is always restored to full size, whatever
            // isShowClose says, so the board can still be closed.
            Util.Find(goMessageBoard, "Button_Message_Board_Cancel").transform.localScale = new Vector3(1f, 1f, 1f);
        }
        // Activated before the panel is positioned. A message type other than NORMAL or SHARE_APP
        // keeps whatever offset was set last.
        goMessageBoard.SetActive(true);
        if (mb.gameEventType == MessageBoard.MSG_BOARD_TYPE.NORMAL)
        {
            Util.Find(goMessageBoard, "Message_Board_Panel").GetComponent<UIAnchor>().relativeOffset = new Vector2(0, 0);
        }
        else if (mb.gameEventType == MessageBoard.MSG_BOARD_TYPE.SHARE_APP)
        {
            Util.Find(goMessageBoard, "Message_Board_Panel").GetComponent<UIAnchor>().relativeOffset = new Vector2(0, PersistenceManager.getParamFloatNullForConfig("MSG_BOARD_TYPE_SHARE_APP_RELA_Y"));
        }
    }

    public void showShareResult(bool isSuccess, string memo)
    {
        // During play, the result goes to gameLogic. In any other state, it is reported through
        // the message queue.
        switch (gameMainState)
        {
            case GAME_MAINSTATE.GAME_PLAY:
                gameLogic.showShareResult(isSuccess, memo);
                break;
            case GAME_MAINSTATE.GAME_RESUME:
                gameLogic.showShareResult(isSuccess, memo);
                break;
            default:
                MessageBoard mb = new MessageBoard();
                if (isSuccess)
                {
                    // Set on every successful share from outside play.
                    PersistenceManager.setParam("HAS_MAINMENU_SHARE_APP", "Y");// 设置领取免费道具状态,每次都处理
                    mb.content = PersistenceManager.getParamNullForConfig("WORD_MAINMENU_SHARE_APP_SUCCESS_MEMO");
                }
                else
                {
                    mb.content = PersistenceManager.getParamNullForConfig("WORD_SHARE_APP_FAIL") + " " + memo;
                }
                addMessageBoardQueueAndShow(mb);
                break;
        }
    }

    /// <summary>
    /// 关闭系统广告
    /// </summary>
    public void closeAdBoard()
    {
        // Only hides the board. Nothing here shows the next queued entry.
        goMessageBoard.SetActive(false);
    }

    public void setUpBlankForAD()
    {
        // Shifts UI to leave room for the ad banner. Since AD_BANNER_HEIGHT starts at 0, the
        // offsets stay at their base values until it is set.
        switch (gameMainState)
        {
            case GAME_MAINSTATE.RANKING:
                break;
            case GAME_MAINSTATE.EXITMENU:
                GameManager.ExitMenu.GetComponent<UIAnchor>().pixelOffset = new Vector3(0, 0 - GameManager.AD_BANNER_HEIGHT, 0);
                break;
            case GAME_MAINSTATE.GAME_PLAY:
                gameLogic.setUpBlankForAD();
                break;
            case GAME_MAINSTATE.GAME_RESUME:
                gameLogic.setUpBlankForAD();
                break;
            case GAME_MAINSTATE.GAME_PLAY_OPTIONMENU:
                break;
            case GAME_MAINSTATE.MAINMENU:
                GameObject shareButtonObj = GameObject.Find("ShareButton");
                if (shareButtonObj != null)
                {
                    UIAnchor obj = shareButtonObj.GetComponent<UIAnchor>();
                    // The banner height is converted to a fraction of the screen height. For
                    // example, a 100 px banner on a 1000 px screen gives -0.08 - 0.1 = -0.18.
                    obj.relativeOffset = new Vector2(obj.relativeOffset.x, 0 - 0.08f - GameManager.AD_BANNER_HEIGHT / Screen.height);
                }
                break;
            default:
                break;
        }
    }




    public void loadGameCommon()
    {
        // -1 means no downloaded configuration is in use, so the bundled Resources file
        // "Data/game_common" is loaded instead.
        int currentGameConfigVersionInt = PersistenceManager.getParamInt("TCFSJ_CURRENT_GAME_CONFIG_VERSION", -1);// 游戏当前使用的游戏配置版本
        if (currentGameConfigVersionInt == -1)
        {
            TextAsset data = (TextAsset)Resources.Load("Data/game_common");
            string xmldata = data.text.Trim();
            configManager.loadParams(xmldata);
        }
        else
        {
            // Reads the downloaded file for the current version. For example, version 7 reads
            // game_common_7.xml.
            string gameContentXmlStr = PersistenceManager.readStringFromFileSystem("game_common_" + currentGameConfigVersionInt + ".xml");// 如果从内存中加载,首先尝试从android-应用/files目录加载
            configManager.loadParams(gameContentXmlStr);
        }
    }


    public void checkActiveShareButton()
    {
        // shareButton is found in Start. When that lookup returned null, visibility is left alone.
        if (shareButton != null)
        {
            if (shareManager.isActiveShare())
            {
                shareButton.SetActive(true);
            }
            else
            {
                shareButton.SetActive(false);
            }
        }

    }


    /// <summary>
    /// 在规定的时间后销毁gameobject
    /// </summary>
    /// <param name="go"></param>
    /// <param name="delay"></param>
    public void DestroyGameObjectByTime(GameObject go, float delay)
    {
        // The coroutine runs on this component, so the delayed Destroy happens only while the
        // GameManager object stays active and exists.
        StartCoroutine(destroyGameObjectByTime(go, delay));
    }
    IEnumerator destroyGameObjectByTime(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(go);
    }
}
