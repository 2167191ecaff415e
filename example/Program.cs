/*
 * Labels are created with their keys as their text, because the localization components read each
 * label's key from that text. The manager is one shared singleton, so the files registered here
 * are the ones both components translate from. args[0] is first read after the opening print, and
 * args[1] only for the last line.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Does the engine's and the game's part for the localization scripts: registers the phrase files,
/// builds what a loaded scene would hold, sends Awake and Start, then switches to the locale named by
/// the first argument and fills a count form with the second.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        LocalizationManager manager = Singleton<LocalizationManager>.instance;
        foreach (LocalizationManager.E_Locales locale in Enum.GetValues<LocalizationManager.E_Locales>())
        {
            // The enum name is used as the file stem: for E_Locales.en this reads en.po and
            // menu.en.po. A missing file stops the program with the FileNotFoundException from
            // File.ReadAllText.
            Program.Register(manager, locale, "default", locale + ".po");
            Program.Register(manager, locale, "menu", "menu." + locale + ".po");
        }

        GameObject panel = new GameObject("Panel");
        // Each GetObject clones the Label prefab under panel, at the panel's origin and on its
        // layer. The prefab object itself stays in the scene but never gets a key.
        ParentPrefabPool<UILabel> pool = new ParentPrefabPool<UILabel>(panel, new GameObject("Label").AddComponent<UILabel>(), true, true);
        string[] keys = new string[] { "title", "greeting", "hint", "play" };
        UILabel[] labels = new UILabel[keys.Length];
        for (int i = 0; i < keys.Length; i++)
        {
            labels[i] = pool.GetObject();
            labels[i].text = keys[i];
        }

        GameObject sceneObject = new GameObject("Scene");
        sceneObject.tag = "LocalizationScene";
        sceneObject.AddComponent<LocalizationScene>().Labels = new UILabel[] { labels[0] };
        GameObject window = new GameObject("Window");
        LocalizationObject localizationObject = window.AddComponent<LocalizationObject>();
        localizationObject.Labels = new UILabel[] { labels[1], labels[2] };
        LocalizationObject.SCustomFileLabels menuLabels = new LocalizationObject.SCustomFileLabels();
        menuLabels.fileName = "menu";
        menuLabels.labels = new UILabel[] { labels[3] };
        localizationObject.customFileLabels = new LocalizationObject.SCustomFileLabels[] { menuLabels };
        // Both objects get Awake before either gets Start, as the engine orders them.
        // LocalizationScene takes its keys in Awake and translates only from Start, so this order
        // matters.
        foreach (string message in new string[] { "Awake", "Start" })
        {
            sceneObject.SendMessage(message);
            window.SendMessage(message);
        }

        Program.Print(manager, labels);
        LocalizationManager.E_Locales target;
        // Only an exact member name is accepted. A different case or a number goes to the else
        // branch, and the locale stays as it was.
        if (StringUtils.TryParseEnum<LocalizationManager.E_Locales>(args[0], out target))
        {
            manager.SwitchToLocale(target);
        }
        else
        {
            Console.WriteLine("No locale named " + args[0] + "; staying in " + manager.currentLocale);
        }
        Program.Print(manager, labels);
        // The apples phrase is looked up in the current locale. Its %n is replaced with the second
        // argument as typed, and only the finished string reaches HandlePlural.
        Console.WriteLine(manager.HandlePlural(manager.GetStr(string.Empty, "apples").Replace("%n", args[1])));
    }

    private static void Register(LocalizationManager manager, LocalizationManager.E_Locales locale, string name, string path)
    {
        LocalizationManager.SLocFile file = new LocalizationManager.SLocFile();
        file.name = name;
        file.file = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, path)));
        manager.SetFile(locale, file);
    }

    private static void Print(LocalizationManager manager, UILabel[] labels)
    {
        Console.WriteLine("[" + manager.currentLocale + "]");
        foreach (UILabel label in labels)
        {
            Console.WriteLine("  " + label.text);
        }
    }
}
