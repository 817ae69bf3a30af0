using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// The texts shown by the menus, by key, from Resources/Languages/&lt;system language&gt; (English
/// when there is no file for it). A key with no text comes back as the key.
/// </summary>
public class LanguageLabelManager
{
    static LanguageLabelManager instance;

    readonly Dictionary<string, object> texts;

    public static LanguageLabelManager Instance()
    {
        if (instance == null)
        {
            instance = new LanguageLabelManager();
        }
        return instance;
    }

    LanguageLabelManager()
    {
        TextAsset file = Resources.Load<TextAsset>("Languages/" + Application.systemLanguage) ?? Resources.Load<TextAsset>("Languages/English");
        texts = (Dictionary<string, object>)Json.Deserialize(file.text);
    }

    public string GetText(string key)
    {
        object text;
        return key != null && texts.TryGetValue(key, out text) ? (string)text : key;
    }
}
