/*
 * Loads a JSON object of key-to-text pairs from the Resources path Languages/<country code> and
 * answers text lookups from it. One shared instance is created on first access, and its
 * constructor loads "vn". ChangeLanguage reloads the dictionary and then raises
 * OnLocalizationChange through EventManager so that listeners can re-read their text.
 * Parameterised lookups fill a placeholder token with the given values in order.
 */
using System.Collections.Generic;
using LitJson;
using System.Text.RegularExpressions;
using UnityEngine;
public class LocalizedSystem
{
    private static LocalizedSystem _Instance;
    public const string LanguagePath = "Languages";

    private Dictionary<string, string> languageDatas = new Dictionary<string, string>();

    public LocalizedSystem()
    {
        LoadLanguage("vn");
    }

    public static LocalizedSystem Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new LocalizedSystem();
            }
            return _Instance;
        }
    }

    public void ChangeLanguage(string countryCode)
    {
        // The load has to come first so that listeners reacting to the event read the new
        // dictionary. The event is raised even if the file was not found.
        LoadLanguage(countryCode);
        TriggerEventOnLocalizationChange();
    }

    private void LoadLanguage(string countryCode)
    {
        string filePath = string.Format("{0}/{1}", LanguagePath, countryCode);
        TextAsset languageFile = Resources.Load(filePath) as TextAsset;
        if (languageFile == null)
        {
            Debug.LogError("Language file not found! Country Code: " + countryCode);
            // The previous dictionary is kept. If the very first load fails, the dictionary is
            // empty, so every lookup returns the missing-text string.
            return;
        }
        languageDatas = JsonMapper.ToObject<Dictionary<string, string>>(languageFile.text);
    }

    private void TriggerEventOnLocalizationChange()
    {
        EventManager.Instance.TriggerEvent(new OnLocalizationChange());
    }

    public string GetText(string key)
    {
        if (!languageDatas.ContainsKey(key))
        {
            return "ERROR MISSING TEXT!";
        }
        return languageDatas[key];
    }

    public string GetText(string key, string parameterKey, string[] parameters)
    {      
        string baseString = GetText(key);
        return GetTextAddedParametersByKey(baseString,parameterKey, parameters);
    }
    
    private string GetTextAddedParametersByKey(string baseText, string key, string[] parameters)
    {
        // Escaping makes every character of the placeholder match literally.
        Regex regexKey = new Regex(Regex.Escape(key));
        string finalStr = baseText;
        for (int i = 0; i < parameters.Length; i++)
        {
            // Each pass replaces only the first remaining occurrence. For example, "{0} of {0}"
            // with the parameters ["3", "5"] becomes "3 of 5". Surplus parameters change nothing,
            // and surplus placeholders stay in the text.
            finalStr = regexKey.Replace(finalStr, parameters[i], 1);
        }
        return finalStr;
    }
}

public class OnLocalizationChange : IEventParameterBase
{
}
