using UnityEngine;

public class DialogHost : MonoBehaviour {

    public Dialog dialog;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
