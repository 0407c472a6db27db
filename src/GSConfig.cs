/*
 * Holds the Google Play Games identifiers and the saved collection counts, and handles sign-in
 * results. Awake subscribes to the GPGManager authentication events and OnDisable removes them. A
 * successful sign-in sets isSignG and shows any achievements or leaderboard view that was asked
 * for earlier through the GameConfigs2015 flags. ShowAchievements and ShowLeaderBoard set those
 * flags when they have to authenticate first. Start loads objCollectList from PlayerPrefsX, or
 * saves the 18 zeroed defaults on the first run, and checkAchievments unlocks achievements from
 * the saved UnlockLevels count.
 */
using UnityEngine;
using Prime31;

public class GSConfig : MonoBehaviour {

	private static GSConfig obj;
	
	//	==================  added for google play services
	public static string LeaderBoardID = "YOUR_LEADERBOARD_ID";
	//level widget
	public static string ACH_1 = "YOUR_ACHIEVEMENT_ID_1";
	public static string ACH_2 = "YOUR_ACHIEVEMENT_ID_2";
	public static string ACH_3 = "YOUR_ACHIEVEMENT_ID_3";
	public static string ACH_4 = "YOUR_ACHIEVEMENT_ID_4";
	public static string ACH_5 = "YOUR_ACHIEVEMENT_ID_5";
	//	==================  end added for google play services
	
	public static bool isSignG = false;
	public static int[] objCollectList = new int[18];
	public static int[] UnlockAchievementLevel = {5,10,20,40,50,75,90,101,125,150};
	public static int[] UnlockAchievementPowerups = {50,75,50,05,75};
	public static int[] UnlockAchievementUseBoosters = {1,3,4,1,4};

	
	//	==================  added for google play services
	void Awake(){
		obj = this;
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += HandleAuthenticationFailedEvent;
	}
	void Start ()
	{
		Debug.Log("------- GSCOnfig start::"+objCollectList.Length);
		print("------- GSCOnfig start 11::"+objCollectList.Length);
		// An empty stored array counts as no data. A loaded array replaces the default, so its
		// length follows what was saved rather than 18.
		if(PlayerPrefsX.GetIntArray("objCollectedCount").Length>0){//if have data
			Debug.Log("--GSConfig already have data");
			objCollectList = PlayerPrefsX.GetIntArray("objCollectedCount");
		}else{
			Debug.Log("--GSConfig don't have data");
			PlayerPrefsX.SetIntArray("objCollectedCount",objCollectList);
		}
		
		
		print("------- GSCOnfig start 22::"+objCollectList.Length);
		
		
	}
	void Update ()
	{}

	void OnDisable(){
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= HandleAuthenticationFailedEvent;
	}
	void authenticationSucceededEvent( string param )
	{
		isSignG = true;
		// Both flags are checked, so a pending achievements request and a pending leaderboard
		// request are each shown after one sign-in. The show methods clear the flag once signed
		// in.
		if(GameConfigs2015.ShowAchievementsOnSignIn) ShowAchievements();
		if(GameConfigs2015.ShowLeaderBoardsOnSignIn) ShowLeaderBoard();
	}
	    
	void HandleAuthenticationFailedEvent( string param )
	{
		Debug.Log( "Sign in failed GPG" );
		isSignG = false;
	}
	//	added for google play
	public static void checkResqueAndBlockersAchievements(){}
	/// <summary>
	/// The thresholds are cumulative: with UnlockLevels at 6, ACH_1 to ACH_3 are unlocked on every
	/// call, including the ones already unlocked.
	/// </summary>
	public static void checkAchievments()
	{
		if(PlayerPrefs.GetInt("UnlockLevels") >= 2)
		{
			PlayGameServices.unlockAchievement(ACH_1,true);
			Debug.Log("Ach1");
		}
		if(PlayerPrefs.GetInt("UnlockLevels") >= 4)
		{
			PlayGameServices.unlockAchievement(ACH_2,true);
			Debug.Log("Ach2");
		}
		if(PlayerPrefs.GetInt("UnlockLevels") >= 6)
		{
			PlayGameServices.unlockAchievement(ACH_3,true);
			Debug.Log("Ach3");
		}
		if(PlayerPrefs.GetInt("UnlockLevels") >= 8)
		{
			PlayGameServices.unlockAchievement(ACH_4,true);
			Debug.Log("Ach4");
		}
		if(PlayerPrefs.GetInt("UnlockLevels") >= 10)
		{
			PlayGameServices.unlockAchievement(ACH_5,true);
			Debug.Log("Ach5");
		}
	}
	//	end added for google play

	// added for google play
	public static void ShowAchievements()
	{
		// When not signed in, the request is recorded in GameConfigs2015 and sign-in starts
		// instead, which shows it on success; the flag is cleared when shown.
		if(PlayGameServices.isSignedIn())
		{
			GameConfigs2015.ShowAchievementsOnSignIn = false;
			PlayGameServices.showAchievements();
		}
		else
		{
			GameConfigs2015.ShowAchievementsOnSignIn = true;
			PlayGameServices.authenticate();
		}
	}
	
	/// <summary>
	/// Works like ShowAchievements, but uses the leaderboard flag and LeaderBoardID.
	/// </summary>
	public static void ShowLeaderBoard()
	{
		if(PlayGameServices.isSignedIn())
		{
			GameConfigs2015.ShowLeaderBoardsOnSignIn = false;
			PlayGameServices.showLeaderboard(LeaderBoardID);
		}
		else
		{
			GameConfigs2015.ShowLeaderBoardsOnSignIn = true;
			PlayGameServices.authenticate();
		}
	}

	
}
