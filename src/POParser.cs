/*
 * Load works line by line as a small state machine. A msgid line closes the previous entry and
 * opens a new id, and a msgstr line opens the string. Every quoted line, whether on the keyword
 * line or after it, is unescaped into whichever of the two is open. The phrases property exposes
 * the live dictionary, which each Load clears first.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads the phrases of a gettext .po file: each msgid with its msgstr, a quoted string going on in
/// the quoted lines that follow it. Comments and blank lines are skipped, and the header entry
/// (empty msgid) is no phrase.
/// </summary>
public class POParser
{
    private Dictionary<string, string> mPhrases = new Dictionary<string, string>();

    public IDictionary<string, string> phrases
    {
        get
        {
            return this.mPhrases;
        }
    }

    public void Load(TextAsset file)
    {
        this.mPhrases.Clear();
        StringBuilder id = null;
        StringBuilder str = null;
        StringBuilder current = null;
        foreach (string rawLine in file.text.Split('\n'))
        {
            // Trimming also drops the carriage return that CRLF line ends leave behind.
            string line = rawLine.Trim();
            if (line.StartsWith("msgid "))
            {
                this.AddPhrase(id, str);
                id = new StringBuilder();
                // A msgid with no msgstr after it leaves str null, so it yields no phrase.
                str = null;
                current = id;
                line = line.Substring(6).TrimStart();
            }
            else if (line.StartsWith("msgstr "))
            {
                str = new StringBuilder();
                current = str;
                line = line.Substring(7).TrimStart();
            }
            if (current != null && line.Length >= 2 && line[0] == '"' && line[line.Length - 1] == '"')
            {
                POParser.AppendUnescaped(current, line.Substring(1, line.Length - 2));
            }
        }
        this.AddPhrase(id, str);
    }

    private void AddPhrase(StringBuilder id, StringBuilder str)
    {
        if (id != null && id.Length > 0 && str != null)
        {
            // A repeated msgid keeps the msgstr read last.
            this.mPhrases[id.ToString()] = str.ToString();
        }
    }

    private static void AppendUnescaped(StringBuilder target, string quoted)
    {
        for (int i = 0; i < quoted.Length; i++)
        {
            char c = quoted[i];
            // Only \n and \t are translated. Any other escaped character, such as a quote or a
            // backslash, is kept bare, and a backslash at the very end stays as it is.
            if (c == '\\' && i + 1 < quoted.Length)
            {
                i++;
                c = quoted[i];
                if (c == 'n')
                {
                    c = '\n';
                }
                else if (c == 't')
                {
                    c = '\t';
                }
            }
            target.Append(c);
        }
    }
}
