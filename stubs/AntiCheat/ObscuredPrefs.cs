// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): each value is kept in
// UnityEngine.PlayerPrefs in a stored form of this stand-in's own (key and value text XOR-scrambled, then Base64);
// GetRawValue/SetRawValue read and write that stored form as it is, so the two round-trip.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        private const string Secret = "RodaFantasi";

        private static string Scramble(string text, string key)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            byte[] mask = Encoding.UTF8.GetBytes(key + Secret);
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] ^= mask[i % mask.Length];
            }
            return Convert.ToBase64String(bytes);
        }

        private static string Unscramble(string stored, string key)
        {
            try
            {
                byte[] bytes = Convert.FromBase64String(stored);
                byte[] mask = Encoding.UTF8.GetBytes(key + Secret);
                for (int i = 0; i < bytes.Length; i++)
                {
                    bytes[i] ^= mask[i % mask.Length];
                }
                return Encoding.UTF8.GetString(bytes);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static string StoredKey(string key)
        {
            return Scramble(key, string.Empty);
        }

        private static string Read(string key)
        {
            return HasKey(key) ? Unscramble(GetRawValue(key), key) : null;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return int.TryParse(Read(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            SetString(key, value ? "1" : "0");
        }

        public static bool GetBool(string key, bool defaultValue = false)
        {
            string text = Read(key);
            return text == "1" || (text != "0" && defaultValue);
        }

        public static void SetString(string key, string value)
        {
            SetRawValue(key, Scramble(value ?? string.Empty, key));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Read(key) ?? defaultValue;
        }

        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(StoredKey(key));
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(StoredKey(key));
        }

        public static void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
        }

        public static string GetRawValue(string key)
        {
            return PlayerPrefs.GetString(StoredKey(key), string.Empty);
        }

        public static void SetRawValue(string key, string encryptedValue)
        {
            PlayerPrefs.SetString(StoredKey(key), encryptedValue ?? string.Empty);
        }
    }
}
