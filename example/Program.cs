// The host: plays the engine's part. It keeps the game's services, builds each scene that the
// scripts load, and runs frames of 1/60 s from commands read on standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Each command that ends with a frame advances time by this; "wait 2" runs Math.Round(2 /
    /// Frame) = 120 frames.
    /// </summary>
    const float Frame = 1f / 60f;

    static void Main()
    {
        // A load destroys every object whose root is not kept, so DontDestroyOnLoad lets these two
        // services outlive each scene.
        GameObject services = new GameObject("Services");
        services.AddComponent<GSConfig>();
        services.AddComponent<InAppPurchaseManager>();
        UnityEngine.Object.DontDestroyOnLoad(services);
        // This must be set before the first frame, because LoadLevel only records the name; the
        // next Frame call clears the old scene and hands that name to Build.
        EngineLoop.sceneBuilder = Build;
        Application.LoadLevel("MenuS_1");
        // This frame loads the menu and then wakes its scripts, so Awake and Start have run before
        // the first command is read.
        EngineLoop.Frame(Frame);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // A missing word, a bad number, an absent object or an exception from a script is
            // printed, and reading goes on.
            try { Command(words); }
            catch (Exception e) { Console.WriteLine("Can't do \"" + line + "\": " + e.Message); }
        }
    }

    static void Command(string[] words)
    {
        // Commands that break get one frame at the bottom so their queued load or input takes
        // effect; wait, set, get and show return without one.
        switch (words[0])
        {
            case "load": Application.LoadLevel(words[1]); break;
            case "wait": EngineLoop.Run(Number(words[1]), Frame); return;
            case "key": EngineLoop.Key(Enum.Parse<KeyCode>(words[1])); break;
            case "enter":
                Console.WriteLine("Player enters " + words[1]);
                EngineLoop.Enter(Find(words[1]), Find("Player"));
                break;
            case "click":
                // Two numbers are a pixel, origin bottom left; one name clicks the centre of that
                // object's GUITexture. For DailyChallenge at (0.05, 0.75) with a 200x100 inset on
                // 1280x800, the rect is 64, 600, 200, 100, so the click lands at (164, 650).
                if (words.Length > 2) EngineLoop.Click(Number(words[1]), Number(words[2]));
                else
                {
                    Rect rect = Find(words[1]).GetComponent<GUITexture>().GetScreenRect();
                    EngineLoop.Click(rect.x + rect.width / 2f, rect.y + rect.height / 2f);
                }
                break;
            case "set":
                // A value that parses as an int is stored as an int; otherwise every word after
                // the key, joined by single spaces, is stored as a string, so "set name Big Bike"
                // keeps "Big Bike".
                if (int.TryParse(words[2], out int number)) PlayerPrefs.SetInt(words[1], number);
                else PlayerPrefs.SetString(words[1], string.Join(" ", words.Skip(2)));
                return;
            case "get":
                string text = PlayerPrefs.GetString(words[1]);
                // An empty or missing string falls back to the int, which is 0 for an unknown key.
                Console.WriteLine(words[1] + " = " + (text != "" ? text : PlayerPrefs.GetInt(words[1]).ToString()));
                return;
            case "show": Show(); return;
            default: throw new ArgumentException("no such command");
        }
        EngineLoop.Frame(Frame);
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static GameObject Find(string name)
    {
        // When names repeat, the object made last wins, and inactive objects such as a hidden
        // popup are never found.
        return EngineLoop.objects.LastOrDefault(o => o.name == name && o.activeInHierarchy) ?? throw new ArgumentException("no active object " + name);
    }

    static void Show()
    {
        Console.WriteLine("Scene " + Application.loadedLevelName + ":");
        foreach (GameObject obj in EngineLoop.objects.Where(o => o.activeInHierarchy))
        {
            string line = "  " + obj.name + " at " + obj.transform.position;
            GUITexture texture = obj.GetComponent<GUITexture>();
            if (texture) line += ", screen rect " + texture.GetScreenRect();
            if (obj.GetComponent<GUIText>()) line += ", text \"" + obj.GetComponent<GUIText>().text + "\"";
            if (obj.GetComponent<TextMesh>()) line += ", text \"" + obj.GetComponent<TextMesh>().text + "\"";
            SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
            if (renderer && renderer.sprite) line += ", sprite " + renderer.sprite.name;
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// The load calls this with the scene's name after the old objects are gone; every Level_ name
    /// gets the same layout, and an unknown name builds nothing.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "MenuS_1") Menu();
        else if (scene == "loading")
        {
            Wire<Loading>("Loading", 0f, 0f);
            loadRotater rotater = Wire<loadRotater>("loadRotater", 0f, 0f);
            rotater.bg.AddComponent<SpriteRenderer>().sprite = new Sprite("bg");
        }
        else if (scene.StartsWith("Level_")) Level();
        else if (scene == "LevelComplete") Wire<LevelComplete>(scene, 0f, 0f);
        else if (scene == "LevelFailed") Wire<LevelFailed>(scene, 0f, 0f);
        else if (scene == "GameWin") Wire<GameWin>(scene, 0f, 0f);
    }

    static void Menu()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        DailyChallenge challenge = Wire<DailyChallenge>("DailyChallenge", 0.05f, 0.75f);
        challenge.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(0f, 0f, 200f, 100f);
        // The popup is hidden at the start, so Find and Show skip it until a script shows it.
        challenge.quitpopup.SetActive(false);
        JStore store = Wire<JStore>("JStore", 0f, 0f);
        GUITexture[] buttons = { store.btn1, store.btn2, store.btn3, store.btn4, store.btn5, store.btn6 };
        store.BuyPrices = new GUIText[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            // The six buttons sit in a row at screen height 0.3, spaced 0.15 apart; button 5 is at
            // x 0.8, which is pixel 1024 on a 1280-wide screen, and its price label is 0.05 lower.
            buttons[i].transform.position = new Vector3(0.05f + 0.15f * i, 0.3f, 1f);
            // This replaces whatever array BuyPrices held with one label per button, on children
            // named BuyPrices0 to BuyPrices5.
            store.BuyPrices[i] = Child(store.gameObject, "BuyPrices" + i).AddComponent<GUIText>();
            store.BuyPrices[i].transform.position = new Vector3(0.05f + 0.15f * i, 0.25f, 1f);
        }
        new GameObject("SDKGameDemo").AddComponent<SDKGameDemo>();
        type1Script type1 = Wire<type1Script>("type1Script", -3f, -2f);
        type1.gameObject.AddComponent<SpriteRenderer>();
        type1.type1SpirteList = Sprites("type1_", 4);
        Wire<type2script>("type2script", -1f, -2f);
        Wire<type3Script>("type3Script", 1f, -2f);
        type4Script type4 = Wire<type4Script>("type4Script", 3f, -2f);
        type4.gameObject.AddComponent<SpriteRenderer>();
        type4.type4SpirteList = Sprites("type4_", 5);
    }

    static void Level()
    {
        GameObject cam_1 = new GameObject("cam_1");
        cam_1.transform.position = new Vector3(0f, 2f, -6f);
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<CamRot>().cam_1 = cam_1;
        // The Player is tagged Player and given a Collider, so "enter" can find it and pass that
        // Collider to OnTriggerEnter.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Collider>();
        foreach (string coin in new[] { "Coin_100", "Coin_500" })
        {
            GameObject obj = new GameObject(coin);
            obj.AddComponent<Collider>();
            obj.AddComponent<CoinScript>();
            obj.transform.position = new Vector3(coin == "Coin_100" ? 20f : 40f, 1f, 0f);
        }
        new GameObject("DeadZone").AddComponent<DeadTrigger>().transform.position = new Vector3(0f, -10f, 0f);
    }

    // Makes the script's object and a child named after each field that holds an object, as a
    // scene's references would; a GUITexture is authored 120x80 for the 1280x800 layout.
    static T Wire<T>(string name, float x, float y) where T : MonoBehaviour, new()
    {
        // AddComponent only queues the script, and Awake comes when the frame wakes pending
        // scripts, so every field set below is ready before Awake.
        T script = new GameObject(name).AddComponent<T>();
        script.transform.position = new Vector3(x, y, 0f);
        // Only public instance fields of type GameObject or a Component type are wired, each to a
        // child named after the field; a Component type other than GUITexture, GUIText or TextMesh
        // gets a child but leaves its field unset.
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(Component))))
        {
            GameObject child = Child(script.gameObject, field.Name);
            if (field.FieldType == typeof(GameObject)) field.SetValue(script, child);
            else if (field.FieldType == typeof(GUITexture)) field.SetValue(script, child.AddComponent<GUITexture>());
            else if (field.FieldType == typeof(GUIText)) field.SetValue(script, child.AddComponent<GUIText>());
            else if (field.FieldType == typeof(TextMesh)) field.SetValue(script, child.AddComponent<TextMesh>());
            if (child.GetComponent<GUITexture>()) child.GetComponent<GUITexture>().pixelInset = new Rect(0f, 0f, 120f, 80f);
        }
        return script;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        // A child starts at its parent's position, already set by Wire, so its GUITexture shares
        // the parent's screen point until it is moved, as the store buttons are.
        child.transform.position = parent.transform.position;
        return child;
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite(prefix + i)).ToArray();
    }
}
