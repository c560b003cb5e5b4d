/*
 * Stores ints, floats and strings in PlayerPrefs as text in which every UTF-8 byte is offset by
 * the byte sum of a key string, and reads them back by subtracting the same sums. The Set methods
 * turn the value into text and call SaveEncryption. The Get methods call LoadEncryption with the
 * default as text and parse the result. Saving and loading must pick keys[i % keys.Length] for
 * byte i in the same way, or the bytes come back wrong.
 */
using UnityEngine;

public class NoEncryption {
    private static string privateKey = null;
    /// <summary>
    /// The 22 entries repeat along the value, so byte index 22 uses keys[0] again and index 23 uses
    /// keys[1].
    /// </summary>
    private static readonly string[] keys = { "KEY_PLACEHOLDER_01", "KEY_PLACEHOLDER_02", "KEY_PLACEHOLDER_03",
                                              "KEY_PLACEHOLDER_04", "KEY_PLACEHOLDER_05", "KEY_PLACEHOLDER_06", "KEY_PLACEHOLDER_07", "KEY_PLACEHOLDER_08", "KEY_PLACEHOLDER_09",
                                              "KEY_PLACEHOLDER_10","KEY_PLACEHOLDER_11","KEY_PLACEHOLDER_12","KEY_PLACEHOLDER_13","KEY_PLACEHOLDER_14","KEY_PLACEHOLDER_15","KEY_PLACEHOLDER_16","KEY_PLACEHOLDER_17","KEY_PLACEHOLDER_18","KEY_PLACEHOLDER_19",
                                              "KEY_PLACEHOLDER_20", "KEY_PLACEHOLDER_21", "KEY_PLACEHOLDER_22" };

    /// <summary>
    /// Any type other than "int", "float" or "string" matches no case and stores nothing; the three
    /// cases run identical steps.
    /// </summary>
    public static void SaveEncryption(string key, string type, string value) {
        int[] intArray;
        switch(type) {
            case "int":
                // One number for each byte of value's text.
                intArray = new int[System.Text.Encoding.UTF8.GetBytes(value).Length];
                for(int i = 0; i < intArray.Length; ++i) {
                    intArray[i] = System.Text.Encoding.UTF8.GetBytes(value)[i];
                }

                // Each byte grows by the sum of its key's bytes: if keys[0] sums to S, a first
                // byte of 49 is stored as 49 + S.
                for(int i = 0; i < intArray.Length; ++i) {
                    foreach(int keysInt in System.Text.Encoding.UTF8.GetBytes(keys[i % keys.Length])) {
                        intArray[i] += keysInt;
                    }
                }

                // The stored text is the numbers joined with "|"; LoadEncryption reads value back.
                PlayerPrefs.SetString(key, intArray.ToString<int>("|", x => x.ToString()));
                break;
            case "float":
                intArray = new int[System.Text.Encoding.UTF8.GetBytes(value).Length];
                for(int i = 0; i < intArray.Length; ++i) {
                    intArray[i] = System.Text.Encoding.UTF8.GetBytes(value)[i];
                }

                for(int i = 0; i < intArray.Length; ++i) {
                    foreach(int keysInt in System.Text.Encoding.UTF8.GetBytes(keys[i % keys.Length])) {
                        intArray[i] += keysInt;
                    }
                }

                PlayerPrefs.SetString(key, intArray.ToString<int>("|", x => x.ToString()));
                break;
            case "string":
                intArray = new int[System.Text.Encoding.UTF8.GetBytes(value).Length];
                for(int i = 0; i < intArray.Length; ++i) {
                    intArray[i] = System.Text.Encoding.UTF8.GetBytes(value)[i];
                }

                for(int i = 0; i < intArray.Length; ++i) {
                    foreach(int keysInt in System.Text.Encoding.UTF8.GetBytes(keys[i % keys.Length])) {
                        intArray[i] += keysInt;
                    }
                }

                PlayerPrefs.SetString(key, intArray.ToString<int>("|", x => x.ToString()));
                break;
        }
    }

    public static void SetInt(string key, int value) {
        SaveEncryption(key, "int", value.ToString());
    }

    public static void SetFloat(string key, float value) {
        // The float becomes text in the current culture, and GetFloat parses it back with
        // float.Parse in the current culture too.
        SaveEncryption(key, "float", "" + value);
    }

    public static void SetString(string key, string value) {
        SaveEncryption(key, "string", value);
    }

    /// <summary>
    /// The text SaveEncryption stored under key, or defaultValue when none is stored.
    /// </summary>
    public static string LoadEncryption(string key, string defaultValue) {
        string text = PlayerPrefs.GetString(key);
        // PlayerPrefs.GetString returns "" for a key never set, so an absent key gives
        // defaultValue without any parsing.
        if(text == "") {
            return defaultValue;
        }

        string[] numbers = text.Split('|');
        byte[] bytes = new byte[numbers.Length];
        for(int i = 0; i < numbers.Length; ++i) {
            // Int32.Parse throws on a piece that is not a whole number.
            int number = System.Int32.Parse(numbers[i]);
            foreach(int keysInt in System.Text.Encoding.UTF8.GetBytes(keys[i % keys.Length])) {
                number -= keysInt;
            }
            // Subtracting the same key sum undoes the save, so 49 + S gives back 49, and the cast
            // keeps the low eight bits.
            bytes[i] = (byte)number;
        }

        return System.Text.Encoding.UTF8.GetString(bytes);
    }

    public static int GetInt(string key, int defaultValue) {
        // The default goes through as text, so both paths end in the same parse: 7 becomes "7" and
        // comes back as 7.
        return System.Int32.Parse(LoadEncryption(key, "" + defaultValue));
    }

    public static float GetFloat(string key, float defaultValue) {
        return float.Parse(LoadEncryption(key, "" + defaultValue));
    }

    public static string GetString(string key, string defaultValue) {
        return LoadEncryption(key, defaultValue);
    }

    /// <summary>
    /// After this, every Get for key returns its default.
    /// </summary>
    public static void DeleteKey(string key) {
        PlayerPrefs.DeleteKey(key);
    }
}
