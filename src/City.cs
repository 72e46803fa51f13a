/*
 * Builds City records from XML: parseXML reads each child element of Root and takes its id and
 * name attributes; ListGoodsIndex is never filled there, and the Unity Start and Update hooks are
 * empty.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;


public class City : MonoBehaviour {

    public int Id;
    public string Name;
    public int[] ListGoodsIndex;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public static List<City> parseXML(string xml)
    {
        List<City> ret = new List<City>();
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);
        XmlNode xmlMain = xmlDoc.SelectSingleNode("Root");
        XmlNodeList nodes = xmlMain.ChildNodes;
        foreach (XmlNode node in nodes)
        {

            City city = new City();

            // A missing id or name attribute throws NullReferenceException, and a non-numeric id
            // makes int.Parse throw, which aborts the whole parse.
            city.Id = int.Parse(node.Attributes["id"].Value);
            city.Name = node.Attributes["name"].Value;
            ret.Add(city);
        }
        return ret;
    }
}
