using System;
using System.IO;
using System.Text;

/// <summary>
/// Checks a downloaded text file's signature block: everything before the line
/// "-----BEGIN ELEMENT SIGNATURE-----" is the content, the next line the MD5 of that content.
/// A file without the block, or with a block that does not match, fails.
/// </summary>
public class UESignature
{
    private const string SIGNATURE_BEGIN = "-----BEGIN ELEMENT SIGNATURE-----\n";

    public static bool VerifyFile(string path)
    {
        if (!File.Exists(path))
            return false;

        string text;
        try
        {
            text = File.ReadAllText(path, Encoding.UTF8);
        }
        catch (Exception e)
        {
            BelraVex.UELogMan.LogError("VerifyFile error: " + e.Message, BelraVex.LoggerFile.LF_DEFAULT);
            return false;
        }

        int index = text.IndexOf(SIGNATURE_BEGIN, StringComparison.Ordinal);
        if (index < 0)
            return false;

        string content = text.Substring(0, index);
        string sign = text.Substring(index + SIGNATURE_BEGIN.Length).Trim();
        return string.Equals(UESysUtil.GetMD5Str(content), sign, StringComparison.OrdinalIgnoreCase);
    }
}
