// Stand-in for the PlayerPrefsX helper: an array is kept in PlayerPrefs as one string, ints
// separated by commas and strings by line breaks.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
    public static int[] GetIntArray(string key)
    {
        string stored = PlayerPrefs.GetString(key);
        return stored == "" ? new int[0] : Array.ConvertAll(stored.Split(','), int.Parse);
    }

    public static void SetIntArray(string key, int[] values) { PlayerPrefs.SetString(key, string.Join(",", values)); }

    public static void SetStringArray(string key, string[] values) { PlayerPrefs.SetString(key, string.Join("\n", values)); }
}
