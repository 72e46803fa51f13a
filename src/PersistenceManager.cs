using UnityEngine;

/// <summary>
/// Persistence manager.
/// PlayerPrefs and FileSystem manager
/// 
/// PlayerPrefs内部使用的是注册表文件来保存数据，而FileSystem使用的系统文件存储。
/// </summary>
public class PersistenceManager : MonoBehaviour
{
	//Constant
	public const string PLAYERPPREFS_STRING_NONE = "-NONE";

	//PlayerPrefs Save
	public const string KEY_PLAYTIMES = "KEY_PLAYTIMES";
	public const string KEY_COURSE_TYPE_INDEX = "KEY_COURSE_TYPE_INDEX";
	public const string KEY_COURSE_INDEX = "KEY_COURSE_INDEX";
	public const string KEY_COURSE_SCORE_PREFIX = "KEY_COURSE_SCORE_PREFIX";

	//ADMOB
	public const string ADMOB_ANDROID_BANNER_ID = "ADMOB_ANDROID_BANNER_ID";
	public const string ADMOB_IOS_BANNER_ID = "ADMOB_IOS_BANNER_ID";
	public const string ADMOB_ANDROID_INTERSTITIAL_ID = "ADMOB_ANDROID_INTERSTITIAL_ID";
	public const string ADMOB_IOS_INTERSTITIAL_ID = "ADMOB_IOS_INTERSTITIAL_ID";
	public const string ADMOB_TARGET_CHILD = "ADMOB_TARGET_CHILD";
	//ADMOB OTHER CONFIG
	public const string SHUIHUO_ENABLE = "SHUIHUO_ENABLE";
	public const string DEV_AD_TIMEOUT = "DEV_AD_TIMEOUT";
	public const string DIRECTOR_SALES_AD_TIMEOUT = "DIRECTOR_SALES_AD_TIMEOUT";
	public const string SALLERS_TIMEOUT = "SALLERS_TIMEOUT";
	public const string ADMOB_ANDROID_BANNER_ID_DIRECTOR_SALE = "ADMOB_ANDROID_BANNER_ID_DIRECTOR_SALE";
	public const string ADMOB_ANDROID_INTERSTITIAL_ID_DIRECTOR_SALE = "ADMOB_ANDROID_INTERSTITIAL_ID_DIRECTOR_SALE";

	public const string INDEX_ADMOB_BANNER = "INDEX_ADMOB_BANNER";
	public const string INDEX_ADMOB_INTERSTITIAL = "INDEX_ADMOB_INTERSTITIAL";
	public const string DEFENSE_AD_CLICK_TIME_RECORD = "DEFENSE_AD_CLICK_TIME_RECORD";
	public const string DEFENSE_AD_CLICK_TIMES = "DEFENSE_AD_CLICK_TIMES";
	public const string DEFENSE_CLOSE_APP_TIMES = "DEFENSE_CLOSE_APP_TIMES";
	public const string AD_INFOS_XML = "AD_INFOS_XML";

	//switch 
	public const string TURN_ON_OFF_AUDIO = "TURN_ON_OFF_AUDIO";

