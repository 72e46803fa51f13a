/*
 * Holds the in-app goods catalog: Start parses the bundled Resources XML "Data/goods" into a list
 * of GoodsModel, and the lookups scan that list for the first matching id. A purchase is passed to
 * UnityIOSKit only on iPhone. A successful purchase sets a PlayerPrefs flag, which the static
 * checkPayed reads.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class GoodsManager : MonoBehaviour
{
    public const string BUY_GOODS_SUCCESS = "KEY_BUYGOODSSUCCESS";

    public int freeLevel = 100;//免费级别

    /// <summary>
    /// Kept after Start, so each call to GetAllData or LoadXmlByData parses this text again.
    /// </summary>
    public string xmldata;

    private List<GoodsModel> goods = null;

    // 初始化
    void Start()
    {
        // Every child of Root must carry all five attributes, or reading that node fails.
        goods = new List<GoodsModel>();
        TextAsset data = (TextAsset)Resources.Load("Data/goods");
        xmldata = data.text.Trim();
        XmlNodeList node = GetAllData();
        foreach (XmlNode xe in node)
        {
            GoodsModel model = new GoodsModel();
            model.id = xe.Attributes["id"].Value;
            model.apple_id = xe.Attributes["apple_id"].Value;
            model.price = xe.Attributes["price"].Value;
            model.name = xe.Attributes["name"].Value;
            model.desc = xe.Attributes["desc"].Value;
            goods.Add(model);
        }
    }
    //load configs--xmldata
    public XmlDocument LoadXmlByData()
    {
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(xmldata);
        return xml;
    }
    //get all xml data
    public XmlNodeList GetAllData()
    {
        XmlDocument xml = LoadXmlByData();
        XmlNode root = xml.SelectSingleNode("Root");
        XmlNodeList nodeList = root.ChildNodes;
        return nodeList;
    }

    public List<GoodsModel> getAllGoods()
    {
        return goods;
    }

    /// <summary>
    /// Linear scan that returns the first matching item, or null when none matches. A null id fails
    /// on the CompareTo call.
    /// </summary>
    public GoodsModel getGoodsById(string id)
    {
        foreach (GoodsModel item in goods)
        {
            if (id.CompareTo(item.id) == 0)
            {
                return item;
            }
        }
        return null;
    }

    public GoodsModel getGoodsByAppleGoodsId(string appleGoodsId)
    {
        foreach (GoodsModel item in goods)
        {
            if (appleGoodsId.CompareTo(item.apple_id) == 0)
            {
                return item;
            }
        }
        return null;
    }


    /// <summary>
    /// An unknown id makes the lookup return null. The exception from reading its id is caught and
    /// logged. On any platform other than iPhone, nothing is sent.
    /// </summary>
    public void PurchaseGoods(string goodsId)
    {
        GoodsModel goodsModel = getGoodsById(goodsId);
        try
        {
            if (goodsModel.id != null && Application.platform == RuntimePlatform.IPhonePlayer)
            {
                UnityIOSKit.PurchaseItem(goodsModel.apple_id);
            }
            else
            {
            }
        }
        catch (Exception)
        {
            Debug.Log("购买异常?");
        }
    }

    /// <summary>
    /// Returns true only for a known id. An unknown id causes an exception that is caught, and the
    /// method returns false.
    /// </summary>
    public bool hasGoodsByAppleGoodsId(string appleGoodsId)
    {
        GoodsModel goodsModel = getGoodsByAppleGoodsId(appleGoodsId);
        try
        {
            if (goodsModel.id != null)
            {
                return true;
            }
        }
        catch (Exception)
        {
        }
        return false;
    }

    public void buyGoodsSuccess(string goodsId)
    {
        // Stored as 1 so that checkPayed reports true, including in later sessions.
        PlayerPrefs.SetInt(BUY_GOODS_SUCCESS, 1);

        switch (GameManager.gameMainState)
        {
            case GameManager.GAME_MAINSTATE.MAINMENU_OPTIONMENU:
                break;
            case GameManager.GAME_MAINSTATE.GAME_PLAY:
                break;
        }
    }

    public void buyGoodsFail(string msg)
    {
        Debug.Log("购买失败,msg=" + msg);
    }

    public static bool checkPayed()
    {
        // Defaults to 0, so the flag counts as paid only when it was set to exactly 1.
        if (PlayerPrefs.GetInt(BUY_GOODS_SUCCESS, 0) == 1)
        {
            return true;
        }
        return false;
    }

    public static bool checkAccessLevel(int level)
    {
        return false;
    }
}
