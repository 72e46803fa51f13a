/*
 * A price wave that also carries the Title and Story text that Goods.parseXML reads.
 */
using UnityEngine;

public class GoodsBigWave : GoodsWave {
    public string Title;
    public string Story;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
