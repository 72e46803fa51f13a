using UnityEngine;

public class BackgroundMove : MonoBehaviour {

	private UITexture text;  
    public float scollSpeed  = 0.5f;  
    // Use this for initialization  
    void Start () {  
        text =   gameObject.GetComponent<UITexture>();
   }  
   
   // Update is called once per frame  
   void Update () {
       
        if (text == null)
        {
            return;
        }  
        float offsetDistance = Time.time * scollSpeed;  
        //背景的移动只要改变组件的材质偏移即可。  
        text.material.mainTextureOffset = new Vector2(offsetDistance,0);  
   }  
}
