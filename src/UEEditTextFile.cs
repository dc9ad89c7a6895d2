using System;
using System.Text;
using BelraVex;

/// <summary>
/// A text file of settings read as "key:value" lines; ParseValueByStr turns a value into its type.
/// </summary>
public class UEEditTextFile : UETextFile
{
    public UEEditTextFile(Encoding encoding) : base(encoding)
    {
    }

    /// <summary>
    /// The value as T; a bool also reads from 0 and 1. A value that does not parse gives T's default.
    /// </summary>
    public static T ParseValueByStr<T>(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return default(T);
        }
        string value = str.Trim();
        try
        {
            if (typeof(T) == typeof(bool))
            {
                int number;
                if (int.TryParse(value, out number))
                {
                    return (T)(object)(number != 0);
                }
            }
            return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
        catch (Exception e)
        {
            UELogMan.LogError("parse value error: " + str + " " + e.Message);
            return default(T);
        }
    }
}
