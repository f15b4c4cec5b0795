// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): each value is kept in
// UnityEngine.PlayerPrefs as it is, as text under the same key; GetRawValue/SetRawValue read and write that stored
// text, so the two round-trip.
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        private static string Read(string key)
        {
            return HasKey(key) ? GetRawValue(key) : null;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key)
        {
            int value;
            return int.TryParse(Read(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static void SetBool(string key, bool value)
        {
            SetString(key, value ? "1" : "0");
        }

        public static bool GetBool(string key)
        {
            return Read(key) == "1";
        }

        public static void SetString(string key, string value)
        {
            SetRawValue(key, value);
        }

        public static string GetString(string key)
        {
            return Read(key) ?? "";
        }

        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public static void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
        }

        public static string GetRawValue(string key)
        {
            return PlayerPrefs.GetString(key, string.Empty);
        }

        public static void SetRawValue(string key, string value)
        {
            PlayerPrefs.SetString(key, value ?? string.Empty);
        }
    }
}
