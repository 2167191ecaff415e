using System;

public static class StringUtils
{
    /// <summary>
    /// True only for the exact name of a defined member of T; numbers and unknown names are refused.
    /// </summary>
    public static bool TryParseEnum<T>(string value, out T result) where T : struct, Enum
    {
        if (value != null && Enum.IsDefined(typeof(T), value))
        {
            result = (T)Enum.Parse(typeof(T), value);
            return true;
        }
        result = default(T);
        return false;
    }
}
