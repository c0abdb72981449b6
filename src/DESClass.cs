/*
 * Encrypts and decrypts with DES by pushing data through a CryptoStream over a MemoryStream, with
 * string overloads wrapping the byte versions. Text is encoded with Encoding.Default before
 * encryption and returned as Base64. Decryption reverses both steps, so both ends need the same
 * key, IV and default encoding. DESKey fills both key and IV from the ASCII bytes of one string.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class DESClass {
    //设置密钥Key
    public void DESKey(string str, out byte[] key, out byte[] iv) {
        //Key供DES加密、解密使用的密钥，必须由8个字符组成（64位）
        key = Encoding.ASCII.GetBytes(str); 

        //用来替换初始向量，也必须是8个字符。这步必须有，因为下面的加密算法内必须用到。
        iv = Encoding.ASCII.GetBytes(str);
    }

    /// <summary>
    /// DES加密字符串
    /// </summary>
    /// <param name="encryptStr">待加密的字符串</param>
    /// <param name="key">加密密钥,要求为8位</param>  
    /// <param name="iv">初始向量,要求为8位</param>  
    /// <returns>返回Base64编码的加密结果</returns>
    public string DESEncrypt(string encryptStr, byte[] key, byte[] iv) {     
        // Encoding.Default depends on the runtime, and DESDecrypt must decode with the same
        // encoding to get the text back.
        byte[] rgbKey = Encoding.Default.GetBytes(encryptStr);

        return Convert.ToBase64String(DESEncrypt(rgbKey, key, iv));                 
    }

    public byte[] DESEncrypt(byte[] encryptArr, byte[] key, byte[] iv) {
        //开启加密服务
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

        //创建流对象
        MemoryStream ms = new MemoryStream();

        //CreateEncryptor方法创建一个加密编码器，将key和iv传入进去
        CryptoStream cs = new CryptoStream(ms, DES.CreateEncryptor(key, iv), CryptoStreamMode.Write);

        //调用Write方法加密，encryptArr为要传入的数据，0是偏移量
        cs.Write(encryptArr, 0, encryptArr.Length);

        //调用FlushFinalBlock方法，将缓冲区的数据写入内存,这一步必须有
        cs.FlushFinalBlock();

        // ToArray is read only after FlushFinalBlock, so the padded last block is included. The
        // output is the input rounded up to the next multiple of 8 bytes: 5 bytes become 8, and 8
        // become 16.
        return ms.ToArray();
    }


    /// <summary>
    /// DES解密字符串
    /// </summary>
    /// <param name="decryptStr">待解密的Base64字符串</param>
    /// <param name="key">解密密钥,要求为8位,和加密密钥相同</param>
    /// <param name="iv">初始向量,和加密时相同</param>
    /// <returns>返回解密后的字符串</returns>
    public string DESDecrypt(string decryptStr, byte[] key, byte[] iv) {
        // Throws FormatException when the input is not valid Base64.
        byte[] rgbKey = Convert.FromBase64String(decryptStr);

        byte[] bytes = DESDecrypt(rgbKey, key, iv);

        return Encoding.Default.GetString(bytes);        
    }

    public byte[] DESDecrypt(byte[] decryptArr, byte[] key, byte[] iv) {
        //开启解密服务
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

        MemoryStream ms = new MemoryStream();

        //CreateDecryptor方法创建一个解密编码器，将key和iv传入进去
        CryptoStream cs = new CryptoStream(ms, DES.CreateDecryptor(key, iv), CryptoStreamMode.Write);

        cs.Write(decryptArr, 0, decryptArr.Length);

        // Strips the padding and throws CryptographicException when the final block's padding is
        // invalid, which a mismatched key or IV usually causes.
        cs.FlushFinalBlock();

        return ms.ToArray();

    }
}
