using System;

/// <summary>
/// String encryption of resource texts, which UrlManager calls only for encrypted resources.
/// Resource decryption is not part of this build, so each throws.
/// </summary>
public class StringEncrypt
{
    public static string Encrypt(string content, string key)
    {
        throw notInBuild();
    }

    public static string Decrypt(string content, string key)
    {
        throw notInBuild();
    }

    internal static NotSupportedException notInBuild()
    {
        return new NotSupportedException("resource decryption is not part of this build");
    }
}
