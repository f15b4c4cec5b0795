/*
 * Saves and reads the login type and an email and password pair through ObscuredPrefs under fixed
 * keys. DeleteAll clears PlayerPrefs and ObscuredPrefs, so every stored pref is removed, not only
 * these keys.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class StorageManager : MonoBehaviour {

    public static void SaveLoginType(int loginType)
    {
        ObscuredPrefs.SetInt("LoginType", loginType);
    }

    public static int GetLoginType()
    {
        return ObscuredPrefs.GetInt("LoginType");
    }

    public static void SaveEmailPassword(string email, string password)
    {
        ObscuredPrefs.SetString("Email", email);
        ObscuredPrefs.SetString("Password", password);
    }

    public static string GetEmail()
    {
        return ObscuredPrefs.GetString("Email");
    }

    public static string GetPassword()
    {
        return ObscuredPrefs.GetString("Password");
    }
    
    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
        ObscuredPrefs.DeleteAll();
    }
}
