using UnityEngine;
using System.Collections;

public class DelayAction : MonoBehaviour {

    //延时(s)
    public float m_delayDestoryTime;
	// Use this for initialization
	void Start () {        
        StartCoroutine("DestroyMe");
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
    IEnumerator DestroyMe()
    {
        yield return new WaitForSeconds(m_delayDestoryTime);
        Destroy(this.gameObject);
    }
}
