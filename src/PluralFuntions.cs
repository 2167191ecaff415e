/*
 * Maps a count to a plural form index for English and Russian; PluralParser uses that index to
 * pick an option.
 */
using UnityEngine;

public static class PluralFuntions
{
    public static int English(int count)
    {
        return (count == 1 ? 0 : 1);
    }

    public static int Russian(int count)
    {
        if (count % 10 == 1 && count % 100 != 11)
        {
            return 0;
        }
        // Russian rule: 1 and 21 give 0; 2-4 and 22-24 give 1; 0, 5-20 and 25 give 2.
        if (count % 10 >= 2 && count % 10 <= 4 && (count % 100 < 10 || count % 100 >= 20))
        {
            return 1;
        }
        return 2;
    }

    public delegate int PluralFunction(int count);
}