	/// <summary>
	/// The TCFSJ Consumer being timed persistence elements
	/// ================================================================
	///	GameLogic、Player实体类需要业务永久性存储,
	///		见文件 GameLogic.cs LoadMainData方法和GetPlayer方法得出到下面的参数
	/// </summary>
	//GameLogic Persistence Info
	public const string TCFSJ_HAS_RESUME = "TCFSJ_HAS_RESUME"; //是否恢复过
	public const string TCFSJ_PLAYER_DEBT = "TCFSJ_PLAYER_DEBT";//未还集团欠款
	public const string TCFSJ_PLAYER_CASH = "TCFSJ_PLAYER_CASH";//现金
    public const string TCFSJ_PLAYER_HEALTH = "TCFSJ_PLAYER_HEALTH";//健康
	public const string TCFSJ_PLAYER_DEPOSIT = "TCFSJ_PLAYER_DEPOSIT";//银行存款
	public const string TCFSJ_PLAYER_STORE_CAPACITY = "TCFSJ_PLAYER_STORE_CAPACITY";//仓库容量
	//Player Goods Info
	public const string TCFSJ_PLAYER_GOODS = "TCFSJ_PLAYER_GOODS";
	public const string TCFSJ_PLAYER_GOODS_FILESYS = "TCFSJ_PLAYER_GOODS_FILESYS.xml";
	public const string TCFSJ_TODAY_GOODS_FILESYS = "TCFSJ_TODAY_GOODS_FILESYS.xml";
	//Data Stay Info
	public const string TCFSJ_PASS_DAYS = "TCFSJ_PASS_DAYS";//经过天数
    public const string TCFSJ_MAX_GAME_DAYS = "TCFSJ_MAX_GAME_DAYS";//游戏最大天数
    public const string TCFSJ_LAST_STAND_CITY_ID = "TCFSJ_LAST_STAND_CITY_ID";//最后一个临近城市id
    //Ranking Data
	public const string TCFSJ_SERVER_RANKING_XML = "TCFSJ_SERVER_RANKING_XML";
    //Game Config Version
    public const string TCFSJ_GAME_CONFIG_VERSION = "TCFSJ_GAME_CONFIG_VERSION";
    public const string TCFSJ_CURRENT_GAME_CONFIG_VERSION = "TCFSJ_CURRENT_GAME_CONFIG_VERSION";
    //Auto Upload Ranking Data
    public const string TCFSJ_HAS_UPLOAD_RANKING_DATE = "TCFSJ_HAS_UPLOAD_RANKING_DATE";
    public const string TCFSJ_UPLOAD_RANKING_DATE_NAME = "TCFSJ_UPLOAD_RANKING_DATE_NAME";
    public const string TCFSJ_UPLOAD_RANKING_DATE_MONEY = "TCFSJ_UPLOAD_RANKING_DATE_MONEY";
    public const string TCFSJ_UPLOAD_RANKING_DATE_HEALTH = "TCFSJ_UPLOAD_RANKING_DATE_HEALTH";

    public const string TCFSJ_RANKING_SERVER_FILE_SYSTEM_FILE = "server_ranking.xml";
    public const string TCFSJ_RANKING_LOCAL_FILE_SYSTEM_FILE = "local_ranking.xml";


    //TCFSJ 2012.12.26
    public const string TCFSJ_AD_BOARD_ID = "TCFSJ_AD_BOARD_ID";

    /// <summary>
    /// 主菜单是否有分享App
    /// 
    /// 此分享业务在1.0的时候没有，而升级之后会有此功能导致老的手机没有此功能的业务，所以请注意打开 2014.01.13
    /// </summary>
    public const string HAS_MAINMENU_SHARE_APP = "HAS_MAINMENU_SHARE_APP";

	//Yes and No
    public const string TCFSJ_YES = "Y";
    public const string TCFSJ_NO = "N";

    /// <summary>
    /// 是否第一次打开App,在加载Resource之后，才会被立即刷新！[谨慎]2014.01.12
    /// </summary>
    public const string HAS_FIRST_OPEN_APP = "HAS_FIRST_OPEN_APP";
    //---------- End --------------//

    /// <summary>
    /// Deletes all records.
    /// </summary>
    public static void deleteAllRecords()
	{
		PlayerPrefs.DeleteAll ();
	}

	void Start()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public static void saveCourseScore(string typeId, string courseId, int score)
	{
		PlayerPrefs.SetInt (KEY_COURSE_SCORE_PREFIX+"_"+typeId+"_"+courseId, score);
	}
	public static int getCourseScore(string typeId, string courseId)
	{
		return PlayerPrefs.GetInt(KEY_COURSE_SCORE_PREFIX+"_"+typeId+"_"+courseId, -1);
	}

	/// <summary>
	/// Sets the study course info.
	/// </summary>
	/// <param name="courseTypeIndex">Course type index.</param>
	/// <param name="courseIndex">Course index.</param>
	public static void setStudyCourseInfo(int courseTypeIndex, int courseIndex)
	{
		PlayerPrefs.SetInt (KEY_COURSE_TYPE_INDEX, courseTypeIndex);
		PlayerPrefs.SetInt (KEY_COURSE_INDEX, courseIndex);
	}
	/// <summary>
	/// Gets the type of the course type index.
	/// </summary>
	/// <returns>The course type index.</returns>
	public static int getCourseTypeIndex()
	{
		int courseTypeIndex = PlayerPrefs.GetInt (KEY_COURSE_TYPE_INDEX);
		return courseTypeIndex;
	}
	/// <summary>
	/// Gets the course index.
	/// </summary>
	/// <returns>The course index.</returns>
	public static int getCourseIndex()
	{
		int courseIndex = PlayerPrefs.GetInt (KEY_COURSE_INDEX);
		return courseIndex;
	}
	
	/// <summary>
	/// 添加游戏玩的次数
	/// </summary>
	public static void addPlayTimes()
	{
		int times = PlayerPrefs.GetInt (KEY_PLAYTIMES);
		times++;
		PlayerPrefs.SetInt (KEY_PLAYTIMES, times);
	}

