/*
 * Wraps AES encryption and decryption of strings and bytes as Base64 text, plus helpers that build
 * flat JSON objects and random character strings. randomKeyAndEncryContent draws a 16-character
 * key, encrypts with it, and wraps the ciphertext between the key's two halves.
 * getDecryptPhpContent strips those halves off again and decrypts with them. The byte-level
 * AesEncrypt and AesDecrypt cache one ICryptoTransform per mode, padding and key combination in
 * two static dictionaries, so later calls with the same combination reuse it.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System;
using System.Collections.Generic;

public class AESClass
{
    /// <summary>
    /// Default alphabet for getRandomChats; every character in it is one byte in UTF-8, so a
    /// 16-character key drawn from it becomes a 16-byte AES key.
    /// </summary>
    private static string randomStr = "0123456789QWERTYUIOPASDFGHJKLZXCVBNMqwertyuiopasdfghjklzxcvbnm";
    public static string randomKeyAndEncryContent(string content)
    {
        if(string.IsNullOrEmpty(content)) {return "";}
		// Two 8-character halves make a 16-byte key, which AES takes as a 128-bit key.
		string fkey = getRandomChats(8, randomStr) + getRandomChats(8, randomStr);
        content = AesEncrypt(content, fkey, CipherMode.ECB, PaddingMode.PKCS7);
        // The output is key prefix, then Base64 ciphertext, then key suffix. For "abc" the 3 bytes
        // pad to one 16-byte block, which Base64 writes as 24 characters, so the result is 8+24+8
        // = 40 characters.
        content = fkey.Substring(0, 8) + content + fkey.Substring(8);
        return content;
    }

	public static string getDecryptPhpContent (string content) 
	{
        if (string.IsNullOrEmpty(content)) { return ""; }
        int clen = content.Length;
		// A string of 16 characters or fewer cannot hold both key halves plus ciphertext, so it is
		// returned unchanged.
		if (clen <= 16)
		{
            return content;
		}
        string sKey1 = content.Substring(0, 8);
        string sKey2 = content.Substring(clen - 8, 8);
        string encryContent = content.Substring(8, clen - 16);
        try
        {
            // Bad Base64 makes FromBase64String throw. A failed decrypt returns null from the byte
            // overload, and Encoding.GetString then throws on that null. Both cases land in the
            // catch below.
            encryContent = AesDecrypt(encryContent, sKey1 + sKey2, CipherMode.ECB, PaddingMode.PKCS7);
        }
        catch
        {
            // On any failure the caller gets the full original input back, key halves included,
            // rather than an exception.
            encryContent = content;
        }
		return encryContent;
	}

	public static string decodeSdkStrToJson (string str) 
	{
		StringBuilder json = new StringBuilder();
		json.Append("{");
		// Expects a query-style string such as "a=1&b=x=y". Each item splits at its first '=',
		// giving {"a":"1","b":"x=y"}. Every item must contain '=' or Substring throws, and keys
		// and values are copied verbatim as JSON strings.
		string[] arr = str.Split('&');
		int len = arr.Length;
		for (int i = 0; i < len; i++) 
		{
			int index = arr[i].IndexOf('=');
			json.Append("\"" + arr[i].Substring(0, index) + "\":\"" + arr[i].Substring(index + 1) + "\"" + (i < len-1 ? "," : ""));
		}
		json.Append("}");
		return json.ToString();
	}

    public static string decodeSdkStrToJson(Dictionary<string, string> dic)
    {
        StringBuilder json = new StringBuilder();
        json.Append("{");
        if (dic != null && dic.Keys.Count > 0)
        {
            // len counts down the remaining keys, so a comma follows every pair except the last; a
            // null or empty dictionary yields "{}".
            int len = dic.Keys.Count;
            foreach (string key in dic.Keys)
            {
                len--;
                if (len > 0)
                {
                    json.Append("\"" + key + "\":\"" + dic[key] + "\",");
                }
                else
                {
                    json.Append("\"" + key + "\":\"" + dic[key] + "\"");
                }
            }
        }
        json.Append("}");
        return json.ToString();
    }

    public static string getRandomChats(int num, string priStr="")
    {
        // A null or empty alphabet falls back to randomStr; a num of 0 or less returns an empty
        // string.
        if (string.IsNullOrEmpty(priStr))
        {
            priStr = randomStr;
        }
        string str = "";
        int max = priStr.Length - 1;
        for (int i = 0; i < num; i++)
        {
            int aa = UnityEngine.Random.Range(0, max);
            str += priStr[aa].ToString();
        }
        return str;
    }


    /// <summary>  
    /// AES 加密  
    /// </summary>  
    /// <param name="str">待加密的字符串</param>  
    /// <param name="key">密钥,可以为 32/24/16 Byte</param>  
    /// <param name="mode">加密的模式</param>  
    /// <param name="pad">填充方式</param>  
    public static string AesEncrypt(string str, string key, CipherMode mode = CipherMode.ECB, PaddingMode pad = PaddingMode.PKCS7)
    {

        if (string.IsNullOrEmpty(str))
        {
            // Empty input returns null rather than an empty string.
            return null;
        }
        Byte[] toEncryptArray = Encoding.UTF8.GetBytes(str);

        Byte[] resultArray = AesEncrypt(toEncryptArray, key, mode, pad);
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    /// <summary>  
    ///   AES 加密  
    /// </summary>  
    /// <param name="toEncryptArray">待加密的字节</param>  
    /// <param name="key">密钥,可以为 32/24/16 Byte</param>  
    /// <param name="mode">加密的模式</param>  
    /// <param name="pad">填充方式</param>  
    public static byte[] AesEncrypt(byte[] toEncryptArray, string key, CipherMode mode = CipherMode.ECB, PaddingMode pad = PaddingMode.PKCS7)
    {
        if (toEncryptArray == null || toEncryptArray.Length == 0)
        {
            return null;
        }

        // The cache key joins mode, padding and key text. Each distinct combination builds its
        // RijndaelManaged transform once and keeps it in rmEnDic for the life of the process.
        string cacheKey = mode.ToString() + ":" + pad.ToString() + ":" + key;
        if (!rmEnDic.ContainsKey(cacheKey))
        {
            RijndaelManaged rm = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = mode,
                Padding = pad,
            };
            // Only the encryptor is kept. Setting Key above throws if the key's UTF-8 length is
            // not a valid AES key size.
            rmEnDic[cacheKey] = rm.CreateEncryptor();

        }
        byte[] resultArray = rmEnDic[cacheKey].TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return resultArray;


    }

    /// <summary>  
    ///   AES 解密  
    /// </summary>  
    /// <param name="str">待解密的字符串</param>  
    /// <param name="key">密钥,可以为 32/24/16 Byte</param>  
    /// <param name="mode">加密的模式</param>  
    /// <param name="pad">填充方式</param>  
    public static string AesDecrypt(string str, string key, CipherMode mode = CipherMode.ECB, PaddingMode pad = PaddingMode.PKCS7)
    {

        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        // FromBase64String throws FormatException on invalid Base64, and this method does not
        // catch it.
        Byte[] toEncryptArray = Convert.FromBase64String(str);

        Byte[] resultArray = AesDecrypt(toEncryptArray, key, mode, pad);
        // If the byte overload returned null after a failure, GetString throws
        // ArgumentNullException here.
        return Encoding.UTF8.GetString(resultArray);
    }



    // 解密
    public static byte[] AesDecrypt(byte[] toEncryptArray, string key, CipherMode mode = CipherMode.ECB, PaddingMode pad = PaddingMode.PKCS7)
    {
        if (toEncryptArray == null || toEncryptArray.Length == 0)
        {
            return null;
        }

        // Uses the same cache-key scheme as encryption but a separate dictionary, because the
        // encryptor and decryptor for one key are different transforms.
        string cacheKey = mode.ToString() + ":" + pad.ToString() + ":" + key;
        if (!rmDeDic.ContainsKey(cacheKey))
        {

            RijndaelManaged rm = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = mode,
                Padding = pad,
            };
            rmDeDic[cacheKey] = rm.CreateDecryptor();


        }
        ICryptoTransform transfrom = rmDeDic[cacheKey];


        byte[] resultArray = null;
        try
        {
            resultArray = transfrom.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        }
        catch (System.Exception error)
        {
            // The failure branch reuses cacheKey to build a comma-separated list of the input
            // bytes, so {1, 255} becomes "1,255,". It logs that list with the error and leaves
            // resultArray null.
            cacheKey = "";
            for (int i = 0; i < toEncryptArray.Length; i++)
            {
                cacheKey += toEncryptArray[i].ToString() + ",";
            }
            LogManager.getInstance().showLog(error.Message + "\nDe fail: " + cacheKey);
        }

        return resultArray;
    }

    /// <summary>
    /// Static caches shared by all callers and keyed by "mode:padding:key"; no code here ever
    /// removes an entry.
    /// </summary>
    private static Dictionary<string, ICryptoTransform> rmEnDic = new Dictionary<string, ICryptoTransform>();
    private static Dictionary<string, ICryptoTransform> rmDeDic = new Dictionary<string, ICryptoTransform>();
}
