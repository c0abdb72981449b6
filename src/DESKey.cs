/*
 * Encrypts and decrypts byte arrays with DES in ECB mode and zero padding. setPassWord builds the
 * encryptor and decryptor once, and every later Encrypt or Decrypt call reuses them, so it must be
 * called first.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class DESKey
{
    private byte[] key;

    private byte[] iv;

    private ICryptoTransform ict1;

    private ICryptoTransform ict2;

    public void setPassWord(string sKey)
    {
        // The UTF-8 bytes of the string serve as both key and IV, so they must be exactly 8 bytes
        // or the DES Key setter throws.
        key = Encoding.UTF8.GetBytes(sKey);
        iv = Encoding.UTF8.GetBytes(sKey);
        DES des = new DESCryptoServiceProvider();
        des.Key = key;
        des.IV = iv;
        des.Padding = PaddingMode.Zeros;
        des.Mode = CipherMode.ECB;
        ict1 = des.CreateEncryptor();
        ict2 = des.CreateDecryptor();
    }

    public byte[] Encrypt(byte[] inputByteArray)
    {
        MemoryStream mStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(mStream, ict1, CryptoStreamMode.Write);
        cStream.Write(inputByteArray, 0, inputByteArray.Length);
        // FlushFinalBlock writes the last block, padded with zero bytes up to the 8-byte block
        // size.
        cStream.FlushFinalBlock();
        cStream.Close();
        byte[] result = mStream.ToArray();
        mStream.Close();
        return result;
    }

    public byte[] Decrypt(byte[] inputByteArray)
    {
        MemoryStream mStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(mStream, ict2, CryptoStreamMode.Write);
        cStream.Write(inputByteArray, 0, inputByteArray.Length);
        cStream.FlushFinalBlock();
        cStream.Close();
        byte[] result = mStream.ToArray();
        mStream.Close();
        return result;
    }
}
