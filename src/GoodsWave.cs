/*
 * One price multiplier for the goods with GoodsID, plus the Weights value that Goods.parseXML
 * reads.
 */
using UnityEngine;

public class GoodsWave : MonoBehaviour {
    public int GoodsID;
    public float Multiple;
    public int Weights;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
