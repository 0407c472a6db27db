/*
 * Changes the sprite every 1.2 seconds and loops the arrow sliding toward x 0.9.
 */
using UnityEngine;

public class type1Script : MonoBehaviour {
	public GameObject arrowImg;
	public Sprite[] type1SpirteList;
	int textureCount;
	
	void Start () {
		arrowMoveMent();
		textureCount=1;
		Invoke("changeTexture",1.2f);
	}
	
	void Update () {
	
	}
	public void changeTexture(){
		// The order runs 1, 2, 3, 0 and back to 1, so the list needs at least four sprites.
		transform.gameObject.GetComponent<SpriteRenderer>().sprite = type1SpirteList[textureCount];
		if(textureCount<3){
			textureCount++;
		}else{
			textureCount=0;
		}
		
		Invoke("changeTexture",1.2f);
	}
	public void arrowMoveMent(){
		iTween.MoveTo(arrowImg,iTween.Hash("x",0.9f,"time",0.6f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
	}
	public void arrowInitialPos(){
		// Restarts the arrow from x 1.08.
		arrowImg.transform.position = new Vector3(1.08f,arrowImg.transform.position.y,arrowImg.transform.position.z);
		arrowMoveMent();
	}
}
