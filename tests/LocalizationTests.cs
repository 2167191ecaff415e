/*
 * Tests LocalizationManager through SceneTest helpers. Each test sets the saved locale in
 * PlayerPrefs, builds a manager and loads phrase files as TextAssets. It then checks lookups,
 * markers for missing data, PO string parsing, locale switching and its persistence, fallback when
 * the saved locale is unknown, and plural and sex form choice. The PlayerPrefs key
 * "LocalizationManager.lastLocale" is shared between tests, and each new manager reads it.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class LocalizationTests : SceneTest
{
    private const LocalizationManager.E_Locales EN_LOCALE = LocalizationManager.E_Locales.en;

    private const LocalizationManager.E_Locales RU_LOCALE = LocalizationManager.E_Locales.ru;

    [Fact]
    public void PhraseFilesAreReadForTheActiveLocale()
    {
        LocalizationManager manager = SceneTest.NewManager(EN_LOCALE);
        SceneTest.SetFile(manager, EN_LOCALE, "menu", "msgid \"play\"\nmsgstr \"Play\"\n");
        // An empty file name looks in the "default" file.
        Assert.Equal("Hello", manager.GetStr(string.Empty, "hello"));
        Assert.Equal("Hello", manager.GetStr("default", "hello"));
        Assert.Equal("Play", manager.GetStr("menu", "play"));
        Assert.Equal("Play", manager.GetPhrases("menu")["play"]);
        Assert.Equal(SceneTest.EN, manager.GetFileContent("default"));
        // After this call, a null file name looks in "menu" instead of "default".
        manager.SetDefaultLocFile("menu");
        Assert.Equal("Play", manager.GetStr(null, "play"));
    }

    [Fact]
    public void MissingKeysAndEmptyValuesShowMarkersAndNoDataGivesTheKey()
    {
        LocalizationManager manager = SceneTest.NewManager(EN_LOCALE);
        // A key absent from a loaded file gives the "Key not found" marker, and an empty msgstr
        // gives the "Empty Key" marker.
        Assert.Equal("Key not found: nothing", manager.GetStr(string.Empty, "nothing"));
        Assert.Equal("Empty Key: empty", manager.GetStr(string.Empty, "empty"));
        // When the locale has no file of that name, the key itself comes back.
        Assert.Equal("hello", manager.GetStr("menu", "hello"));
        Assert.Null(manager.GetPhrases("menu"));
        Assert.Null(manager.GetFileContent("menu"));
        // Clear drops all file data, so even "hello" falls back to its key.
        manager.Clear();
        Assert.Equal("hello", manager.GetStr(string.Empty, "hello"));
    }

    [Fact]
    public void ReplacedFileOfTheActiveLocaleShowsAtOnce()
    {
        LocalizationManager manager = SceneTest.NewManager(EN_LOCALE);
        Assert.Equal("Hello", manager.GetStr(string.Empty, "hello"));
        // Replacing a file of the active locale changes lookups without calling SwitchToLocale.
        SceneTest.SetFile(manager, EN_LOCALE, "default", "msgid \"hello\"\nmsgstr \"Hi\"\n");
        Assert.Equal("Hi", manager.GetStr(string.Empty, "hello"));
    }

    [Fact]
    public void PoStringsGoOnOverQuotedLinesAndKeepTheirEscapes()
    {
        LocalizationManager manager = SceneTest.NewManager(EN_LOCALE);
        // The header entry with an empty msgid is not kept, so only "long" and "esc" count toward
        // the 2 phrases. Quoted lines after a msgstr are joined, and the \n, \t, \" and \\ escapes
        // are decoded.
        SceneTest.SetFile(manager, EN_LOCALE, "default",
            "# comment\nmsgid \"\"\nmsgstr \"Language: en\\n\"\n\nmsgid \"long\"\nmsgstr \"\"\n\"one \"\n\"two\"\n\nmsgid \"esc\"\nmsgstr \"a\\n\\tb \\\"q\\\" c\\\\d\"\n");
        Assert.Equal("one two", manager.GetStr(string.Empty, "long"));
        Assert.Equal("a\n\tb \"q\" c\\d", manager.GetStr(string.Empty, "esc"));
        Assert.Equal(2, manager.GetPhrases("default").Count);
    }

    [Fact]
    public void SwitchToLocaleRefreshesTheSceneAndSubscribersAndIsReadBackOnTheNextStart()
    {
        LocalizationManager manager = SceneTest.NewManager(EN_LOCALE);
        // The scene object gets the "LocalizationScene" tag, and its label holds the key "hello".
        // Awake is sent by message before the switch.
        GameObject sceneObject = this.Make("Scene");
        sceneObject.tag = "LocalizationScene";
        LocalizationScene scene = sceneObject.AddComponent<LocalizationScene>();
        scene.Labels = new UILabel[] { this.Label("hello") };
        sceneObject.SendMessage("Awake");
        int notified = 0;
        manager.OnLocaleChanged += () => notified++;
        manager.SwitchToLocale(RU_LOCALE);
        // The label text changes from its key to the ru translation.
        Assert.Equal("Привет", scene.Labels[0].text);
        Assert.Equal(1, notified);
        Assert.Equal("ru", PlayerPrefs.GetString("LocalizationManager.lastLocale"));
        // A fresh manager reads the locale saved by the switch.
        Assert.Equal(RU_LOCALE, new LocalizationManager().currentLocale);
    }

    [Fact]
    public void SwitchWithNoFilesDoesNothing()
    {
        // This manager has no files, so the switch leaves both the locale and the saved value as
        // they were.
        PlayerPrefs.SetString("LocalizationManager.lastLocale", "en");
        LocalizationManager manager = new LocalizationManager();
        manager.SwitchToLocale(RU_LOCALE);
        Assert.Equal(EN_LOCALE, manager.currentLocale);
        Assert.Equal("en", PlayerPrefs.GetString("LocalizationManager.lastLocale"));
    }

    /// <summary>
    /// Neither saved value is accepted. Each is deleted, and the UI culture picks the locale: uk-UA
    /// gives ru and de-DE gives en.
    /// </summary>
    [Theory]
    [InlineData("fr", "uk-UA", RU_LOCALE)]
    [InlineData("7", "de-DE", EN_LOCALE)]
    public void UnknownSavedLocaleIsDeletedAndTheUiCultureDecides(string saved, string culture, LocalizationManager.E_Locales expected)
    {
        CultureInfo previous = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            PlayerPrefs.SetString("LocalizationManager.lastLocale", saved);
            Assert.Equal(expected, new LocalizationManager().currentLocale);
            Assert.False(PlayerPrefs.HasKey("LocalizationManager.lastLocale"));
        }
        finally
        {
            // Restores the process-wide culture so later tests are not affected.
            CultureInfo.CurrentUICulture = previous;
        }
    }

    [Fact]
    public void HandlePluralUsesTheActiveLocaleRule()
    {
        LocalizationManager manager = SceneTest.NewManager(EN_LOCALE);
        // In en, 1 picks the first form and 2 picks the second.
        Assert.Equal("1 apple, 2 apples", manager.HandlePlural("1 {1|@num|apple|apples}, 2 {2|@num|apple|apples}"));
        manager.SwitchToLocale(RU_LOCALE);
        string forms = "{1|@num|a|b|c}{2|@num|a|b|c}{5|@num|a|b|c}{11|@num|a|b|c}{21|@num|a|b|c}{22|@num|a|b|c}";
        // The ru rule with three forms maps 1 to a, 2 to b, 5 to c, 11 to c, 21 to a and 22 to b.
        Assert.Equal("abccab", manager.HandlePlural(forms));
        // @sex picks the first form for m and the second for f.
        Assert.Equal("he she", manager.HandlePlural("{m|@sex|he|she} {f|@sex|he|she}"));
    }
}
