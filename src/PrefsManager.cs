/*
 * Static wrappers store and read int, bool and string values through ObscuredPrefs under keys the
 * caller supplies. Callers can check FindKey before a Get to tell a stored value from a missing
 * one.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PrefsManager : MonoBehaviour
{
    public static void UpdateInt(string key, int amount)
    {
        ObscuredPrefs.SetInt(key, amount);
    }

    public static int GetInt(string key)
    {
        return ObscuredPrefs.GetInt(key);
    }

    public static void UpdateBool(string key, bool value)
    {
        ObscuredPrefs.SetBool(key, value);
    }

    public static bool GetBool(string key)
    {
        return ObscuredPrefs.GetBool(key);
    }

    public static void UpdateString(string key, string value)
    {
        ObscuredPrefs.SetString(key, value);
    }

    public static string GetString(string key)
    {
        return ObscuredPrefs.GetString(key);
    }

    public static bool FindKey(string key)
    {
        return ObscuredPrefs.HasKey(key);
    }
}
