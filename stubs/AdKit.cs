// Stand-in for the ad and configuration kit: it shows nothing, it prints the ad it would show.
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
    public const string LEVELCOMPLETE_page = "LevelComplete";
    public const string LEVELFAIL_page = "LevelFail";
    // The PlayerPrefs key that the no-ads purchase sets to "true".
    public const string NoAdsDone = "NoAdsDone";
    // The kit's persistent object, there from the start.
    public static gameConfigs mee = new gameConfigs();

    public void runActions(string page, int level)
    {
        if (PlayerPrefs.GetString(NoAdsDone) == "true") return;
        Debug.Log("Ad: " + page + " page, level " + level);
    }

    public static void moreGames() { Debug.Log("Ad kit: more games"); }
}

public class GameConfigs2015
{
    public static int mynew;
    public static bool ShowAchievementsOnSignIn;
    public static bool ShowLeaderBoardsOnSignIn;

    public static void shareNew() { Debug.Log("Ad kit: the share sheet would open"); }
}

public class PlusButtonsAPIExample : MonoBehaviour
{
    public static PlusButtonsAPIExample mee = new PlusButtonsAPIExample();

    public void HideButtons() { Debug.Log("Ad kit: plus buttons hidden"); }
}
