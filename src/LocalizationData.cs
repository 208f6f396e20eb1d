/*
 * Holds one language's key-to-text table and defines integer language codes; ToString dumps every
 * entry for inspection.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageOptions
{
    public const int EN = 0;
    public const int ZH_CN = 1;
    public const int ZH_TW = 2;
    public const int RU = 3;
}

public class LocalizationData
{
    public string LanguageType;
    public Dictionary<string, string> LanguageData;

    public LocalizationData() {
        
    }

    public override string ToString()
    {
        var str = "LanguageType:" + LanguageType;

        // Keys are copied to a list so they can be indexed; this throws if LanguageData is still
        // null, since the constructor leaves it unset.
        var keys = new List<string>(LanguageData.Keys);

        for (int i = 0; i < keys.Count; i++)
        {
            str += "\nKey:[" + keys[i] + "]|Value:[" + LanguageData[keys[i]] + "]";
        }
        return str;
    }
}
