using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class PluralParser
{
    private LocalizationManager.E_Locales mLocale;

    private Dictionary<PluralParser.E_PluralFunctions, PluralParser.PluralModificator> mPluralModificators;

    private Dictionary<LocalizationManager.E_Locales, PluralFuntions.PluralFunction> mPluralFunctions;

    private string mSearchPatern = "{([^}|]+?)\\|@([^}|]+?)\\|([^}]+)}";

    public PluralParser(LocalizationManager.E_Locales aLocale)
    {
        this.mLocale = aLocale;
        this.mPluralModificators = new Dictionary<PluralParser.E_PluralFunctions, PluralParser.PluralModificator>();
        this.mPluralModificators.Add(PluralParser.E_PluralFunctions.sex, new PluralParser.PluralModificator(this.SexModificator));
        this.mPluralModificators.Add(PluralParser.E_PluralFunctions.num, new PluralParser.PluralModificator(this.NumModificator));
        this.FillPluralFunctions();
    }

    private void FillPluralFunctions()
    {
        this.mPluralFunctions = new Dictionary<LocalizationManager.E_Locales, PluralFuntions.PluralFunction>();
        this.mPluralFunctions.Add(LocalizationManager.E_Locales.en, new PluralFuntions.PluralFunction(PluralFuntions.English));
        this.mPluralFunctions.Add(LocalizationManager.E_Locales.ru, new PluralFuntions.PluralFunction(PluralFuntions.Russian));
    }

    /// <summary>
    /// The value must parse as an int, and options must contain as many forms as the locale's
    /// function can return: 2 for en, 3 for ru.
    /// </summary>
    private string NumModificator(string inText, params string[] options)
    {
        int num = int.Parse(inText);
        int num1 = 0;
        num1 = this.mPluralFunctions[this.mLocale](num);
        return options[num1];
    }

    public string Parse(string aText)
    {
        string str = aText;
        for (Match i = Regex.Match(str, this.mSearchPatern); i.Success; i = i.NextMatch())
        {
            PluralParser.E_PluralFunctions e_PluralFunction = (PluralParser.E_PluralFunctions)Enum.Parse(typeof(PluralParser.E_PluralFunctions), i.Groups[2].Value);
            // Replace swaps every identical occurrence at once, so repeated identical forms are
            // expanded on the first match.
            str = str.Replace(i.Groups[0].Value, this.mPluralModificators[e_PluralFunction](i.Groups[1].Value, i.Groups[3].Value.Split(new char[] { '|' })));
        }
        return str;
    }

    /// <summary>
    /// Only the exact string "m" selects the first option; any other value selects the second.
    /// </summary>
    private string SexModificator(string inText, params string[] options)
    {
        if (inText == "m")
        {
            return options[0];
        }
        return options[1];
    }

    public void SetLocale(LocalizationManager.E_Locales aLocale)
    {
        this.mLocale = aLocale;
    }

    public enum E_PluralFunctions
    {
        sex,
        num
    }

    private delegate string PluralModificator(string inText, params string[] options);
}
