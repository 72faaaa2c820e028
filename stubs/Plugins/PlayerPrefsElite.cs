// Stand-in for the stored-settings plug-in: each value is kept through PlayerPrefs under its own key.
using UnityEngine;

public static class PlayerPrefsElite
{
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static bool GetBoolean(string key)
    {
        return PlayerPrefs.GetInt(key) == 1;
    }

    public static void SetBoolean(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
