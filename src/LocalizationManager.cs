/*
 * Per-locale string tables. TextAssets registered per locale and file name are parsed on demand
 * into POParser objects, cached until the locale changes or a parsed file is replaced, and looked
 * up by key. The locale is restored from PlayerPrefs at construction, or guessed from the system
 * language, and each later switch is saved back. A switch, or a replaced file that was already
 * parsed, refreshes the scene's LocalizationScene and raises OnLocaleChanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager : Singleton<LocalizationManager>
{
    private const string KEY_LAST_LOCALE = "LocalizationManager.lastLocale";

    private const string DEF_FILE_NAME = "default";

    public event Action OnLocaleChanged;

    /// <summary>
    /// System languages that map to the ru locale; every other language maps to en.
    /// </summary>
    private List<SystemLanguage> mRussianLangGroup = new List<SystemLanguage>()
  {
    SystemLanguage.Russian,
    SystemLanguage.Ukrainian,
    SystemLanguage.Belarusian
  };

    private PluralParser mPluralParser;
    private LocalizationManager.E_Locales mCurrentLocale;
    private Dictionary<LocalizationManager.E_Locales, Dictionary<string, TextAsset>> mLocData;
    /// <summary>
    /// Parsers for the current locale only, keyed by file name. This cache is emptied on every
    /// locale switch.
    /// </summary>
    private Dictionary<string, POParser> mParsers;
    private string mDefaultFileName;

    public LocalizationManager.E_Locales currentLocale
    {
        get
        {
            return this.mCurrentLocale;
        }
    }

    public LocalizationManager()
    {
        this.mParsers = new Dictionary<string, POParser>();
        this.mLocData = new Dictionary<LocalizationManager.E_Locales, Dictionary<string, TextAsset>>();
        this.mDefaultFileName = LocalizationManager.DEF_FILE_NAME;
        // The locale must be known before the plural parser is built and before SwitchToLocale
        // runs, because SwitchToLocale calls SetLocale on mPluralParser.
        this.mCurrentLocale = this.DetectDefaultLocale();
        this.mPluralParser = new PluralParser(this.mCurrentLocale);
        // mLocData is still empty at this point, so this call stops at the invalid-locales check
        // and only logs.
        this.SwitchToLocale(this.mCurrentLocale, true, false);
    }

    public void Clear()
    {
        this.mLocData.Clear();
    }

    public void SetDefaultLocFile(string fileName)
    {
        this.mDefaultFileName = fileName;
    }

    public void SetFile(LocalizationManager.E_Locales localeKey, LocalizationManager.SLocFile file)
    {
        Dictionary<string, TextAsset> files;
        if (!this.mLocData.TryGetValue(localeKey, out files))
        {
            files = new Dictionary<string, TextAsset>();
            this.mLocData.Add(localeKey, files);
        }
        files[file.name] = file.file;
        // Only a file already parsed for the current locale needs its cached parser dropped. The
        // next lookup then reparses it, and listeners are told to refresh.
        if (localeKey == this.mCurrentLocale && this.mParsers.ContainsKey(file.name))
        {
            this.mParsers.Remove(file.name);
            this.NotifyAll();
        }
    }

    public string GetFileContent(string fileName)
    {
        // A missing locale or file makes the indexer throw; the exception is logged and null is
        // returned.
        try
        {
            return this.mLocData[this.mCurrentLocale][fileName].text;
        }
        catch (Exception exception)
        {
            Debug.LogException(exception);
            return null;
        }
    }

    public string GetStr(string fileName, string key)
    {
        // A null or empty file name means the default file, which is "default" unless
        // SetDefaultLocFile changed it.
        if (string.IsNullOrEmpty(fileName))
        {
            fileName = this.mDefaultFileName;
        }
        return this.GetStrFromFile(fileName, key);
    }

    public IDictionary<string, string> GetPhrases(string fileName)
    {
        POParser parser = this.GetParser(fileName);
        if (parser == null)
        {
            return null;
        }
        // The parser's own dictionary is returned. Null means the current locale has no file with
        // this name.
        return parser.phrases;
    }

    public string HandlePlural(string aText)
    {
        return this.mPluralParser.Parse(aText);
    }

    public void SwitchToLocale(LocalizationManager.E_Locales key, bool inAwake = false, bool forceUpdate = false)
    {
        if (this.isInvalidLocales)
        {
            Debug.Log("[LocalizationManager] invalid locales data");
            return;
        }
        // Selecting the current locale again does nothing unless the call is forced or comes from
        // the constructor.
        if (!forceUpdate && this.mCurrentLocale == key && !inAwake)
        {
            return;
        }
        // The cached parsers belong to the old locale, so they are dropped and files are reparsed
        // on next use.
        this.mParsers.Clear();
        this.mPluralParser.SetLocale(key);
        this.mCurrentLocale = key;
        if (!inAwake)
        {
            this.NotifyAll();
        }
        // The enum name is stored, and DetectDefaultLocale reads it back on the next start.
        PlayerPrefs.SetString(LocalizationManager.KEY_LAST_LOCALE, key.ToString());
        PlayerPrefs.Save();
    }

    private bool isInvalidLocales
    {
        get
        {
            return (this.mLocData == null || this.mLocData.Count == 0);
        }
    }

    private string GetStrFromFile(string fileName, string key)
    {
        if (this.isInvalidLocales)
        {
            // With no data, or no such file, the key itself is shown. For a key greeting, a
            // missing key gives "Key not found: greeting" and an empty translation gives "Empty
            // Key: greeting".
            return key;
        }
        POParser parser = this.GetParser(fileName);
        if (parser == null)
        {
            return key;
        }
        string text;
        if (parser.phrases.TryGetValue(key, out text))
        {
            if (text.Length == 0)
            {
                text = string.Concat("Empty Key: ", key);
            }
        }
        else
        {
            text = string.Concat("Key not found: ", key);
        }
        return text;
    }

    private POParser GetParser(string fileName)
    {
        POParser parser;
        // A file is parsed the first time it is requested under the current locale, and the parser
        // is reused after that.
        if (!this.mParsers.TryGetValue(fileName, out parser))
        {
            if (!this.mLocData.ContainsKey(this.mCurrentLocale) || !this.mLocData[this.mCurrentLocale].ContainsKey(fileName))
            {
                return null;
            }
            parser = new POParser();
            parser.Load(this.mLocData[this.mCurrentLocale][fileName]);
            this.mParsers.Add(fileName, parser);
        }
        return parser;
    }

    private void NotifyAll()
    {
        LocalizationScene localizationScene = LocalizationScene.TryToFindInScene();
        if (localizationScene != null)
        {
            localizationScene.UpdateLocalization();
        }
        // The scene labels are refreshed first, then the event is raised through SaveCalls.Call.
        SaveCalls.Call(this.OnLocaleChanged);
    }

    private LocalizationManager.E_Locales DetectDefaultLocale()
    {
        if (PlayerPrefs.HasKey(LocalizationManager.KEY_LAST_LOCALE))
        {
            string savedLocale = PlayerPrefs.GetString(LocalizationManager.KEY_LAST_LOCALE);
            LocalizationManager.E_Locales locale;
            // A saved name that no longer parses is deleted with a warning, and the system
            // language decides instead.
            if (StringUtils.TryParseEnum<LocalizationManager.E_Locales>(savedLocale, out locale))
            {
                return locale;
            }
            PlayerPrefs.DeleteKey(LocalizationManager.KEY_LAST_LOCALE);
            PlayerPrefs.Save();
            Debug.LogWarning(string.Concat("[LocalizationManager] unknown saved locale: ", savedLocale));
        }
        return this.GetSystemLanguageDefaultLocale();
    }

    private LocalizationManager.E_Locales GetSystemLanguageDefaultLocale()
    {
        return (this.mRussianLangGroup.Contains(Application.systemLanguage) ? LocalizationManager.E_Locales.ru : LocalizationManager.E_Locales.en);
    }

    public enum E_Locales
    {
        ru = 0,
        en = 1
    }

    public struct SLocFile
    {
        public string name;

        public TextAsset file;
    }
}
