/*
 * Recursive descent over three levels: Compute calls ParseSum, ParseSum calls ParseProduct for
 * each operand, and ParseProduct calls ParseUnary. So * and / bind tighter than + and -, and each
 * level folds left to right: "8-2-1" gives 5. All parsers share one index passed by ref, and each
 * skips whitespace before a token. Errors arrive as FormatException, from a missing ')' or from
 * double.Parse.
 */
using System;
using System.Globalization;

/// <summary>
/// Evaluates the arithmetic of the skill description formulas: numbers, + - * /, unary minus and
/// parentheses, e.g. "3*10+5" gives 35. A formula it cannot read gives ok false and num 0.
/// </summary>
public static class ExpressionTool
{
    public struct ExprResult
    {
        public bool ok;
        public double num;
    }

    public static ExprResult Compute(string expr)
    {
        ExprResult result = new ExprResult();
        // A null formula becomes empty; the empty number scan then makes double.Parse throw, so
        // null gives ok false.
        if (expr == null)
        {
            expr = string.Empty;
        }
        int pos = 0;
        try
        {
            double value = ParseSum(expr, ref pos);
            SkipSpaces(expr, ref pos);
            // Text left after a full sum fails the formula: "3 4" stops before the 4, so pos stays
            // short of the length.
            if (pos == expr.Length)
            {
                result.ok = true;
                result.num = value;
            }
        }
        catch (FormatException)
        {
        }
        return result;
    }

    private static double ParseSum(string s, ref int pos)
    {
        double value = ParseProduct(s, ref pos);
        while (true)
        {
            SkipSpaces(s, ref pos);
            if (pos < s.Length && (s[pos] == '+' || s[pos] == '-'))
            {
                char op = s[pos++];
                double rhs = ParseProduct(s, ref pos);
                value = op == '+' ? value + rhs : value - rhs;
            }
            else
            {
                return value;
            }
        }
    }

    private static double ParseProduct(string s, ref int pos)
    {
        double value = ParseUnary(s, ref pos);
        while (true)
        {
            SkipSpaces(s, ref pos);
            if (pos < s.Length && (s[pos] == '*' || s[pos] == '/'))
            {
                char op = s[pos++];
                double rhs = ParseUnary(s, ref pos);
                // Dividing by zero does not throw for doubles: "1/0" gives infinity with ok true.
                value = op == '*' ? value * rhs : value / rhs;
            }
            else
            {
                return value;
            }
        }
    }

    private static double ParseUnary(string s, ref int pos)
    {
        SkipSpaces(s, ref pos);
        if (pos < s.Length && s[pos] == '-')
        {
            pos++;
            // The recursion lets signs stack: "--2" gives 2, and "-(1+2)" gives -3.
            return -ParseUnary(s, ref pos);
        }
        if (pos < s.Length && s[pos] == '(')
        {
            pos++;
            double value = ParseSum(s, ref pos);
            SkipSpaces(s, ref pos);
            if (pos >= s.Length || s[pos] != ')')
            {
                throw new FormatException("missing ) in " + s);
            }
            pos++;
            return value;
        }
        int start = pos;
        // Only digits and dots are scanned. A leading '+' scans nothing and throws, "1e3" leaves
        // "e3" unread, and "1.2.3" is scanned whole and rejected by double.Parse.
        while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.'))
        {
            pos++;
        }
        // The invariant culture keeps '.' as the decimal point whatever the device locale is.
        return double.Parse(s.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    private static void SkipSpaces(string s, ref int pos)
    {
        while (pos < s.Length && char.IsWhiteSpace(s[pos]))
        {
            pos++;
        }
    }
}
