/*
 * A component that only holds a reference to an InteractiveDialog.
 */
using UnityEngine;

public class InteractiveDialogHost : MonoBehaviour
{
    public InteractiveDialog interDialog;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
