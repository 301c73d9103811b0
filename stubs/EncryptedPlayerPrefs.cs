// Replacement for the EncryptedPlayerPrefs helper, written from the game's calls: each int is
// stored through PlayerPrefs beside a check made from the key, the value and the keys that
// GameUI.Encrypt sets. A value without a matching check, such as one edited by hand in the
// preferences file, reads as the default.
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static string[] keys;

    static string Check(string key, int value)
    {
        byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(key + "_" + value + "_" + string.Join("_", keys)));
        return System.Convert.ToHexString(hash);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetString(key + "_check", Check(key, value));
    }

    public static int GetInt(string key, int defaultValue)
    {
        int value = PlayerPrefs.GetInt(key, defaultValue);
        return PlayerPrefs.GetString(key + "_check", string.Empty) == Check(key, value) ? value : defaultValue;
    }
}
