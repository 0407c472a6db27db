/*
 * Exercises the menu-side scripts, the store, and the billing and Play Games managers through
 * GameTest's frame loop. Tests first set PlayerPrefs, statics and billing or platform state, then
 * add the scripts to fresh objects. They run frames or seconds and check prefs, statics, sprites,
 * positions and the console lines captured in output. The sku array comes from
 * InAppPurchaseManager, so each index used here ties a test to the order there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static readonly string[] skus = InAppPurchaseManager.allSkus;

    static DailyChallenge Challenge()
    {
        DailyChallenge challenge = Build<DailyChallenge>();
        // Hides the quit popup and gives the script's own object the GUITexture it is clicked
        // through, since Build only fills fields; the 200 by 100 inset at (0.1, 0.5) is where
        // Click aims.
        challenge.quitpopup.SetActive(false);
        challenge.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(0f, 0f, 200f, 100f);
        challenge.transform.position = new Vector3(0.1f, 0.5f, 0f);
        Frames(1);
        return challenge;
    }

    [Fact]
    public void DailyChallengeStartsOneLevelADay()
    {
        DailyChallenge button = Challenge();
        Click(button.GetComponent<GUITexture>());
        // A first press today picks a level from 1 to 10, sets the bike and the flag, dims the
        // button to alpha 0.2, and loads the loading scene on the next frame.
        Assert.InRange(MenuManager.level_sel2, 1, 10);
        Assert.Equal("Level_" + MenuManager.level_sel2, Loading.levelName);
        Assert.Equal("Motorbike_Player_1", BikeSelection.selectedBike);
        Assert.True(DailyChallenge.challenge);
        Assert.Equal(0.2f, button.GetComponent<GUITexture>().color.a);
        Frames(1);
        Assert.Equal("loading", Application.loadedLevelName);

        // A second press on the same day starts nothing: the flag stays off and the cleared level
        // name is left as it is.
        Loading.levelName = "";
        Click(Challenge().GetComponent<GUITexture>());
        Assert.False(DailyChallenge.challenge);
        Assert.Equal("", Loading.levelName);

        // Day2 is set to a day of the month that is never today's (day 27 gives 28, day 30 gives
        // 3), and a challenge can start again.
        PlayerPrefs.SetInt("Day2", DateTime.Now.Day % 28 + 1);
        Click(Challenge().GetComponent<GUITexture>());
        Assert.True(DailyChallenge.challenge);
    }

    [Fact]
    public void StoreShowsPricesHidesWhatIsBoughtAndGrantsNothingUnpaid()
    {
        // Before the store opens: a saved price for skus[3] only, the no-ads flag saved, and
        // skus[1] bought through billing.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("Services").AddComponent<InAppPurchaseManager>();
        PlayerPrefs.SetString(skus[3], "$1.99");
        PlayerPrefs.SetString(gameConfigs.NoAdsDone, "true");
        Frames(1);
        GoogleIABManager.completePurchase(skus[1]);
        Frames(3);
        JStore store = Build<JStore>();
        GUITexture[] buttons = { store.btn1, store.btn2, store.btn3, store.btn4, store.btn5, store.btn6 };
        // Buttons are spread 0.1 apart so that clicks can tell them apart; each gets a GUIText for
        // its price.
        for (int i = 0; i < buttons.Length; i++) buttons[i].transform.position = new Vector3(0.1f * i, 0.5f, 0f);
        store.BuyPrices = buttons.Select(b => b.gameObject.AddComponent<GUIText>()).ToArray();
        Frames(1);
        // Only skus[3] has a saved price, so the others read BUY; the first two buttons are
        // hidden, as their goods are already held, while the third still shows.
        Assert.Equal(new[] { "BUY", "BUY", "BUY", "$1.99", "BUY", "BUY" }, store.BuyPrices.Select(t => t.text));
        Assert.Equal(new[] { false, false, true }, buttons.Take(3).Select(b => b.gameObject.active));

        // btn5 buys skus[4], which billing reports as not paid, so no coins are granted.
        Click(store.btn5);
        Frames(3);
        Assert.Contains("Billing: purchase " + skus[4] + " not paid", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("Total_Coins"));
    }

    [Fact]
    public void PurchasesStorePricesAndGrantTheirGoods()
    {
        new GameObject("Services").AddComponent<InAppPurchaseManager>();
        GoogleIABManager.addProduct(skus[0], "$0.99");
        Frames(1);
        // Saved prices appear between 4.9 and 5.1 s after the manager starts, not at once.
        EngineLoop.Run(4.9f);
        Assert.Equal("", PlayerPrefs.GetString(skus[0]));
        EngineLoop.Run(0.2f);
        Assert.Equal("$0.99", PlayerPrefs.GetString(skus[0]));

        GoogleIABManager.addProduct(skus[5], "$9.99");
        // Starting a purchase saves that product's price within three frames.
        GoogleIAB.purchaseProduct(skus[5]);
        Frames(3);
        Assert.Equal("$9.99", PlayerPrefs.GetString(skus[5]));

        GoogleIABManager.completePurchase(skus[5]);
        // skus[5] and skus[0] together grant 30000 coins and set the no-ads flag.
        GoogleIABManager.completePurchase(skus[0]);
        Frames(3);
        Assert.Equal(30000, PlayerPrefs.GetInt("Total_Coins"));
        Assert.Equal("true", PlayerPrefs.GetString(gameConfigs.NoAdsDone));

        // skus[1] unlocks each of the five bikes and sets the count to 5 but leaves levels locked;
        // skus[2] sets the count back to 5 and unlocks 10 levels.
        GoogleIABManager.completePurchase(skus[1]);
        Frames(3);
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 5, 0 }, new[] { "UnlockBikes0", "UnlockBikes1", "UnlockBikes2", "UnlockBikes3", "UnlockBikes4", "UnlockBikes", "UnlockLevels" }.Select(k => PlayerPrefs.GetInt(k)));
        PlayerPrefs.SetInt("UnlockBikes", 0);
        GoogleIABManager.completePurchase(skus[2]);
        Frames(3);
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockBikes"));
        Assert.Equal(10, PlayerPrefs.GetInt("UnlockLevels"));
    }

    [Fact]
    public void GSConfigKeepsItsCountersAndUnlocksTheLevelsReached()
    {
        // With no saved array, a starting GSConfig saves its 18-entry list; once one is saved, the
        // next GSConfig loads it instead.
        GSConfig.objCollectList = new int[18];
        new GameObject("Services").AddComponent<GSConfig>();
        Frames(1);
        Assert.Equal(new int[18], PlayerPrefsX.GetIntArray("objCollectedCount"));
        PlayerPrefsX.SetIntArray("objCollectedCount", new[] { 4, 2 });
        new GameObject("Services").AddComponent<GSConfig>();
        Frames(1);
        Assert.Equal(new[] { 4, 2 }, GSConfig.objCollectList);

        // Six unlocked levels earn exactly these three achievements; sorting makes the check
        // ignore unlock order.
        PlayerPrefs.SetInt("UnlockLevels", 6);
        GSConfig.checkAchievments();
        Assert.Equal(new[] { GSConfig.ACH_1, GSConfig.ACH_2, GSConfig.ACH_3 }, PlayGameServices.unlockedAchievements.OrderBy(a => a));
    }

    [Fact]
    public void ShowingWhileSignedOutSignsInFirst()
    {
        GSConfig services = new GameObject("Services").AddComponent<GSConfig>();
        Frames(1);
        // Signed out, both requests wait; the next frame signs in and shows both.
        GSConfig.ShowAchievements();
        GSConfig.ShowLeaderBoard();
        Assert.DoesNotContain("Play Games: showing", output.ToString());
        Frames(1);
        Assert.True(GSConfig.isSignG);
        Assert.Contains("Play Games: showing achievements", output.ToString());
        Assert.Contains("Play Games: showing leaderboard", output.ToString());

        output.GetStringBuilder().Clear();
        // Once signed in, a request shows at once, and a failed sign-in clears the flag.
        GSConfig.ShowLeaderBoard();
        Assert.Contains("Play Games: showing leaderboard", output.ToString());
        GPGManager.authenticationFailed("no network");
        Assert.False(GSConfig.isSignG);

        // After the GSConfig object is destroyed, the test expects a failed sign-in to leave
        // isSignG untouched.
        GSConfig.isSignG = true;
        UnityEngine.Object.Destroy(services.gameObject);
        Frames(1);
        GPGManager.authenticationFailed("no network");
        Assert.True(GSConfig.isSignG);
    }

    [Fact]
    public void SdkStartsAndEndsOnAndroidOnly()
    {
        foreach (RuntimePlatform platform in new[] { RuntimePlatform.Android, RuntimePlatform.LinuxPlayer })
        {
            output.GetStringBuilder().Clear();
            // Each platform gets a fresh object and a cleared console: the init and exit lines
            // appear for Android and neither for LinuxPlayer.
            Application.platform = platform;
            SDKGameDemo demo = new GameObject("SDKGameDemo").AddComponent<SDKGameDemo>();
            Frames(1);
            UnityEngine.Object.Destroy(demo.gameObject);
            Frames(1);
            bool android = platform == RuntimePlatform.Android;
            Assert.Equal(android, output.ToString().Contains("SDK init {\"app_id\":\"YOUR_APP_ID\",\"pri_key\":\"YOUR_PRIVATE_KEY\",\"pub_key\":\"YOUR_PUBLIC_KEY\"}"));
            Assert.Equal(android, output.ToString().Contains("SDK exit"));
        }
    }

    /// <summary>
    /// Records the sprite name each time it changes, frame by frame, skipping frames without a
    /// sprite; 3.1 s is 186 frames.
    /// </summary>
    static List<string> SpritesShown(SpriteRenderer renderer, float seconds)
    {
        List<string> shown = new List<string>();
        for (int i = 0; i < seconds * 60; i++)
        {
            Frames(1);
            if (renderer.sprite && (shown.Count == 0 || shown[shown.Count - 1] != renderer.sprite.name)) shown.Add(renderer.sprite.name);
        }
        return shown;
    }

    [Fact]
    public void SpriteIconsCycleTheirSprites()
    {
        type1Script type1 = Build<type1Script>();
        SpriteRenderer renderer = type1.gameObject.AddComponent<SpriteRenderer>();
        type1.type1SpirteList = Enumerable.Range(0, 4).Select(i => new Sprite("" + i)).ToArray();
        // Four sprites show 1, 2, 3 and then 0 in 5 s; type4's five sprites run a full round and
        // start another within 3.1 s.
        Assert.Equal(new[] { "1", "2", "3", "0" }, SpritesShown(renderer, 5f));

        type4Script type4 = Build<type4Script>();
        renderer = type4.gameObject.AddComponent<SpriteRenderer>();
        type4.type4SpirteList = Enumerable.Range(0, 5).Select(i => new Sprite("" + i)).ToArray();
        Assert.Equal(new[] { "1", "2", "3", "4", "0", "1" }, SpritesShown(renderer, 3.1f));
    }

    [Fact]
    public void IconsFlipAndSparksGoRoundOppositeWays()
    {
        type2script type2 = Build<type2script>();
        type3Script type3 = Build<type3Script>();
        // The runs add up, so checks fall at 0.58, 1.05, 1.18 and 2.60 s: the icon's y scale is 0
        // at 0.58 s and 1 again at 1.18 s, and by 2.60 s the sparks have swapped sides.
        EngineLoop.Run(0.58f);
        Assert.Equal(0.0, type2.transform.localScale.y, 3);
        EngineLoop.Run(0.47f);
        Assert.Equal(new[] { -1.18f, 1.13f }, new[] { type3.type3Spark1.transform.position.x, type3.type3Spark2.transform.position.x });
        EngineLoop.Run(0.13f);
        Assert.Equal(1.0, type2.transform.localScale.y, 3);
        EngineLoop.Run(1.42f);
        Assert.Equal(new[] { 1.13f, -1.18f }, new[] { type3.type3Spark1.transform.position.x, type3.type3Spark2.transform.position.x });
    }
}
