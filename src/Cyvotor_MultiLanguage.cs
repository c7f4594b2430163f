/*
 * Holds per-language text entries and returns the one for a given system language. Chinese and
 * ChineseSimplified count as equal, and the first entry is the fallback when nothing matches.
 */
using UnityEngine;

[System.Serializable]
public class Cyvotor_Language
{
    public SystemLanguage systemLanguage = SystemLanguage.English;
    public string languageText = string.Empty;
}

[System.Serializable]
public class Cyvotor_MultiLanguage
{
    [SerializeField, HideInInspector]
    private bool editorGUIToggle = false;

    public Cyvotor_Language[] languages;

    public string key;

	public string GetLanguage()
    {
        return GetLanguage( Application.systemLanguage );
    }

    /// <summary>
    /// Returns the text of the first matching entry in array order. With no match it returns entry
    /// 0, and with a null or empty array it returns an empty string. For example, a French system
    /// with English and Chinese entries gets the English text.
    /// </summary>
    public string GetLanguage(SystemLanguage systemLanguage)
    {
        bool haveSameLanguage = false;

        if ( languages == null )
            return string.Empty;

        if( languages.Length <= 0 )
            return string.Empty;

        foreach (Cyvotor_Language language in languages)
        {
            if ( SameLanguages( language.systemLanguage, systemLanguage ) )
            {
                haveSameLanguage = true;
                return language.languageText;
            }
        }

        if ( !haveSameLanguage && languages.Length > 0) {
			return languages [0].languageText;
		}

        return string.Empty;
    }

    private bool SameLanguages(SystemLanguage language01, SystemLanguage language02)
    {
        // A match holds in either order of Chinese and ChineseSimplified; ChineseTraditional
        // matches only itself.
        if (language01 == SystemLanguage.Chinese && language02 == SystemLanguage.ChineseSimplified)
        {
            return true;
        }
        else if (language02 == SystemLanguage.Chinese && language01 == SystemLanguage.ChineseSimplified)
        {
            return true;
        }
        else if (language01 == language02)
        {
            return true;
        }
        return false;
    }
}
