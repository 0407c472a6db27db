/*
 * Runs a once-per-day challenge button. The stored day of the month and a click count in
 * PlayerPrefs decide whether the GUITexture shows grey and clickable or faded red. Start resets
 * the count when the day changes, and CheckClicks repaints from the count. Update spends the
 * single click by loading a random level through the loading scene and raising the static
 * challenge flag.
 */
using UnityEngine;

public class DailyChallenge : MonoBehaviour {

	public GameObject quitpopup;
	private GUITexture DailyChall;
	public static bool challenge;
	public int oldday;
	public int currentday;

	void  Start (){
		challenge = false;
		DailyChall = GetComponent<GUITexture>();
		
		// GetInt returns 0 when the key is absent, so this branch runs on the first launch.
		if (PlayerPrefs.GetInt("Day2") == 0)
		{   // First time
			currentday = System.DateTime.Now.Day;        
			PlayerPrefs.SetInt("Day2",currentday);  
			PlayerPrefs.SetInt("TotalClicks",0);
		}   

		if (PlayerPrefs.GetInt("Day2") == System.DateTime.Now.Day)
		{   
			CheckClicks();
			print("Old Day ");
		}   
		else
		{   // if it's a new day
			print("new Day ");
			currentday = System.DateTime.Now.Day;
			PlayerPrefs.SetInt("Day2",currentday);  
			PlayerPrefs.SetInt("TotalClicks",0); 
			CheckClicks();
		}   
	}   

	void  CheckClicks (){
		if (PlayerPrefs.GetInt("TotalClicks") < 1)
		{
			GetComponent<GUITexture>().color = Color.grey;
		}

		if (PlayerPrefs.GetInt("TotalClicks") >= 1)
		{
			GetComponent<GUITexture>().color = Color.red;

			Color tempColor = GetComponent<GUITexture>().color;
			tempColor.a = 0.2f;
			GetComponent<GUITexture>().color = tempColor;

		}
	}

	void  Update (){
		
		if (Input.GetMouseButtonDown (0)  && quitpopup.gameObject.active == false)
		{
			if (DailyChall.GetScreenRect().Contains(Input.mousePosition) && PlayerPrefs.GetInt("TotalClicks") < 1)
			{
				PlayerPrefs.SetInt("TotalClicks",PlayerPrefs.GetInt("TotalClicks")+1);
				// Random.Range with int arguments excludes the maximum, so this gives Level_1
				// through Level_10.
				MenuManager.level_sel2 = Random.Range(1,11);
				BikeSelection.selectedBike = "Motorbike_Player_1";
				Loading.levelName = "Level_"+MenuManager.level_sel2;
				Application.LoadLevel("loading");
				challenge = true;
				CheckClicks();
			}
			// After a first click this check also passes in the same call, because the count was
			// just raised to 1.
			if (DailyChall.GetScreenRect().Contains(Input.mousePosition) && PlayerPrefs.GetInt("TotalClicks") >= 1)
			{
				CheckClicks();
				print("trynextday");
			}
		}
	}
}
