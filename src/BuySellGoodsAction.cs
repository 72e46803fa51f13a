/*
 * Clicking this object changes nothing, since both methods have empty bodies.
 */
using UnityEngine;


public class BuySellGoodsAction : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {

    }

    private void changeBuyGoodsAmount()
    {

    }
}
