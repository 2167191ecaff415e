/*
 * Builds LocalizationManager instances for tests. The start locale is saved in PlayerPrefs before
 * construction, and then a "default" file is installed for en and for ru. Make records every
 * GameObject a test creates, and xUnit calls Dispose after each test to destroy them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes a fresh LocalizationManager with small en and ru files, and destroys the objects a test
/// made when it ends.
/// </summary>
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// The "empty" entry has an empty msgstr, which the empty-key marker test uses.
    /// </summary>
    protected const string EN = "msgid \"hello\"\nmsgstr \"Hello\"\n\nmsgid \"empty\"\nmsgstr \"\"\n";

    protected const string RU = "msgid \"hello\"\nmsgstr \"Привет\"\n";

    private List<GameObject> mObjects = new List<GameObject>();

    protected static LocalizationManager NewManager(LocalizationManager.E_Locales start)
    {
        // This must come before the constructor, which reads the saved locale.
        PlayerPrefs.SetString("LocalizationManager.lastLocale", start.ToString());
        LocalizationManager manager = new LocalizationManager();
        SceneTest.SetFile(manager, LocalizationManager.E_Locales.en, "default", SceneTest.EN);
        SceneTest.SetFile(manager, LocalizationManager.E_Locales.ru, "default", SceneTest.RU);
        return manager;
    }

    protected static void SetFile(LocalizationManager manager, LocalizationManager.E_Locales locale, string name, string text)
    {
        LocalizationManager.SLocFile file = new LocalizationManager.SLocFile();
        file.name = name;
        file.file = new TextAsset(text);
        manager.SetFile(locale, file);
    }

    protected GameObject Make(string name)
    {
        GameObject gameObject = new GameObject(name);
        this.mObjects.Add(gameObject);
        return gameObject;
    }

    protected UILabel Label(string text)
    {
        // The label is made through Make, so Dispose destroys it as well.
        UILabel label = this.Make("Label").AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    public void Dispose()
    {
        foreach (GameObject gameObject in this.mObjects)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
