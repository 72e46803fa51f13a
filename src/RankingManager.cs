/*
 * Builds lists of Ranking entries from two XML files: the local one, which this class writes, and
 * the server one, which NetManager.fetchRanking saves. writeLocalRanking reads a capped local
 * list, adds the current player, sorts living entries before dead ones with each group by money
 * descending, and rewrites the file. getServerRankingList marks this device's entries and can
 * insert the current player at a rank position. Both readers expect a "Root" element whose
 * children carry ID, MONEY, HEALTH, REPUTATION, NAME and DEVICE_ID attributes.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
/// <summary>
/// Ranking manager.
/// </summary>
public class RankingManager : MonoBehaviour
{
	public GameObject goRankingItemPrefab;

	/// <summary>
	/// 初始化
	/// </summary>
	void Start()
	{
		// The prefab is loaded from Resources; the "as" cast leaves null if the asset is missing.
		goRankingItemPrefab = Resources.Load ("Prefab/Game/tcfsj_ranking_item") as GameObject;
		// 拉取最新排行榜
		fetchRankingFromServer ();
	}

	/// <summary>
	/// Fetchs the ranking from server.
	/// </summary>
	public void fetchRankingFromServer()
	{
		// The limit is read from PlayerPrefs or from config, and is 0 if the value is empty.
		GameManager.netManager.fetchRankingFromServer (PersistenceManager.getParamIntNullForConfig ("FETCH_RANKING_LIMIT"));
	}

	void Update ()
	{
		
	}

	/// <summary>
	/// Writes the local ranking.
	/// </summary>
	/// <param name="player">Player.</param>
	public void writeLocalRanking(Player player)
	{
		// The list read here holds at most LOCALHOST_RANKING_LIMIT - 1 entries. Example: with a
		// limit of 10, up to 9 saved entries are read and the player makes 10, so the file stays
		// capped.
		List<Ranking> localRankingList = getLocalRankingList (false);
		// The new entry always has ID 0 and REPUTATION 0; its title comes from whether the player
		// is alive and from their money.
		addRankingToList (localRankingList, 0, player.getMoney (), player.getHealth (), 0, Ranking.getRankingMs(player.isAlive(), player.getMoney()), Util.getDeviceID (), Player.userName);
		//排序
		for (int i=0; i<localRankingList.Count; i++)
		{
			// Each pass compares slot i with every later slot and swaps when the later one ranks
			// higher. s and y are read again on each step, so they reflect earlier swaps. A living
			// entry beats a dead one; in the same group, more money wins. At most one of the three
			// branches can swap.
			for(int j=i; j<localRankingList.Count; j++)
			{
				Ranking s = localRankingList[i];
				Ranking y = localRankingList[j];
				if ((y.HEALTH <= 0) && (s.HEALTH <= 0))
				{
					if (y.MONEY > s.MONEY) {
						Ranking t = s;
						localRankingList[i] = localRankingList[j];
						localRankingList[j] = t;
					}
				}

				if ((y.HEALTH > 0) && (s.HEALTH <= 0))
				{
					Ranking t = s;
					localRankingList[i] = localRankingList[j];
					localRankingList[j] = t;
				}

				if ((y.HEALTH > 0) && (s.HEALTH > 0))
				{
					if (y.MONEY > s.MONEY) {
						Ranking t = s;
						localRankingList[i] = localRankingList[j];
						localRankingList[j] = t;
					}
				}
			}
		}
		//写文件
		string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Root name=\"local_ranking\">";
		foreach(Ranking r in localRankingList)
		{
			xml += "<ranking ";
			xml += "ID=\"" + r.ID + "\"  ";
			xml += "MONEY=\"" + r.MONEY + "\"  ";
			xml += "HEALTH=\"" + r.HEALTH + "\"  ";
			xml += "REPUTATION=\"" + r.REPUTATION + "\"  ";
			xml += "NAME=\"" + System.Security.SecurityElement.Escape(r.NAME) + "\"  ";
			xml += "DEVICE_ID=\"" + r.DEVICE_ID + "\"  ";
			xml += "></ranking>";
		}
		xml += "</Root>";
		PersistenceManager.writeStringToFileSystem(PersistenceManager.TCFSJ_RANKING_LOCAL_FILE_SYSTEM_FILE, xml);
	}

	/// <summary>
	/// Adds the ranking to list.
	/// </summary>
	/// <param name="listRanking">List ranking.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="money">Money.</param>
	/// <param name="health">Health.</param>
	/// <param name="reputation">Reputation.</param>
	/// <param name="deviceId">Device identifier.</param>
	/// <param name="name">Name.</param>
	private void addRankingToList(List<Ranking> listRanking, 
	                              int id, int money, int health, 
	                              int reputation, string reputationName, 
	                              string deviceId, string name)
	{
		Ranking r = new Ranking ();
		r.ID = id;
		r.MONEY = money;
		r.HEALTH = health;
		r.REPUTATION = reputation;
		r.REPUTATION_NAME = reputationName;
		r.DEVICE_ID = deviceId;
		r.NAME = name;
		listRanking.Add (r);
	}

	/// <summary>
	/// Gets the local ranking list.
	/// </summary>
	/// <returns>The local ranking list.</returns>
	public List<Ranking> getLocalRankingList(bool isAll)
	{
		List<Ranking> ranking = new List<Ranking> ();

		// Any exception ends parsing silently, whether from missing attributes, a bad number or
		// bad XML. The entries parsed before it are still returned.
		try {
			string backXml = FileUtil.readTxt(PersistenceManager.TCFSJ_RANKING_LOCAL_FILE_SYSTEM_FILE);
            // With a limit of 1 or less, reading stops after the first entry unless isAll is set.
            int limit = PersistenceManager.getParamIntNullForConfig("LOCALHOST_RANKING_LIMIT") - 1;
            int len = 0;
			if (backXml != null) {
				XmlDocument doc = new XmlDocument ();
				// With no resolver, external references in the file are not fetched.
				doc.XmlResolver = null;
				doc.LoadXml(backXml);
				XmlNode rootNode = doc.SelectSingleNode("Root");
				XmlNodeList rankingList = rootNode.ChildNodes;
				
				foreach(XmlNode xn in rankingList)
				{
					Ranking r = new Ranking ();
					r.ID = int.Parse (xn.Attributes ["ID"].Value);
					r.MONEY = int.Parse (xn.Attributes ["MONEY"].Value);
					r.HEALTH = int.Parse (xn.Attributes ["HEALTH"].Value);
					r.REPUTATION = int.Parse (xn.Attributes ["REPUTATION"].Value);
					// The title is derived from health and money, not read from the file.
					r.REPUTATION_NAME = Ranking.getRankingMs(r.HEALTH > 0 ? true : false, r.MONEY);
					r.NAME = xn.Attributes ["NAME"].Value;
					r.DEVICE_ID = xn.Attributes ["DEVICE_ID"].Value;
					ranking.Add (r);
					
                    len++;
                    if (len >= limit && (!isAll))
                    {
                        break;
                    }
				}
			}
		} catch (System.Exception) {
			
		}

		return ranking;
	}

	/// <summary>
	/// Gets the server ranking list.
	/// </summary>
	/// <returns>The server ranking list.</returns>
	/// <param name="name">Name.</param>
	public List<Ranking> getServerRankingList(Player player,  string name)
	{
		List<Ranking> ranking = new List<Ranking> ();
		
		// This has no try block, so malformed server XML or a missing attribute throws to the
		// caller.
		string backXml = FileUtil.readTxt(PersistenceManager.TCFSJ_RANKING_SERVER_FILE_SYSTEM_FILE);

		if (backXml != null) {
			XmlDocument doc = new XmlDocument ();
			doc.XmlResolver = null;
			doc.LoadXml(backXml);
			XmlNode rootNode = doc.SelectSingleNode("Root");
			XmlNodeList rankingList = rootNode.ChildNodes;
			
			foreach(XmlNode xn in rankingList)
			{
				Ranking r = new Ranking ();
				r.ID = int.Parse (xn.Attributes ["ID"].Value);
				r.MONEY = int.Parse (xn.Attributes ["MONEY"].Value);
				r.HEALTH = int.Parse (xn.Attributes ["HEALTH"].Value);
				r.REPUTATION = int.Parse (xn.Attributes ["REPUTATION"].Value);
				r.REPUTATION_NAME = xn.Attributes ["REPUTATION_NAME"].Value;
				r.NAME = xn.Attributes ["NAME"].Value;
				r.DEVICE_ID = xn.Attributes ["DEVICE_ID"].Value;
				// Entries whose device id matches this device are flagged so they can be told
				// apart.
				if(r.DEVICE_ID.Equals(Util.getDeviceID())){
					r.isMe = true;
				}else{
					r.isMe = false;
				}
				ranking.Add (r);
				
			}
			//See Im now WHERE about IN RANKING
			if(player != null && name != null)
			{
					Ranking r = new Ranking ();
					r.MONEY = player.getMoney();
					r.HEALTH = player.getHealth();
					r.NAME = name;
					r.isMe = true;
				r.REPUTATION_NAME = Ranking.getRankingMs(player.isAlive(), r.MONEY);
					//锁定最后一名
					bool isAlive = player.getHealth () > 0 ? true : false;
	                bool isInsert = false;
	                for (int i=0; i<ranking.Count; i++)
	                {
	                    Ranking temp = ranking[i];
	                    if (temp.HEALTH > 0)
	                    {
	                        if ((isAlive) && (r.MONEY > temp.MONEY))
	                        {
	                            ranking.Insert(i, r);
	                            isInsert = true;
	                            break;
	                        }
	                    }
	                    else
	                    {
	                        if (isAlive)
	                        {
	                            ranking.Insert(i, r);
	                            isInsert = true;
	                            break;
	                        }
	                        else if (r.MONEY > temp.MONEY)
	                        {
	                            ranking.Insert(i, r);
	                            isInsert = true;
	                            break;
	                        }
	                    }
	                }

                    if (!isInsert)
                    {
                        ranking.Add(r);
                    }
			}
		}

		return ranking;
	}
}
