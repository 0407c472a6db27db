// Stand-in for the publisher SDK's Unity bridge: there is no SDK here; it prints what it gets.
using UnityEngine;

public static class SDKUnityCore
{
    public static void init(string json) { Debug.Log("SDK init " + json); }
    public static void exitSDK() { Debug.Log("SDK exit"); }
}

public static class SDKUnityProtocolKeys
{
    public const string APP_ID = "app_id";
    public const string PRI_KEY = "pri_key";
    public const string PUB_KEY = "pub_key";
}
