using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Hash helpers; hashes are lower-case hex, as sent to the server (the config hashes).
/// </summary>
public static class CryptoUtils
{
    public static string Md5(byte[] bytes)
    {
        using (MD5 md5 = MD5.Create())
        {
            return ToHex(md5.ComputeHash(bytes));
        }
    }

    public static string ToHex(byte[] hash)
    {
        StringBuilder sb = new StringBuilder(hash.Length * 2);
        foreach (byte b in hash)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
