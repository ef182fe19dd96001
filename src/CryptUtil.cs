/*
 * MD5 digests as lowercase hex: of a text's UTF-8 bytes (message hashes) and of a file (the
 * update check compares them with the server's list).
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class CryptUtil
{
    public static string md5(string source)
    {
        using (MD5 md5 = MD5.Create())
        {
            return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(source)));
        }
    }

    public static string md5file(string file)
    {
        using (MD5 md5 = MD5.Create())
        using (FileStream stream = File.OpenRead(file))
        {
            return ToHex(md5.ComputeHash(stream));
        }
    }

    private static string ToHex(byte[] bytes)
    {
        StringBuilder sb = new StringBuilder(bytes.Length * 2);
        foreach (byte b in bytes)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
