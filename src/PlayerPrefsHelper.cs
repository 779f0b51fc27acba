using UnityEngine;

public static class PlayerPrefsHelper {

    /// <summary>
    /// Stores a float setting at once and hands the value back.
    /// </summary>
    public static float Save(string key, float value){
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
        return value;
    }
}
