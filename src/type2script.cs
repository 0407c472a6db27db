/*
 * Flips the object vertically without end: scaleOut and scaleIn each tween the y scale over 0.5
 * seconds and schedule each other 0.6 seconds later.
 */
using UnityEngine;

public class type2script : MonoBehaviour {

	float flipSpeed;
	void Start () {
		flipSpeed = 0.6f;
		scaleOut();
	}
	
	void Update () {
	
	}
	public void scaleIn(){
		Invoke("scaleOut",flipSpeed);
		iTween.ScaleTo(transform.gameObject,iTween.Hash("y",1,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
	public void scaleOut(){
		Invoke("scaleIn",flipSpeed);
		iTween.ScaleTo(transform.gameObject,iTween.Hash("y",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}
}
