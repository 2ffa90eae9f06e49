/*
 * Loads one language's key=text table from Resources and looks texts up by key. The first GetText
 * loads the language stored under VarManager.Language in PlayerPrefs: "chinese" gives CH,
 * "japanese" gives JS, and anything else gives EN. SetLanguage can switch tables at any time, and
 * a key with no entry comes back unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZYLanguageType
{
    public enum LanguageType
    {
        EN,
        CH,
        JS,
    }
}

/// <summary>
/// 多语言文字，每种语言一张表：Resources/Language/EN、CH、JS，一行一个 键=文字
/// </summary>
public class LocalizationText
{
    private static Dictionary<string, string> texts;

    public static void SetLanguage(ZYLanguageType.LanguageType type)
    {
        texts = new Dictionary<string, string>();
        TextAsset table = Resources.Load<TextAsset>("Language/" + type);
        foreach (string line in table.text.Split('\n'))
        {
            // Only the first '=' splits, so the text may hold more of them; "a=b=c" gives key a
            // and text b=c. A line with no '=' or starting with one is skipped, and a later
            // duplicate key overwrites the earlier one.
            int index = line.IndexOf('=');
            if (index > 0)
            {
                // Trimming '\r' keeps texts clean when the table has Windows line endings.
                texts[line.Substring(0, index)] = line.Substring(index + 1).TrimEnd('\r');
            }
        }
    }

    public static string GetText(string key)
    {
        //第一次取文字时按存储的语言加载
        if (texts == null)
        {
            string language = PlayerPrefs.GetString(VarManager.Language);
            if (language == "chinese")
            {
                SetLanguage(ZYLanguageType.LanguageType.CH);
            }
            else if (language == "japanese")
            {
                SetLanguage(ZYLanguageType.LanguageType.JS);
            }
            else
            {
                SetLanguage(ZYLanguageType.LanguageType.EN);
            }
        }
        string text;
        if (texts.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }
}
