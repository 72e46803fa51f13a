/*
 * Chooses which Admob banner and interstitial ids the game uses, rotates them on timers, and
 * counts rapid ad clicks so it can warn the player or switch ads off. At Start it asks the server
 * for config, reads stored settings and decides whether ads are on. In the isShuihuo case it then
 * loads a cached XML list of AdmobModel entries, builds a weighted interstitial list from it and
 * starts a banner loop. recvGameConfigFromServer stores every key of a server reply, and in the
 * isShuihuo case it rebuilds both lists. Banner and interstitial positions are kept in
 * PersistenceManager, so rotation carries on across restarts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

public class AdmobManager : MonoBehaviour {
    public const int DEFENSE_DIALOG_TYPE_WARNING = 1;

    public const int DEFENSE_DIALOG_TYPE_EXIT = 2;

    /// <summary>
    /// Found by name in Start while still active, then hidden; Start and clickAd show it again with
    /// a message from config.
    /// </summary>
    public static GameObject goAdmobDefenseDialog;

    /// <summary>
    /// Set by clickAd to DEFENSE_DIALOG_TYPE_EXIT or DEFENSE_DIALOG_TYPE_WARNING, to record which
    /// kind of dialog is on screen.
    /// </summary>
    public static int defenseDialogType;

    /// <summary>
    /// Banner rotation order: sale entries first, then the developer entry, then the director sale
    /// entry, as built by getListAdmobFormStuff.
    /// </summary>
    public List<AdmobModel> listAdmob;

    /// <summary>
    /// Interstitial ids repeated in proportion to each entry's timeout, and walked in order by
    /// getInterstitialIndexAndMoveNext.
    /// </summary>
    public List<string> listInterstitial;

    //请求BannerID信息
    public static void requestGameConfigFromServer() {
        // Only sends the request; recvGameConfigFromServer is the method that parses a config
        // reply.
        GameManager.netManager.requestGameConfigInfo();
    }

    //处理异步返回服务端BannerID信息
    public void recvGameConfigFromServer(string infos) {
        // The reply must be XML with a Root element whose children each carry key and value
        // attributes; a child without one of them makes the Attributes lookup return null and the
        // .Value access throw.
        XmlDocument binDoc = new XmlDocument();
        binDoc.XmlResolver = null;
        binDoc.LoadXml(infos);
        XmlNode Root = binDoc.SelectSingleNode("Root");//指向根节点
        XmlNodeList nodeList = Root.ChildNodes;
        if (GameManager.instance.isShuihuo()) {
            //水货的情况只需要处理Admob的数据

            string bannerId = PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_BANNER_ID");
            string interstitialId = PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_INTERSTITIAL_ID");
            int devTimeout = PersistenceManager.getParamIntNullForConfig("DEV_AD_TIMEOUT");
            int directorTimeout = PersistenceManager.getParamIntNullForConfig("DIRECTOR_SALES_AD_TIMEOUT");
            string sallersTimeout = PersistenceManager.getParamNullForConfig("SALLERS_TIMEOUT");
            string bannerId2 = PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_BANNER_ID_DIRECTOR_SALE");
            string interstitialId2 = PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_INTERSTITIAL_ID_DIRECTOR_SALE");

            foreach (XmlNode node in nodeList) {
                //进行服务器数据同步
                PersistenceManager.setParam(node.Attributes["key"].Value, node.Attributes["value"].Value);
                if (node.Attributes["key"].Value.Trim().Equals("ADMOB_ANDROID_BANNER_ID")) {
                    bannerId = node.Attributes["value"].Value.Trim();
                } else if (node.Attributes["key"].Value.Trim().Equals("ADMOB_ANDROID_INTERSTITIAL_ID")) {
                    interstitialId = node.Attributes["value"].Value.Trim();
                } else if (node.Attributes["key"].Value.Trim().Equals("DEV_AD_TIMEOUT")) {
                    string adTimeout = node.Attributes["value"].Value.Trim();
                    // int.Parse throws FormatException if the value is not a whole number, which
                    // stops the rest of the loop.
                    devTimeout = int.Parse(adTimeout);
                } else if (node.Attributes["key"].Value.Trim().Equals("DIRECTOR_SALES_AD_TIMEOUT")) {
                    string adTimeout = node.Attributes["value"].Value.Trim();
                    directorTimeout = int.Parse(adTimeout);
                } else if (node.Attributes["key"].Value.Trim().Equals("SALLERS_TIMEOUT")) {
                    sallersTimeout = node.Attributes["value"].Value.Trim();
                } else if (node.Attributes["key"].Value.Trim().Equals("ADMOB_ANDROID_BANNER_ID_DIRECTOR_SALE")) {
                    bannerId2 = node.Attributes["value"].Value.Trim();
                } else if (node.Attributes["key"].Value.Trim().Equals("ADMOB_ANDROID_INTERSTITIAL_ID_DIRECTOR_SALE")) {
                    interstitialId2 = node.Attributes["value"].Value.Trim();
                }
            }
            // Builds the list, serializes it and caches it under AD_INFOS_XML, so the next Start
            // can read it back through loadXmlFromPlayerPrefs.
            List<AdmobModel> listAdmobModel = getListAdmobFormStuff(sallersTimeout, bannerId, interstitialId, devTimeout, bannerId2, interstitialId2, directorTimeout);
            string xml = listAdmobToXml(listAdmobModel);
            PlayerPrefs.SetString("AD_INFOS_XML", xml);

            // Parsing the XML just written gives trimmed values in the same order that Start would
            // load.
            listAdmob = getXmlToListAdmob(xml);
            listInterstitial = generateInterstitialFormData(listAdmob);

        } else {

            // Outside the isShuihuo case the reply is only stored; the fixed config ids are read
            // later by getBannerId and getInterstitialId.
            foreach (XmlNode node in nodeList) {
                PersistenceManager.setParam(node.Attributes["key"].Value, node.Attributes["value"].Value);
            }
        }
    }

    // Use this for initialization
    void Start() {

        // Sent before anything else in Start; the stored values read below are from before this
        // request.
        requestGameConfigFromServer();
        // GameObject.Find skips inactive objects, so the dialog and its label are looked up here,
        // before the dialog is hidden.
        goAdmobDefenseDialog = GameObject.Find("Anchor_admob_defense");

        //显示文本
        Font contentFont = Resources.Load(ConfigManager.getParams("DEFENSE_CONTENT_FONT")) as Font;
        int defcontentFontSize = ConfigManager.getParamsToInt("DEFENSE_CONTENT_FONTSIZE");
        UILabel defContentLabel = GameObject.Find("Admob_defense_content").GetComponent<UILabel>();
        defContentLabel.trueTypeFont = contentFont;
        defContentLabel.fontSize = defcontentFontSize;

        goAdmobDefenseDialog.SetActive(false);

        //恶意点击关闭累计数，如果超过上限就停止广告了
        int closeTimes = PersistenceManager.getParamInt("DEFENSE_CLOSE_APP_TIMES", 0);
        Debug.Log("恶意点击关闭程序次数=" + closeTimes);
        if (closeTimes >= PersistenceManager.getParamIntNullForConfig("DEFENSE_CLOSE_APP_TIMES_MAX")) {
            Admob.m_turnOn = false;
            //弹出对话框通知
            goAdmobDefenseDialog.SetActive(true);
            GameObject.Find("Admob_defense_content").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("DEFENSE_CLOSE_APP_TIMES_MAX_CONTENT");
        }

        //是否开启Admob关广告开关
        string ADMOB_ENABLE = PersistenceManager.getParamNullForConfig("ADMOB_ENABLE");
        // An ADMOB_ENABLE of exactly "N" always turns ads off; otherwise ads turn on only while
        // the close count is below the max.
        if (ADMOB_ENABLE.Equals("N")) {
            Admob.m_turnOn = false;
        } else if (closeTimes < PersistenceManager.getParamIntNullForConfig("DEFENSE_CLOSE_APP_TIMES_MAX")) {
            Admob.m_turnOn = true;
        }

        if (Admob.m_turnOn) {

            if (GameManager.instance.isShuihuo()) {
                // The lists must be filled before RequestBanner, because the banner coroutine
                // indexes listAdmob at once.
                string xml = loadXmlFromPlayerPrefs();
                listAdmob = getXmlToListAdmob(xml);

                listInterstitial = generateInterstitialFormData(listAdmob);
            } else {

            }

            RequestBanner();

            //上报本地广告信息
            AdmobModel adm = getReportServerAdmobModel();
            // Reports only when a banner id is present; outside the isShuihuo case the ids come
            // straight from stored config.
            if (adm.bannerId != null) {
                GameManager.netManager.reportServerAdmobInfo(adm.bannerId, adm.interstitialId, Util.getDeviceID());
            }
        }
    }

    public static void openLocalAdBanner() {
        bool turnOn = false;
        turnOn = true;
        // The height is set before setUpBlankForAD runs.
        GameManager.AD_BANNER_HEIGHT = PersistenceManager.getParamIntNullForConfig("ANDROID_AD_BANNER_HEIGHT_OFFSET");
        if (turnOn) {
            GameManager.adBanner.SetActive(true);
            GameObject.Find("Label_ad_banner").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("AD_BANNER_CONTENT");
            GameManager.instance.setUpBlankForAD();
        } else {
            GameManager.adBanner.SetActive(false);
        }
    }

    public static void closeLocalAdBanner() {
        GameManager.adBanner.SetActive(false);
    }

    // Update is called once per frame
    void Update() {
    }

    //获得上报服务端的BannerID和插页广告Id
    public AdmobModel getReportServerAdmobModel() {
        AdmobModel ADModel = null;
        if (GameManager.instance.isShuihuo()) {//做水货处理
            // Returns the first rotation entry, or null when the list is empty.
            if (listAdmob.Count > 0) {
                ADModel = listAdmob[0];
            }
        } else {
            ADModel = new AdmobModel("null", "null", 0, string.Empty);
            // Outside the isShuihuo case the model has timeout 0 and an empty provider; only its
            // two ids are used.
            ADModel = new AdmobModel(PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_BANNER_ID"),
                PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_INTERSTITIAL_ID"),
                0, string.Empty);
        }

        return ADModel;
    }

    /// <summary>
    /// Pairs each comma-separated SALLERS_TIMEOUT value with banner and interstitial ids from
    /// AndroidInterface, taken from the end of those lists backwards. Both branches give the same
    /// pairing: entry k gets listBannerId[Count-1-k] and timeout[k]. Example: ids [A,B,C] with
    /// "30,20" gives (C,30),(B,20); with "30,20,10,5" it gives (C,30),(B,20),(A,10) and the extra
    /// value is ignored. listInterstitialId must be at least as long as listBannerId.
    /// </summary>
    public List<AdmobModel> getListAdmobFormStuff(string SALLERS_TIMEOUT, string ADMOB_ANDROID_BANNER_ID,
        string ADMOB_ANDROID_INTERSTITIAL_ID, int DEV_AD_TIMEOUT,
        string ADMOB_ANDROID_BANNER_ID_DIRECTOR_SALE,
        string ADMOB_ANDROID_INTERSTITIAL_ID_DIRECTOR_SALE, int DIRECTOR_SALES_AD_TIMEOUT
        ) {

        List<AdmobModel> admobList = new List<AdmobModel>();

        int adSaleNum = 0;
        string bannerId = null;
        string interstitialId = string.Empty;
        int timeout = 0;

        // An empty string still splits into one empty entry, which int.Parse rejects whenever
        // there is at least one banner id.
        string[] strTimeout = SALLERS_TIMEOUT.Split(',');

        // Fewer timeouts than ids: only as many sale entries as there are timeouts.
        if (strTimeout.Length < AndroidInterface.listBannerId.Count) {
            adSaleNum = strTimeout.Length;
            if (adSaleNum > 0) {
                for (int i = 0; i < strTimeout.Length; i++) {
                    timeout = int.Parse(strTimeout[i]);
                    bannerId = AndroidInterface.listBannerId[AndroidInterface.listBannerId.Count - 1 - i];
                    interstitialId = AndroidInterface.listInterstitialId[AndroidInterface.listInterstitialId.Count - 1 - i];
                    AdmobModel admModelSale = new AdmobModel(bannerId, interstitialId, timeout, "SALE");

                    admobList.Add(admModelSale);
                }
            }
        } else {
            // At least as many timeouts as ids: one sale entry per id.
            adSaleNum = AndroidInterface.listBannerId.Count;
            if (adSaleNum > 0) {
                for (int i = AndroidInterface.listBannerId.Count - 1; i >= 0; i--) {
                    timeout = int.Parse(strTimeout[AndroidInterface.listBannerId.Count - 1 - i]);
                    bannerId = AndroidInterface.listBannerId[i];
                    interstitialId = AndroidInterface.listInterstitialId[i];
                    AdmobModel admModelSale = new AdmobModel(bannerId, interstitialId, timeout, "SALE");

                    admobList.Add(admModelSale);
                }
            }
        }

        // These two entries are appended after the sale entries, so the list always has the sale
        // count plus two entries.
        AdmobModel admModelDev = new AdmobModel(ADMOB_ANDROID_BANNER_ID, ADMOB_ANDROID_INTERSTITIAL_ID, DEV_AD_TIMEOUT, "DEVELOPER");
        AdmobModel admModelDir = new AdmobModel(ADMOB_ANDROID_BANNER_ID_DIRECTOR_SALE, ADMOB_ANDROID_INTERSTITIAL_ID_DIRECTOR_SALE, DIRECTOR_SALES_AD_TIMEOUT, "DIRECTOR_SALE");
        admobList.Add(admModelDev);
        admobList.Add(admModelDir);

        return admobList;
    }

    //从Playerprefs中加载Xml
    public string loadXmlFromPlayerPrefs() {
        // The literal "null" marks that no cached XML exists yet; in that case the list is
        // regenerated from stored config and written back.
        string xml = PlayerPrefs.GetString("AD_INFOS_XML", "null");
        if (xml.Equals("null")) {
            xml = generateXmlFormData(true);
        }
        return xml;
    }

    //获取广告数据，在外界进行数据更新后调用
    public string generateXmlFormData(bool writePlayerPrefs) {
        string adInfosXML = null;
        List<AdmobModel> listAdmobModel = getListAdmobFormStuff(
            PersistenceManager.getParamNullForConfig("SALLERS_TIMEOUT")
            , PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_BANNER_ID")
            , PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_INTERSTITIAL_ID")
            , PersistenceManager.getParamIntNullForConfig("DEV_AD_TIMEOUT")
            , PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_BANNER_ID_DIRECTOR_SALE")
            , PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_INTERSTITIAL_ID_DIRECTOR_SALE")
            , PersistenceManager.getParamIntNullForConfig("DIRECTOR_SALES_AD_TIMEOUT")
            );
        adInfosXML = listAdmobToXml(listAdmobModel);

        if (adInfosXML != null && writePlayerPrefs) {
            PersistenceManager.setParam("AD_INFOS_XML", adInfosXML);
        }
        return adInfosXML;
    }

    //根据请求从外界获得的List<AdmobModel>生成插页ID集合
    //尽量保证时间的量级相同
    List<string> generateInterstitialFormData(List<AdmobModel> listAdmob) {
        List<string> listInterstitial = new List<string>();
        int timeoutSum = 0;
        foreach (AdmobModel adModel in listAdmob) {
            timeoutSum += adModel.timeout;
        }

        int count = timeoutSum / 10;
        // Keeps the divisor at least 1 when the sum is under 10.
        if (count <= 0) {
            count = 1;
        }

        foreach (AdmobModel adModel in listAdmob) {
            int singleCount = adModel.timeout / count;

            if (singleCount > 0) {
                for (int i = 0; i < singleCount; i++) {
                    listInterstitial.Add(adModel.interstitialId);
                }
            }
        }

        return listInterstitial;
    }

    /// <summary>
    /// 将集合转化为Xml字符串
    /// </summary>
    public string listAdmobToXml(List<AdmobModel> listAdmob) {

        // Writes one param element per model, in list order, with the four attributes that
        // getXmlToListAdmob reads back.
        string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Root name=\"admob\">";

        foreach (AdmobModel param in listAdmob) {
            xml += "<param ";
            xml += "bannerId=\"" + param.bannerId + "\"  ";
            xml += "interstitialId=\"" + param.interstitialId + "\"  ";
            xml += "timeout=\"" + param.timeout + "\"  ";
            xml += "provider=\"" + param.provider + "\"  ";
            xml += ">";
            xml += "</param>";
        }
        xml += "</Root>";

        return xml;
    }

    //将xml字符串转化为AdmobModel集合
    public List<AdmobModel> getXmlToListAdmob(string xml) {
        List<AdmobModel> listAdmob = new List<AdmobModel>();

        XmlDocument binDoc = new XmlDocument();
        binDoc.LoadXml(xml);
        XmlNode Root = binDoc.SelectSingleNode("Root");//指向根节点
        XmlNodeList nodeList = Root.ChildNodes;
        // Order is kept, so the stored banner index points at the same entry after a reload.
        foreach (XmlNode node in nodeList) {
            string bannerId = node.Attributes["bannerId"].Value.Trim();
            string interstitialId = node.Attributes["interstitialId"].Value.Trim();
            string strTimeout = node.Attributes["timeout"].Value.Trim();
            int timeout = int.Parse(strTimeout);
            string provider = node.Attributes["provider"].Value.Trim();
            AdmobModel admModel = new AdmobModel(bannerId, interstitialId, timeout, provider);
            listAdmob.Add(admModel);
        }
        return listAdmob;
    }

    public void RequestBanner() {
        if (GameManager.instance.isShuihuo()) {
            // In the isShuihuo case banners rotate on a timer; otherwise a single request is made.
            StartCoroutine(autoRequestBannerId());
        } else {
            Admob.requestBanner();
        }
    }

    private IEnumerator autoRequestBannerId() {
        // After each request, the wait uses the timeout of the entry at the stored index, and that
        // index then moves to the next entry. The method starts itself again, so the loop runs for
        // as long as this component can run coroutines.
        Admob.requestBanner();
        AdmobModel am = listAdmob[getBannerIndexAndMoveNext()];
        yield return new WaitForSeconds(am.timeout);
        StartCoroutine(autoRequestBannerId());
    }

    public string getBannerId() {
        if (GameManager.instance.isShuihuo()) {
            // Reads the stored index without moving it; the banner coroutine is what advances it.
            return listAdmob[getBannerIndex()].bannerId;
        } else {
            return PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_BANNER_ID");
        }
    }

    public int getBannerIndex() {

        int index = PersistenceManager.getParamInt("INDEX_ADMOB_BANNER", 0);
        // Resets to 0 when the stored index is past the end, for example stored 4 after the list
        // shrank to 3 entries. The clamped value is saved.
        if (index > listAdmob.Count - 1) {
            index = 0;
        }
        PersistenceManager.setParamInt("INDEX_ADMOB_BANNER", index);

        return index;
    }

    public int getBannerIndexAndMoveNext() {

        int index = getBannerIndex();
        int indexTemp = index + 1;
        // Returns the current index and stores the next one, wrapping round. With 3 entries, index
        // 2 is returned and 0 is stored.
        if (indexTemp > listAdmob.Count - 1) {
            indexTemp = 0;
        }
        PersistenceManager.setParamInt("INDEX_ADMOB_BANNER", indexTemp);
        return index;
    }

    public string getInterstitialId() {
        // Rotation needs both flags; otherwise the fixed config interstitial id is always used.
        if (GameManager.instance.isShuihuo() && GameManager.instance.isShuihuoInterstitial()) {
            return listInterstitial[getInterstitialIndexAndMoveNext()];
        } else {
            return PersistenceManager.getParamNullForConfig("ADMOB_ANDROID_INTERSTITIAL_ID");
        }
    }


    public int getInterstitialIndex() {
        int index = PersistenceManager.getParamInt("INDEX_ADMOB_INTERSTITIAL", 0);
        // Same clamp-and-save rule as getBannerIndex, applied to listInterstitial.
        if (index > listInterstitial.Count - 1) {
            index = 0;
        }
        PersistenceManager.setParamInt("INDEX_ADMOB_INTERSTITIAL", index);

        return index;
    }

    public int getInterstitialIndexAndMoveNext() {

        int index = getInterstitialIndex();
        int indexTemp = index + 1;
        // Advances and wraps like getBannerIndexAndMoveNext, so each call hands out the next
        // weighted interstitial id.
        if (indexTemp > listInterstitial.Count - 1) {
            indexTemp = 0;
        }
        PersistenceManager.setParamInt("INDEX_ADMOB_INTERSTITIAL", indexTemp);
        return index;
    }

    public void reportServer() {
    }

    public void clickAd() {

        //点击广告防刷
        string recordTime = PersistenceManager.getParam("DEFENSE_AD_CLICK_TIME_RECORD", "0");
        //第一次进入
        if (recordTime.Equals("0")) {
            recordTime = System.DateTime.Now.Ticks.ToString();
            PersistenceManager.setParam("DEFENSE_AD_CLICK_TIME_RECORD", recordTime);
        }
        long datetime = long.Parse(recordTime);
        System.TimeSpan instance = new System.TimeSpan(datetime);

        // Duration makes the gap absolute, so a clock moved backwards still gives a positive count
        // of whole seconds.
        int pastSecond = (int)instance.Subtract(new System.TimeSpan(System.DateTime.Now.Ticks)).Duration().TotalSeconds;
        Debug.Log("pastSecond=" + pastSecond);
        // A click less than one second after the recorded time moves the recorded time to now.
        if (pastSecond <= 0) {
            PersistenceManager.setParam("DEFENSE_AD_CLICK_TIME_RECORD", System.DateTime.Now.Ticks.ToString());
        }

        // Once the gap exceeds DEFENSE_INTERVAL_SECOND, the count restarts from zero and a new
        // window begins at this click.
        if (pastSecond > PersistenceManager.getParamIntNullForConfig("DEFENSE_INTERVAL_SECOND")) {
            PersistenceManager.setParamInt("DEFENSE_AD_CLICK_TIMES", 0);
            PersistenceManager.setParam("DEFENSE_AD_CLICK_TIME_RECORD", System.DateTime.Now.Ticks.ToString());
        }
        //连续点击次数
        int clickTimes = PersistenceManager.getParamInt("DEFENSE_AD_CLICK_TIMES", 0);
        clickTimes++;
        PersistenceManager.setParamInt("DEFENSE_AD_CLICK_TIMES", clickTimes);
        // Thresholds are checked from highest to lowest, so only one message shows. For example,
        // with warning levels 3 and 5 and a limit of 7, clicks 3–4 show warning 1, clicks 5–6 show
        // warning 2, and click 7 shows the exit dialog.
        if (clickTimes >= PersistenceManager.getParamIntNullForConfig("DEFENSE_INTERVAL_TIMES")) {
            Admob.setTurnOnOff(false);

            Debug.Log("显示关闭应用,累计点击=" + clickTimes);

            //统计关闭应用次数
            int closeTimes = PersistenceManager.getParamInt("DEFENSE_CLOSE_APP_TIMES", 0);
            closeTimes++;
            PersistenceManager.setParamInt("DEFENSE_CLOSE_APP_TIMES", closeTimes);

            defenseDialogType = DEFENSE_DIALOG_TYPE_EXIT;

            goAdmobDefenseDialog.SetActive(true);
            GameObject.Find("Admob_defense_content").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("DEFENSE_INTERVAL_TIMES_CONTENT");
        } else if (clickTimes >= PersistenceManager.getParamIntNullForConfig("DEFENSE_INTERVAL_WARNING_2_TIMES")) {
            Debug.Log("显示警告,累计点击=" + clickTimes);
            defenseDialogType = DEFENSE_DIALOG_TYPE_WARNING;

            goAdmobDefenseDialog.SetActive(true);
            GameObject.Find("Admob_defense_content").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("DEFENSE_INTERVAL_WARNING_2_TIMES_CONTENT");
        } else if (clickTimes >= PersistenceManager.getParamIntNullForConfig("DEFENSE_INTERVAL_WARNING_1_TIMES")) {
            Debug.Log("显示警告,累计点击=" + clickTimes);
            defenseDialogType = DEFENSE_DIALOG_TYPE_WARNING;

            goAdmobDefenseDialog.SetActive(true);
            GameObject.Find("Admob_defense_content").GetComponent<UILabel>().text = PersistenceManager.getParamNullForConfig("DEFENSE_INTERVAL_WARNING_1_TIMES_CONTENT");
        } else {
            Debug.Log("累计点击=" + clickTimes);
        }
    }
}
