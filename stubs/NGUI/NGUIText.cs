// Stand-in for NGUI's NGUIText (this project's copy): the [..] symbols of label text.
using System.Collections.Generic;
using UnityEngine;

public static class NGUIText
{
    private static int HexToDecimal(char ch)
    {
        if (ch >= '0' && ch <= '9') return ch - '0';
        if (ch >= 'a' && ch <= 'f') return ch - 'a' + 10;
        if (ch >= 'A' && ch <= 'F') return ch - 'A' + 10;
        return -1;
    }

    private static bool IsHex(string text, int start, int count)
    {
        if (start + count > text.Length)
        {
            return false;
        }

        for (int i = start; i < start + count; i++)
        {
            if (HexToDecimal(text[i]) < 0)
            {
                return false;
            }
        }
        return true;
    }

    public static Color32 ParseColor32(string text, int offset)
    {
        // Only six digits are read and alpha is always 255 in this stub, where NGUI's ParseColor32
        // also reads alpha from two more digits.
        byte r = (byte)((HexToDecimal(text[offset]) << 4) | HexToDecimal(text[offset + 1]));
        byte g = (byte)((HexToDecimal(text[offset + 2]) << 4) | HexToDecimal(text[offset + 3]));
        byte b = (byte)((HexToDecimal(text[offset + 4]) << 4) | HexToDecimal(text[offset + 5]));
        return new Color32(r, g, b, 255);
    }

    // Reads the symbol that starts at text[index]; on success index moves past it.
    public static bool ParseSymbol(string text, ref int index, List<Color> colors, bool premultiply,
        ref int sub, ref bool bold, ref bool italic, ref bool underline, ref bool strike, ref bool ignoreColor)
    {
        int length = text.Length;
        if (index + 3 > length || text[index] != '[')
        {
            return false;
        }

        int close = text.IndexOf(']', index + 1);
        if (close < 0)
        {
            return false;
        }

        string tag = text.Substring(index + 1, close - index - 1);
        switch (tag)
        {
            // [-] leaves colors unchanged in this stub, where NGUI removes the last pushed color.
            case "-": break;
            case "b": bold = true; break;
            case "/b": bold = false; break;
            case "i": italic = true; break;
            case "/i": italic = false; break;
            case "u": underline = true; break;
            case "/u": underline = false; break;
            case "s": strike = true; break;
            case "/s": strike = false; break;
            case "c": ignoreColor = true; break;
            case "/c": ignoreColor = false; break;
            case "sub": sub = 1; break;
            case "/sub": sub = 0; break;
            case "sup": sub = 2; break;
            case "/sup": sub = 0; break;
            case "/url": break;
            default:
                if (tag.StartsWith("url="))
                {
                    break;
                }
                // The premultiply argument is not used in this stub, while NGUI applies it to the
                // pushed color.
                if ((tag.Length == 6 || tag.Length == 8) && IsHex(tag, 0, tag.Length))
                {
                    if (colors != null)
                    {
                        colors.Add(ParseColor32(tag, 0));
                    }
                    break;
                }
                return false;
        }

        index = close + 1;
        return true;
    }

    public static string StripSymbols(string text)
    {
        if (text == null)
        {
            return null;
        }

        int sub = 0;
        bool bold = false, italic = false, underline = false, strike = false, ignoreColor = false;
        for (int i = 0; i < text.Length;)
        {
            if (text[i] == '[')
            {
                int end = i;
                if (ParseSymbol(text, ref end, null, false, ref sub, ref bold, ref italic, ref underline, ref strike, ref ignoreColor))
                {
                    text = text.Remove(i, end - i);
                    continue;
                }
            }
            ++i;
        }
        return text;
    }
}
