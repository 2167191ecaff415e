/*
 * Expands inline choices in localized text. Each {value|@function|option|option...} block is
 * replaced by one of its options. The sex function chooses by gender and the num function by the
 * current locale's plural rule.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class PluralParser
{
    private LocalizationManager.E_Locales mLocale;

    private Dictionary<PluralParser.E_PluralFunctions, PluralParser.PluralModificator> mPluralModificators;

    private Dictionary<LocalizationManager.E_Locales, PluralFuntions.PluralFunction> mPluralFunctions;

    /// <summary>
    /// Group 1 is the value, group 2 is the function name after @, and group 3 holds the options,
    /// which are later split on '|'.
    /// </summary>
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

    private string NumModificator(string inText, params string[] options)
    {
        int count = int.Parse(inText);
        int form = this.mPluralFunctions[this.mLocale](count);
        // With locale en, "{5|@num|file|files}" gives English(5) = 1, so the result is "files". A
        // non-integer value, or too few options, throws.
        return options[form];
    }

    public string Parse(string aText)
    {
        string text = aText;
        // Matches come from the original string, so a replacement is never scanned again. Replace
        // swaps every identical block at once.
        for (Match match = Regex.Match(text, this.mSearchPatern); match.Success; match = match.NextMatch())
        {
            // An unknown function name makes Enum.Parse throw.
            PluralParser.E_PluralFunctions function = (PluralParser.E_PluralFunctions)Enum.Parse(typeof(PluralParser.E_PluralFunctions), match.Groups[2].Value);
            text = text.Replace(match.Groups[0].Value, this.mPluralModificators[function](match.Groups[1].Value, match.Groups[3].Value.Split('|')));
        }
        return text;
    }

    private string SexModificator(string inText, params string[] options)
    {
        // Any value other than "m" takes the second option.
        if (inText == "m")
        {
            return options[0];
        }
        return options[1];
    }

    public void SetLocale(LocalizationManager.E_Locales aLocale)
    {
        // This only changes which plural rule NumModificator uses; both locales have a rule.
        this.mLocale = aLocale;
    }

    public enum E_PluralFunctions
    {
        sex,
        num
    }

    private delegate string PluralModificator(string inText, params string[] options);
}
