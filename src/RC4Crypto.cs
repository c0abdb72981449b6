using System;
using System.Text;

/// <summary>
/// RC4 resource decryption and its hex helpers, which UrlManager calls only for encrypted resources.
/// Resource decryption is not part of this build (UrlManager.isEncryptUrl is false), so each throws.
/// </summary>
public class RC4Crypto
{
    public static string ConvertStringToHex(string str, Encoding encoding)
    {
        throw StringEncrypt.notInBuild();
    }

    public static string ConvertHexToString(string hex, Encoding encoding)
    {
        throw StringEncrypt.notInBuild();
    }

    public class RC4
    {
        public static byte[] EncryptEx(byte[] data, string key)
        {
            throw StringEncrypt.notInBuild();
        }

        public static byte[] DecryptEx(byte[] data, string key)
        {
            throw StringEncrypt.notInBuild();
        }
    }
}
