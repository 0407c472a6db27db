/*
 * Runs the level-complete screen. Start pays coins, adds a fixed 500 points, unlocks the next
 * level, saves the totals to PlayerPrefs and submits the total score to the leaderboard. It then
 * scales every child GUITexture to the screen, parks the panels off-screen, and uses timed Invoke
 * calls to slide them in with iTween, reveal the score texts, check achievements and show an ad.
 * Update polls the five buttons and Escape each frame and either loads another scene, shares or
 * opens a store search.
 */
using Prime31;
using UnityEngine;

public class LevelComplete : MonoBehaviour
{
    public GUITexture ShareNew;
    public GUITexture home;
    public GUITexture title;
    public GUITexture patch;
    public GUITexture facebook;
    public GUITexture retry;
    public GUITexture moreGames;
    public GUITexture next;
    public GUITexture congrats;
    public GUIText totalCoins;
    public GUIText score;
    public GUIText totalScore;
    /// <summary>
    /// Static, so it keeps its value from the previous level-complete screen; Start only assigns it
    /// when the current level is at or below UnlockLevels outside a daily challenge.
    /// </summary>
    public static int new_total_Coins;
    int new_Level_Score;
    public static int new_Total_Score;
    int unlockLevel;
    public GUITexture[] allTextures;
    /// <summary>
    /// Reference resolution the editor pixelInset sizes were authored for; GuiTextureSizer scales
    /// against it.
    /// </summary>
    float buildTexPageWidth = 1280f;
    float buildTexPageHeight = 800f;

