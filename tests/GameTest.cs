using System;
using System.IO;
using System.Reflection;
using Prime31;
using UnityEngine;
using Xunit;

// The engine, PlayerPrefs and the game's state are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        EngineLoop.Reset();
        GoogleIABManager.Reset();
        PlayGameServices.Reset();
        DailyChallenge.challenge = false;
        LevelComplete.new_total_Coins = 0;
        GSConfig.isSignG = false;
        GameConfigs2015.ShowAchievementsOnSignIn = GameConfigs2015.ShowLeaderBoardsOnSignIn = false;
        Console.SetOut(output);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) EngineLoop.Frame(1f / 60f);
    }

    // The script on its own object, with a child named after each field that holds an object, as a
    // scene sets them.
    protected static T Build<T>() where T : MonoBehaviour, new()
    {
        T script = new GameObject(typeof(T).Name).AddComponent<T>();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.FieldType != typeof(GameObject) && !field.FieldType.IsSubclassOf(typeof(Component))) continue;
            GameObject child = new GameObject(field.Name);
            child.transform.parent = script.transform;
            object part = field.FieldType == typeof(GameObject) ? child
                : typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(child, null);
            if (part is GUITexture texture) texture.pixelInset = new Rect(0f, 0f, 100f, 50f);
            field.SetValue(script, part);
        }
        return script;
    }

    protected static GameObject Player(string tag = "Player")
    {
        GameObject player = new GameObject("Player") { tag = tag };
        player.AddComponent<Collider>();
        return player;
    }

    // A press at the button's centre, and the frame that reads it.
    protected static void Click(GUITexture button)
    {
        Rect rect = button.GetScreenRect();
        EngineLoop.Click(rect.x + rect.width / 2f, rect.y + rect.height / 2f);
        Frames(1);
    }
}
