using UnityEngine;

public class NoEncryption {
    private static string privateKey = null;
    private static readonly string[] keys = { "KEY_PLACEHOLDER_01", "KEY_PLACEHOLDER_02", "KEY_PLACEHOLDER_03",
                                              "KEY_PLACEHOLDER_04", "KEY_PLACEHOLDER_05", "KEY_PLACEHOLDER_06", "KEY_PLACEHOLDER_07", "KEY_PLACEHOLDER_08", "KEY_PLACEHOLDER_09",
                                              "KEY_PLACEHOLDER_10","KEY_PLACEHOLDER_11","KEY_PLACEHOLDER_12","KEY_PLACEHOLDER_13","KEY_PLACEHOLDER_14","KEY_PLACEHOLDER_15","KEY_PLACEHOLDER_16","KEY_PLACEHOLDER_17","KEY_PLACEHOLDER_18","KEY_PLACEHOLDER_19",
                                              "KEY_PLACEHOLDER_20", "KEY_PLACEHOLDER_21", "KEY_PLACEHOLDER_22" };

    public static void SaveEncryption(string key, string type, string value) {
        int[] intArray;
        switch(type) {
            case "int":
                // DateTime.Now.Month (1 to 12) picks a key, so the stored bytes change from month
                // to month. value[0] must be a digit: an empty value throws IndexOutOfRange, and a
                // leading '-' throws FormatException.
                intArray = new int[System.Text.Encoding.UTF8.GetBytes(key + keys[System.DateTime.Now.Month] + keys[System.Int32.Parse("" + value[0])]).Length];
                for(int i = 0; i < intArray.Length; ++i) {
                    intArray[i] = System.Text.Encoding.UTF8.GetBytes(key + keys[System.DateTime.Now.Month] + keys[System.Int32.Parse("" + value[0])])[i];
                }

                for(int i = 0; i < intArray.Length; ++i) {
                    // Each element gets the byte sum of keys[i % 22] added to it.
                    foreach(int keysInt in System.Text.Encoding.UTF8.GetBytes(keys[i % keys.Length])) {
                        intArray[i] += keysInt;
                    }
                }

                // The stored text is the numbers joined with "|". Of value, only its first
                // character affects the result.
                PlayerPrefs.SetString(key, intArray.ToString<int>("|", x => x.ToString()));
                break;
            case "float":
                intArray = new int[System.Text.Encoding.UTF8.GetBytes(key + keys[System.DateTime.Now.Month] + keys[System.Int32.Parse("" + value[0])]).Length];
                for(int i = 0; i < intArray.Length; ++i) {
                    intArray[i] = System.Text.Encoding.UTF8.GetBytes(key + keys[System.DateTime.Now.Month] + keys[System.Int32.Parse("" + value[0])])[i];
                }

                for(int i = 0; i < intArray.Length; ++i) {
                    foreach(int keysInt in System.Text.Encoding.UTF8.GetBytes(keys[i % keys.Length])) {
                        intArray[i] += keysInt;
                    }
                }

                PlayerPrefs.SetString(key, intArray.ToString<int>("|", x => x.ToString()));
                break;
            case "string":
                intArray = new int[System.Text.Encoding.UTF8.GetBytes(key + keys[System.DateTime.Now.Month] + keys[System.Int32.Parse("" + value[0])]).Length];
                for(int i = 0; i < intArray.Length; ++i) {
                    intArray[i] = System.Text.Encoding.UTF8.GetBytes(key + keys[System.DateTime.Now.Month] + keys[System.Int32.Parse("" + value[0])])[i];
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
        // The decimal point is removed before saving, so 1.5 is passed on as "15".
        SaveEncryption(key, "float", ("" + value).Replace(".", ""));
    }

    public static void SetString(string key, string value) {
        SaveEncryption(key, "string", value);
    }

    public static void DeleteKey(string key) {
        PlayerPrefs.DeleteKey(key);
    }
}