    void Awake()
    {
        // Runs only while GameConfigs2015.mynew is 0 and then sets it to 1, so later screens skip
        // this branch until something resets the flag.
        if (GameConfigs2015.mynew == 0)
        {
            gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page, 1);
            GameConfigs2015.mynew = 1;
            PlusButtonsAPIExample.mee.HideButtons();
        }
    }

    /// <summary>
    /// Invoked 1.2 s after Start; unlike Awake it passes the current level, and it does nothing
    /// when gameConfigs.mee is not set.
    /// </summary>
    void ShowAd()
    {
        if (gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page, BikeControl.currentLevel);
            PlusButtonsAPIExample.mee.HideButtons();
        }
    }


    void Start()
    {
        // With UnlockLevels at 4, finishing level 2 adds 2000 coins and finishing level 4 adds
        // 4000; a daily challenge adds none.
        if (BikeControl.currentLevel < PlayerPrefs.GetInt("UnlockLevels") 
            && DailyChallenge.challenge == false)
        {
            new_total_Coins = PlayerPrefs.GetInt("Total_Coins") + 2000;
        }
        if (BikeControl.currentLevel == PlayerPrefs.GetInt("UnlockLevels")
            && DailyChallenge.challenge == false)
        {
            new_total_Coins = PlayerPrefs.GetInt("Total_Coins") + 4000;
        }
        endTrigg.endCount = 0;
        unlockLevel = BikeControl.currentLevel;
        unlockLevel++;
        // Runs after the coin checks, so the 4000 bonus is judged against the old UnlockLevels. It
        // only raises the value: finishing level 4 with UnlockLevels 4 stores 5, while replaying
        // level 2 leaves it.
        if (unlockLevel > PlayerPrefs.GetInt("UnlockLevels")
            && DailyChallenge.challenge == false)
        {
            PlayerPrefs.SetInt("UnlockLevels", unlockLevel);
        }
        // Cleared here so the next completion counts as a normal level unless a challenge sets it
        // again.
        DailyChallenge.challenge = false;
        print("currentlevel" + BikeControl.currentLevel);
        print("unlocked" + PlayerPrefs.GetInt("UnlockLevels"));

        new_Level_Score = 500;
        // The saved Total_Score wins and the static value is only the fallback for a missing key,
        // so a saved 3000 becomes 3500 after this level.
        new_Total_Score = PlayerPrefs.GetInt("Total_Score", new_Total_Score);
        new_Total_Score = new_Total_Score + new_Level_Score;
        PlayerPrefs.SetInt("Total_Score", new_Total_Score);
        PlayerPrefs.SetInt("Total_Coins", new_total_Coins);

        PlayGameServices.submitScore(GSConfig.LeaderBoardID, PlayerPrefs.GetInt("Total_Score"), string.Empty);

        // Hidden until ScoreNcoins shows them, 1.2 s after Start (0.2 s to the tween call plus its
        // 1.0 s delay).
        score.gameObject.SetActive(false);
        totalCoins.gameObject.SetActive(false);
        totalScore.gameObject.SetActive(false);
        // Font size follows screen width, so a 1280-pixel-wide screen gives 64.
        score.guiText.fontSize = Screen.width / 20;
        totalCoins.guiText.fontSize = Screen.width / 20;
        totalScore.guiText.fontSize = Screen.width / 20;

        score.transform.position = new Vector3(0.75f, 0.59f, 6f);
        totalCoins.transform.position = new Vector3(0.16f, 0.51f, 6f);
        totalScore.transform.position = new Vector3(0.75f, 0.49f, 6f);

        // Each child GUITexture is rescaled from its editor pixelInset size.
        allTextures = transform.GetComponentsInChildren<GUITexture>();
        for (int i = 0; i < allTextures.Length; i++)
        {
            GuiTextureSizer(allTextures[i], allTextures[i].pixelInset.width, allTextures[i].pixelInset.height);
        }

        // GUITexture positions are in viewport units, so -1.5 and 1.5 start these panels
        // off-screen for TweenLevelComplete to slide them in.
        home.transform.position = new Vector3(0.15f, -1.5f, 5f);
        title.transform.position = new Vector3(-1.5f, 0.58f, 5f);
        patch.transform.position = new Vector3(0f, -1.5f, 1f);
        facebook.transform.position = new Vector3(0.3f, -1.5f, 5f);
        retry.transform.position = new Vector3(0.65f, -1.5f, 5f);
        moreGames.transform.position = new Vector3(0.74f, -1.5f, 5f);
        next.transform.position = new Vector3(0.4f, -1.5f, 5f);
        congrats.transform.position = new Vector3(1.5f, 0.67f, 5f);
        score.guiText.text = string.Empty + new_Level_Score;
        totalCoins.guiText.text = string.Empty + new_total_Coins;

        totalScore.guiText.text = string.Empty + new_Total_Score;
        // Timeline after Start: tweens at 0.2 s, achievements at 1.0 s, ad at 1.2 s.
        Invoke("TweenLevelComplete", 0.2f);
        Invoke("ShowAd", 1.2f);
        Invoke("CheckAchievements", 1.0f);
    }
    void CheckAchievements()
    {
        GSConfig.checkAchievments();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.LoadLevel("MenuS_1");

        // Each button hit-tests its screen rect against the mouse on the frame the left button
        // goes down.
        if (home.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            BikeControl1.lights = false;
            BikeControl.triggerCamera = false;
            // Home sets selectMenu to 0 and Next sets 2 before loading the same MenuS_1 scene, so
            // this value is what tells them apart.
            MenuManager.selectMenu = 0;
            Application.LoadLevel("MenuS_1");
        }

        if (facebook.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            GameConfigs2015.shareNew();
            BikeControl.triggerCamera = false;
            print("facebook btn clicked");
        }


        if (next.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            BikeControl1.lights = false;
            BikeControl.triggerCamera = false;
            MenuManager.selectMenu = 2;
            Application.LoadLevel("MenuS_1");
        }

        if (retry.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            BikeControl1.lights = false;
            BikeControl.triggerCamera = false;
            // Retry reloads the scene named in Loading.levelName instead of going through the
            // menu.
            Application.LoadLevel(Loading.levelName);
        }

        if (moreGames.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            BikeControl.triggerCamera = false;

            print("MoreGames Clicked");
            Application.OpenURL("market://search?q=pub:daldaLor Entertainment");
        }
    }

    void ScoreNcoins()
    {
        score.gameObject.SetActive(true);
        totalCoins.gameObject.SetActive(true);
        totalScore.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each panel moves along one axis with a 0.05 s stagger, title first at 0.05 s and moreGames
    /// last at 0.40 s, each over 0.75 s.
    /// </summary>
    void TweenLevelComplete()
    {
        Invoke("ScoreNcoins", 1.0f);

        iTween.MoveTo(title.gameObject, iTween.Hash("x", 0.01,
           "time", 0.75f, "delay", 0.05f, "easetype", iTween.EaseType.easeInOutBack));

        iTween.MoveTo(patch.gameObject, iTween.Hash("y", 0.25,
            "time", 0.75f, "delay", 0.10f, "easetype", iTween.EaseType.easeInOutBack));

        iTween.MoveTo(congrats.gameObject, iTween.Hash("x", 0.6f,
            "time", 0.75f, "delay", 0.15f, "easetype", iTween.EaseType.easeInOutBack));

        iTween.MoveTo(home.gameObject, iTween.Hash("y", 0.18f,
            "time", 0.75f, "delay", 0.20f, "easetype", iTween.EaseType.easeInOutBack));

        iTween.MoveTo(facebook.gameObject, iTween.Hash("y", 0.17f,
            "time", 0.75f, "delay", 0.25f, "easetype", iTween.EaseType.easeInOutBack));

        iTween.MoveTo(next.gameObject, iTween.Hash("y", 0.17f,
            "time", 0.75f, "delay", 0.30f, "easetype", iTween.EaseType.easeInOutBack));

        iTween.MoveTo(retry.gameObject, iTween.Hash("y", 0.17f,
            "time", 0.75f, "delay", 0.35f, "easetype", iTween.EaseType.easeInOutBack));

        iTween.MoveTo(moreGames.gameObject, iTween.Hash("y", 0.8f,
            "time", 0.75f, "delay", 0.40f, "easetype", iTween.EaseType.easeInOutBack));
    }

    void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
    {
        // Scales the authored size by screen over build page: a 256x128 inset on a 1920x1080
        // screen becomes 384x172.8. The zero offset puts the texture's lower-left corner at its
        // transform position.
        guitextureName.pixelInset = new Rect(
        0, 0,
        Screen.width * (textureWidth / buildTexPageWidth),
        Screen.height * (textureHeight / buildTexPageHeight));
    }
}
