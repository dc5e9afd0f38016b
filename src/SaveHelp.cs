using UnityEngine;

/// <summary>
/// Saves which objects are shown as one character each, '1' shown and '0' hidden.
/// </summary>
public static class SaveHelp
{
    public static void Save(string key, GameObject[] gos)
    {
        string str = string.Empty;
        foreach (var go in gos)
        {
            str += go.activeSelf ? "1" : "0";
        }
        PlayerPrefs.SetString(key, str);
    }

    /// <summary>
    /// Shows or hides each object that has a stored character, and returns the stored string.
    /// </summary>
    public static string Load(string key, GameObject[] gos)
    {
        string str = PlayerPrefs.GetString(key);
        for (int i = 0; i < gos.Length && i < str.Length; i++)
        {
            gos[i].SetActive(str[i] == '1');
        }
        return str;
    }
}
