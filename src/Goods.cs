/*
 * Holds one tradable good and produces its changing price. parseXML builds Goods objects from a
 * Root element, copies the shared minWave/maxWave range into each one, and collects each one's
 * goods_wave and goods_big_wave children. GenerateWave or GenerateBigWave then multiplies the base
 * Price by a chosen wave's Multiple and by a random factor from that range, and stores the result
 * through setCurrentPrice. The current price exists only as a string encoded by Util.
 * getCurrentPrice decodes it on every read and returns 0 before any price has been set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class Goods : MonoBehaviour {
    public int Id;
    public string Name;
    public int Price;//货物价格
    public List<GoodsWave> ListGoodsWave;
    public List<GoodsBigWave> ListGoodsBigWave;
    public float fMinWave;//游戏起始波动
    public float fMaxWave;//游戏结束波动

    /// <summary>
    /// Written only by setCurrentPrice; it stays null until the first price is generated or
    /// assigned.
    /// </summary>
    private string strCurrentPrice;//当前货物价格

    // Use this for initialization
    void Start () {
        
	}
    
	// Update is called once per frame
	void Update () {
	
	}
    public void setCurrentPrice(int cp)
    {
        strCurrentPrice = Util.getEncryptDES_IntToString(cp);
    }
    public int getCurrentPrice()
    {
        if (strCurrentPrice == null)
        {
            return 0;
        }else{
           return Util.getDecryptDES_StringToInt(strCurrentPrice);
        }
    }
    /// <summary> 可以产生新的波动价格 并保存在 strCurrentPrice 变量中 </summary>
    public void GenerateWave()
    {
        // Weights plays no part in the choice; the entry comes from the plain random index, and an
        // empty ListGoodsWave makes the lookup throw.
        int WaveIndex=Util.getRandomInt(0, ListGoodsWave.Count);
        GoodsWave gw=ListGoodsWave[WaveIndex];
        float WaveRandom=Util.getRandomFloat(fMinWave, fMaxWave);
        // The cast truncates: Price 100, Multiple 1.5 and a random factor of 0.85 give 127.5,
        // which is stored as 127.
        int NewPrice=(int)(Price * gw.Multiple * WaveRandom);
        setCurrentPrice(NewPrice);
    }
    public GoodsBigWave GenerateBigWave()
    {
        int WaveIndex = Util.getRandomInt(0, ListGoodsBigWave.Count);
        GoodsBigWave gw = ListGoodsBigWave[WaveIndex];
        float WaveRandom = Util.getRandomFloat(fMinWave, fMaxWave);
        int NewPrice = (int)(Price * gw.Multiple * WaveRandom);
        setCurrentPrice(NewPrice);
        // The chosen big wave is returned so the caller can use its Title and Story.
        return gw;
    }
    public static List<Goods> parseXML(string xml)
    {
        List<Goods> myList = new List<Goods>();
        XmlDocument xd = new XmlDocument();
        xd.LoadXml(xml);
        XmlNode root = xd.SelectSingleNode("Root");
        // Both bounds are read once from the Root element and copied into every goods entry, so
        // all goods share one random range.
        float minWave = float.Parse(root.Attributes["minWave"].Value);
        float maxWave = float.Parse(root.Attributes["maxWave"].Value);
        XmlNodeList nodeList = root.ChildNodes;
        // Every child of Root is read as one goods entry and must carry id, name and price
        // attributes.
        foreach (XmlNode node in nodeList)
        {
            //初始化 物品
            Goods goods = new Goods();
            List<GoodsWave> gwList = new List<GoodsWave>();
            List<GoodsBigWave> gbwList = new List<GoodsBigWave>();
            goods.Id = int.Parse(node.Attributes["id"].Value);
            goods.Name = node.Attributes["name"].Value;
            goods.Price = int.Parse(node.Attributes["price"].Value);
            foreach (XmlNode nodeChild in node.ChildNodes)
            {                
                // Children with any other name are ignored; each wave records the Id of the goods
                // that owns it.
                if (nodeChild.Name.Equals("goods_wave"))
                {
                    GoodsWave gw = new GoodsWave();
                    gw.GoodsID = goods.Id;
                    gw.Multiple = float.Parse(nodeChild.Attributes["multiple"].Value);
                    gw.Weights = int.Parse(nodeChild.Attributes["weights"].Value);
                    gwList.Add(gw);
                }
                if (nodeChild.Name.Equals("goods_big_wave"))
                {
                    GoodsBigWave gbw = new GoodsBigWave();
                    gbw.GoodsID = goods.Id;
                    gbw.Multiple = float.Parse(nodeChild.Attributes["multiple"].Value);
                    gbw.Weights = int.Parse(nodeChild.Attributes["weights"].Value);
                    gbw.Title = nodeChild.Attributes["title"].Value;
                    gbw.Story = nodeChild.Attributes["story"].Value;
                    gbwList.Add(gbw);
                }

            }
            goods.ListGoodsWave = gwList;
            goods.ListGoodsBigWave = gbwList;
            goods.fMaxWave = maxWave;
            goods.fMinWave = minWave;
            myList.Add(goods);
        }


        return myList;
    }
}
