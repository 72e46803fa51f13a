/*
 * Both the slider and value callbacks set the global AudioListener volume to the received value.
 * OnValueChange also prints the value to the console.
 */
using UnityEngine;

public class BankAction : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
    void OnSliderChange(float val)
    {
        AudioListener.volume = val;
    }
    void OnValueChange(float val)
    {
        AudioListener.volume = val;
        print(val);
    }
}