	/// <summary>
	/// 获得用户的总共玩的次数
	/// </summary>
	/// <returns>用户玩的次数</returns>
	public static int getPlayTimes()
	{
		return PlayerPrefs.GetInt (KEY_PLAYTIMES);
	}

	/// <summary>
	/// Sets the param.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public static void setParam(string key, string value)
	{
		setStringToPlayerPrefs(key, value);
	}
	
	public static void setParamInt(string key, int value)
	{
		setStringToPlayerPrefs (key, value.ToString ());
	}

	public static void setParamFloat(string key, float value)
	{
		setStringToPlayerPrefs (key, value.ToString ());
	}

	/// <summary>
	/// Gets the param int.
	/// </summary>
	/// <returns>The param int.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Default value.</param>
	public static int getParamInt(string key, int defaultValue)
	{
		string value = getStringFromPlayerPrefs (key, PLAYERPPREFS_STRING_NONE);
		int resultValue = 0;
		if(PLAYERPPREFS_STRING_NONE.Equals(value)){
			resultValue =  defaultValue;
		}else{
			resultValue = int.Parse(value);
		}
		
		return resultValue;
	}
	
	/// <summary>
	/// Sets the param long.
	/// </summary>
	public static void setParamLong(string key, long value)
	{
		setStringToPlayerPrefs (key, value.ToString ());
	}
	
	/// <summary>
	/// Gets the param long.
	/// </summary>
	/// <returns>The param long.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Default value.</param>
	public static long getParamLong(string key, long defaultValue)
	{
		string value = getStringFromPlayerPrefs (key, PLAYERPPREFS_STRING_NONE);
		long resultValue = 0;
		if(PLAYERPPREFS_STRING_NONE.Equals(value)){
			resultValue =  defaultValue;
		}else{
			resultValue = long.Parse(value);
		}
		return resultValue;
	}
	
	/// <summary>
	/// Gets the param.
	/// </summary>
	/// <returns>The param.</returns>
	/// <param name="key">Key.</param>
	/// <param name="defaultValue">Default value.</param>
	public static string getParam(string key, string defaultValue)
	{
		string resultValue = getStringFromPlayerPrefs (key, defaultValue);
		return resultValue;
	}

    /// <summary>
    /// Gets the param null.
    /// </summary>
    /// <returns>The param null.</returns>
    /// <param name="key">Key.</param>
    public static string getParamNullForConfig(string key)
    {
        string resultValue = getStringFromPlayerPrefs(key, ConfigManager.getParams (key));
		return resultValue;
    }

    public static int getParamIntNullForConfig(string key)
    {
        string value = getStringFromPlayerPrefs(key, ConfigManager.getParams(key));
        if (value != null && !string.Empty.Equals(value))
        {
            int resultValue = int.Parse(value);
            return resultValue;
        }
		return 0;
    }

	/// <summary>
	/// Gets the param float for config.
	/// </summary>
	public static float getParamFloatNullForConfig(string key)
	{
		string value = getStringFromPlayerPrefs(key, ConfigManager.getParams(key));
		if (value != null && !"".Equals(value))
		{
			float resultValue = float.Parse(value);
			return resultValue;
		}
		return 0;
	}

	/// <summary>
	/// Writes the string to file system.
	/// </summary>
	/// <param name="fileName">File name.</param>
	/// <param name="data">Data.</param>
	public static void writeStringToFileSystem(string fileName, string data)
	{
		FileUtil.writeTxt (fileName, data);
	}


	/// <summary>
	/// Reads the string from file system.
	/// </summary>
	/// <returns>The string.</returns>
	/// <param name="fileName">File name.</param>
	public static string readStringFromFileSystem(string fileName)
	{
		return FileUtil.readTxt (fileName);
	}

	/// <summary>
	/// Sets the string to player prefs.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public static void setStringToPlayerPrefs(string key, string value)
	{
        string str = WWW.EscapeURL(value);
        PlayerPrefs.SetString(key, str);
    }
	
	/// <summary>
	/// Gets the string from player prefs.
	/// </summary>
	/// <returns>The string from player prefs.</returns>
	/// <param name="key">Key.</param>
	/// <param name="def">Def.</param>
	public static string getStringFromPlayerPrefs(string key, string def)
	{
		string resultValue = PlayerPrefs.GetString (key, def);
        if (!resultValue.Equals(def))
        {
            resultValue = WWW.UnEscapeURL(resultValue);
        }
        return resultValue;
	}
}
