using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class UESysUtil
{
    /// <summary>
    /// The MD5 of a file's bytes as 32 lower-case hex digits.
    /// </summary>
    public static string GetMD5Str(Stream stream)
    {
        using (MD5 md5 = MD5.Create())
        {
            return ToHex(md5.ComputeHash(stream));
        }
    }

    /// <summary>
    /// The MD5 of a text's UTF-8 bytes as 32 lower-case hex digits.
    /// </summary>
    public static string GetMD5Str(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text != null ? text : string.Empty)));
        }
    }

    /// <summary>
    /// The 16-byte digest of a text's UTF-8 bytes in Base64, the form the server list's
    /// addresses are compared in.
    /// </summary>
    public static string Encrypt(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            return Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(text != null ? text : string.Empty)));
        }
    }

    private static string ToHex(byte[] bytes)
    {
        StringBuilder sb = new StringBuilder(bytes.Length * 2);
        for (int i = 0; i < bytes.Length; i++)
        {
            sb.Append(bytes[i].ToString("x2"));
        }
        return sb.ToString();
    }
}
