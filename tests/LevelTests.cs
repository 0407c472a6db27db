/*
 * Drives the level screens and in-level scripts frame by frame through GameTest's engine loop, and
 * checks what they leave in PlayerPrefs, the static game state and the loaded level. Each test
 * builds its scripts with Build and lets frames run. It then feeds triggers, clicks or keys and
 * reads the results after further frames. The scripts share static fields such as
 * LevelComplete.new_total_Coins and Loading.levelName. The base constructor resets some of them,
 * so tests set the rest, like Loading.levelName, themselves before building.
 */
using Prime31;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LoadingFillsThenLoadsTheLevelFromTheSavedCoins()
    {
        Loading loading = Build<Loading>();
        Loading.levelName = "Level_3";
        PlayerPrefs.SetInt("Total_Coins", 700);
        // At one step a frame, 99 frames reach 99%; 247.5 is 99 hundredths of 250, not of the
        // 100-wide inset Build set on the bar.
        Frames(99);
        Assert.Equal("99%", loading.percText.text);
        Assert.Equal(247.5f, loading.Load.pixelInset.width, 3);
        // The saved coins reach new_total_Coins only on the frame that shows 100%, and the level
        // loads on the frame after that.
        Assert.Equal(0, LevelComplete.new_total_Coins);
        Frames(1);
        Assert.Equal("100%", loading.percText.text);
        Assert.Equal(700, LevelComplete.new_total_Coins);
        Frames(1);
        Assert.Equal("Level_3", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingTextGrowsADotEveryHalfSecond()
    {
        loadRotater rotater = Build<loadRotater>();
        // Build leaves a GameObject field as a bare child, so bg's sprite renderer is added by
        // hand.
        rotater.bg.AddComponent<SpriteRenderer>();
        Frames(1);
        Assert.Equal("Loading.", rotater.loadingTxt.text);
        EngineLoop.Run(1.05f);
        Assert.Equal("Loading..", rotater.loadingTxt.text);
        EngineLoop.Run(0.5f);
        Assert.Equal("Loading...", rotater.loadingTxt.text);
        // Three dots is the most; the next step wraps back to one.
        EngineLoop.Run(0.5f);
        Assert.Equal("Loading.", rotater.loadingTxt.text);
    }

    [Fact]
    public void CameraClosesPartOfTheGapEachFrame()
    {
        CamRot camera = Build<CamRot>();
        camera.cam_1.transform.position = new Vector3(30f, 0f, 0f);
        // With cam_1 30 units ahead, the first frame moves the camera 1, a thirtieth of the gap;
        // the second moves 29/30, a thirtieth of the 29 left.
        Frames(1);
        Assert.Equal(1f, camera.transform.position.x, 3);
        Frames(1);
        Assert.Equal(1f + 29f / 30f, camera.transform.position.x, 3);
    }

    static GameObject Coin(string name)
    {
        GameObject coin = new GameObject(name);
        coin.AddComponent<CoinScript>();
        return coin;
    }

    [Fact]
    public void CoinsPayThePlayerOnce()
    {
        GameObject player = Player(), bike = Player("Untagged");
        GameObject small = Coin("Coin_100"), big = Coin("Coin_500"), odd = Coin("Coin_7"), untouched = Coin("Coin_100");
        Frames(1);
        EngineLoop.Enter(small, player);
        EngineLoop.Enter(small, player);
        EngineLoop.Enter(big, player);
        EngineLoop.Enter(odd, player);
        EngineLoop.Enter(untouched, bike);
        Frames(1);
        Assert.Equal(110, LevelComplete.new_total_Coins);
        // A destroyed object reads as false, so only the two coins the player touched are gone;
        // odd's name and the bike's tag leave theirs in place, and small counts once though
        // entered twice.
        Assert.Equal(new[] { false, false, true, true }, new bool[] { small, big, odd, untouched });
    }

    [Fact]
    public void DeadZoneTriggersOnThePlayer()
    {
        DeadTrigger dead = new GameObject("DeadZone").AddComponent<DeadTrigger>();
        Frames(1);
        EngineLoop.Enter(dead.gameObject, Player());
        Frames(1);
        Assert.True(dead.trigger);
    }

    /// <summary>
    /// Sets the level just played, saved unlocks and coins and the challenge flag before building,
    /// then runs one frame, so the asserts after a call see what the screen did on its first frame.
    /// </summary>
    static LevelComplete Complete(int level, int unlocked, int coins, bool challenge)
    {
        MenuManager.level_sel2 = level;
        PlayerPrefs.SetInt("UnlockLevels", unlocked);
        PlayerPrefs.SetInt("Total_Coins", coins);
        DailyChallenge.challenge = challenge;
        LevelComplete screen = Build<LevelComplete>();
        Frames(1);
        return screen;
    }

    [Fact]
    public void LevelCompletePaysUnlocksAndScores()
    {
        PlayerPrefs.SetInt("Total_Score", 1000);
        // Level 3 with 5 unlocked: 100 saved coins become 2100, unlocks stay 5, and the 1000 total
        // score gains 500, which also goes to the leaderboard.
        LevelComplete screen = Complete(3, 5, 100, false);
        Assert.Equal(new[] { 2100, 5, 1500 }, new[] { PlayerPrefs.GetInt("Total_Coins"), PlayerPrefs.GetInt("UnlockLevels"), PlayerPrefs.GetInt("Total_Score") });
        Assert.Equal(1500, PlayGameServices.bestScores[GSConfig.LeaderBoardID]);
        // The texts are read after 1.5 s, when they show the saved totals and the 500 earned.
        EngineLoop.Run(1.5f);
        Assert.Equal(new[] { "2100", "500", "1500" }, new[] { screen.totalCoins.text, screen.score.text, screen.totalScore.text });
        Assert.True(screen.totalCoins.gameObject.active);

        // Finishing level 5 with 5 unlocked opens a sixth; the same 100 saved coins now end at
        // 4100.
        Complete(5, 5, 100, false);
        Assert.Equal(4100, PlayerPrefs.GetInt("Total_Coins"));
        Assert.Equal(6, PlayerPrefs.GetInt("UnlockLevels"));

        // In a daily challenge the saved coins become new_total_Coins (130, not 120 plus a
        // reward), unlocks stay, and the flag is cleared.
        LevelComplete.new_total_Coins = 130;
        Complete(9, 2, 120, true);
        Assert.Equal(130, PlayerPrefs.GetInt("Total_Coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevels"));
        Assert.False(DailyChallenge.challenge);
    }

    [Fact]
    public void LevelCompleteButtonsLeadOnOnceSlidIn()
    {
        Loading.levelName = "Level_1";
        LevelComplete screen = Complete(1, 1, 0, false);
        // Buttons are pressed only after 1.5 s, once the screen has slid in; Click spends one
        // frame, and the next frame loads the menu with selectMenu 2.
        EngineLoop.Run(1.5f);
        Click(screen.next);
        Frames(1);
        Assert.Equal("MenuS_1", Application.loadedLevelName);
        Assert.Equal(2, MenuManager.selectMenu);

        screen = Complete(1, 1, 0, false);
        EngineLoop.Run(1.5f);
        Click(screen.retry);
        Frames(1);
        Assert.Equal("Level_1", Application.loadedLevelName);

        Complete(1, 1, 0, false);
        // Escape needs no wait: two frames after the key, the menu is loaded.
        EngineLoop.Key(KeyCode.Escape);
        Frames(2);
        Assert.Equal("MenuS_1", Application.loadedLevelName);
    }

    [Fact]
    public void LevelFailedShowsTheSavedTotalsAndLeadsOn()
    {
        PlayerPrefs.SetInt("Total_Coins", 300);
        PlayerPrefs.SetInt("Total_Score", 900);
        LevelFailed screen = Build<LevelFailed>();
        Frames(1);
        Assert.Equal(new[] { "300", "0", "900" }, new[] { screen.coins.text, screen.score.text, screen.totalScore.text });
        // Time is stopped before each press; both buttons set timeScale back to 1.
        Time.timeScale = 0f;
        Click(screen.home);
        Frames(1);
        Assert.Equal("MenuS_1", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);

        Loading.levelName = "Level_4";
        Time.timeScale = 0f;
        // Retry puts new_total_Coins back from 400 to the saved 300 and loads Loading.levelName.
        LevelComplete.new_total_Coins = 400;
        screen = Build<LevelFailed>();
        Frames(1);
        Click(screen.retry);
        Frames(1);
        Assert.Equal("Level_4", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(300, LevelComplete.new_total_Coins);
    }

    [Fact]
    public void GameWinGoesHomeOrToMoreGames()
    {
        GameWin screen = Build<GameWin>();
        Frames(1);
        Click(screen.moregames);
        // moregames leaves the scene as it is and only prints the ad kit's line, caught by the
        // console writer GameTest sets.
        Assert.Contains("Ad kit: more games", output.ToString());
        Click(screen.home);
        Frames(1);
        Assert.Equal("MenuS_1", Application.loadedLevelName);
    }
}
