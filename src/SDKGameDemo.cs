/*
 * Initializes the SDK when the component starts and shuts it down when the component is destroyed,
 * in both cases only on Android; on other platforms each step only logs.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class SDKGameDemo : MonoBehaviour
{
	public static string purchased = string.Empty;

	// Use this for initialization
	void Start ()
	{
		initSDK();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Pairs with the initSDK call in Start, so exitSDK runs when the object is torn down.
	/// </summary>
	void OnDestroy(){
		exitSDK();
	}

	private void initSDK(){
		Debug.Log ("Start InitSDK!");
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}

		string appid = "YOUR_APP_ID";
		string prikey = "YOUR_PRIVATE_KEY";
		string pubkey = "YOUR_PUBLIC_KEY";

		// The three settings are passed to SDKUnityCore.init as one JSON object whose keys are the
		// SDKUnityProtocolKeys names.
		Dictionary<string, string> initDict = new Dictionary<string, string>();
		initDict.Add(SDKUnityProtocolKeys.APP_ID, appid);
		initDict.Add(SDKUnityProtocolKeys.PRI_KEY, prikey);
		initDict.Add(SDKUnityProtocolKeys.PUB_KEY, pubkey);

		string jsonStr = Json.Serialize (initDict);
		SDKUnityCore.init (jsonStr);
	}

	private void exitSDK(){
		Debug.Log ("Exit!");
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		SDKUnityCore.exitSDK ();
	}
}
