using UnityEngine;

public class RankingDiscuzz : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnClick() {
		Application.OpenURL(PersistenceManager.getParamNullForConfig("FORUM_URL"));
	}
}
