using UnityEngine;

/// <summary>
/// Read from PlayerPrefs when first used; saveData stores a value so that it outlives the program.
/// </summary>
public static class PersistentData
{
    public static int difficulty = PlayerPrefs.GetInt("difficulty", 1);
    public static int maxScoreEasy = PlayerPrefs.GetInt("maxScoreEasy", 0);
    public static int maxScoreNormal = PlayerPrefs.GetInt("maxScoreNormal", 0);
    public static int maxScoreHard = PlayerPrefs.GetInt("maxScoreHard", 0);

    public static void saveData(string key, int value){
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }
}
