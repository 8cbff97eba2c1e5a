// Stand-in for NGUI's Localization (a UI library): an English key -> text table from Resources/Localization.json.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string> mTable;
    static string mLanguage = "English";

    public static string[] knownLanguages
    {
        get { return new string[] { "English" }; }
    }

    /// <summary>Takes only a language the table has ("English").</summary>
    public static string language
    {
        get { return mLanguage; }
        set { if (Array.IndexOf(knownLanguages, value) >= 0) mLanguage = value; }
    }

    /// <summary>The text for key, or the key itself when the table lacks it.</summary>
    public static string Get(string key)
    {
        string text;
        return key != null && Table.TryGetValue(key, out text) ? text : key;
    }

    static Dictionary<string, string> Table
    {
        get
        {
            if (mTable != null) return mTable;
            TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
            string json = asset != null && !string.IsNullOrEmpty(asset.text) ? asset.text : null;
            mTable = (json != null ? JsonConvert.DeserializeObject<Dictionary<string, string>>(json) : null) ?? new Dictionary<string, string>();
            return mTable;
        }
    }
}
