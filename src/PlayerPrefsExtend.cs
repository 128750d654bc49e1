using System;
using UnityEngine;

public static class PlayerPrefsExtend
{
    /// <summary>
    /// The ints saved under key as one string, separated by commas; with none saved, defaultSize
    /// copies of defaultValue.
    /// </summary>
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        string saved = PlayerPrefs.GetString(key);
        if (saved == "")
        {
            int[] values = new int[defaultSize];
            Array.Fill(values, defaultValue);
            return values;
        }
        return Array.ConvertAll(saved.Split(','), int.Parse);
    }
}
