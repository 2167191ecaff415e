/*
 * Each test drives a localization component through the engine's calls by hand, using SendMessage
 * and Object.Destroy, and checks the label texts at each stage. The first test covers
 * LocalizationObject: it translates its plain labels and those tied to a named file, raises
 * OnLablesLocalized once per pass, and stops following locale switches once destroyed. The second
 * covers LocalizationScene: it translates nothing before Start, then also translates labels added
 * after Awake, and is found again by its tag.
 */
using UnityEngine;
using Xunit;

public class EngineScriptTests : SceneTest
{
    [Fact]
    public void LocalizationObjectTranslatesItsLabelsAndFollowsSwitchesUntilDestroyed()
    {
        LocalizationManager manager = SceneTest.NewManager(LocalizationManager.E_Locales.en);
        SceneTest.SetFile(manager, LocalizationManager.E_Locales.en, "menu", "msgid \"play\"\nmsgstr \"Play\"\n");
        SceneTest.SetFile(manager, LocalizationManager.E_Locales.ru, "menu", "msgid \"play\"\nmsgstr \"Играть\"\n");
        GameObject window = this.Make("Window");
        LocalizationObject localizationObject = window.AddComponent<LocalizationObject>();
        UILabel hello = this.Label("hello");
        // The null slot checks that an empty entry is passed over without an exception.
        localizationObject.Labels = new UILabel[] { hello, null };
        LocalizationObject.SCustomFileLabels menu = new LocalizationObject.SCustomFileLabels();
        menu.fileName = "menu";
        menu.labels = new UILabel[] { this.Label("play") };
        localizationObject.customFileLabels = new LocalizationObject.SCustomFileLabels[] { menu };
        int passes = 0;
        localizationObject.OnLablesLocalized += () => passes++;
        window.SendMessage("Start");
        Assert.Equal("Hello", hello.text);
        Assert.Equal("Play", menu.labels[0].text);
        Assert.Equal(1, passes);

        UILabel added = this.Label("hello");
        // A label added after Start is translated at once, with no second Start needed.
        localizationObject.AddLabel(string.Empty, added);
        Assert.Equal("Hello", added.text);
        localizationObject.SetLabelKey(string.Empty, added, "empty");
        Assert.Equal("Empty Key: empty", added.text);

        manager.SwitchToLocale(LocalizationManager.E_Locales.ru);
        Assert.Equal("Привет", hello.text);
        Assert.Equal("Играть", menu.labels[0].text);
        Assert.Equal("Key not found: empty", added.text);
        Assert.Equal(2, passes);

        // Destroy acts immediately in the stub, so the switch below already runs with the window
        // gone. The unchanged text and count show that the object stopped listening.
        UnityEngine.Object.Destroy(window);
        manager.SwitchToLocale(LocalizationManager.E_Locales.en);
        Assert.Equal("Привет", hello.text);
        Assert.Equal(2, passes);
    }

    [Fact]
    public void LocalizationSceneTakesItsKeysInAwakeAndTranslatesFromStart()
    {
        SceneTest.NewManager(LocalizationManager.E_Locales.en);
        GameObject sceneObject = this.Make("Scene");
        sceneObject.tag = "LocalizationScene";
        LocalizationScene scene = sceneObject.AddComponent<LocalizationScene>();
        UILabel hello = this.Label("hello");
        scene.Labels = new UILabel[] { hello };
        int updates = 0;
        scene.AddListener(() => updates++);
        sceneObject.SendMessage("Awake");
        UILabel early = this.Label("empty");
        scene.AddLabel(early);
        // Added after Awake but before Start, the label keeps its raw key text until Start.
        Assert.Equal("empty", early.text);

        sceneObject.SendMessage("Start");
        Assert.Equal("Hello", hello.text);
        Assert.Equal("Empty Key: empty", early.text);
        Assert.Equal(1, updates);
        UILabel late = this.Label("late");
        scene.SetLabelKey(late, "hello");
        Assert.Equal("Hello", late.text);
        Assert.Same(scene, LocalizationScene.TryToFindInScene());
    }
}
