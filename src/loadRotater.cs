/*
 * Spins its object each frame, fades in the background and animates the loading dots.
 */
using UnityEngine;

public class loadRotater : MonoBehaviour {
	public GameObject bg;
	public TextMesh loadingTxt;

	void Awake(){
		if(loadingTxt){
			loadingTxt.text="Loading.";
			InvokeRepeating("loadingprogress",1f,0.5f);
		}
		if(bg){
			iTween.FadeFrom(bg,iTween.Hash("a",0,"time",2,"delay",1));
		}
	}
	void Update () {
		transform.Rotate(Vector3.back*3);
	}
	void loadingprogress(){
		loadingTxt.text = loadingTxt.text + ".";
		// The text resets when it reaches 11 characters, so one to three dots show.
		if(loadingTxt.text.Length>10){
			loadingTxt.text = "Loading.";
		}
	}
}
