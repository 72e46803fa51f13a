/*
 * An empty component with a blank Start; it adds no behaviour.
 */
using UnityEngine;

public class Hide : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

}
