/*
 * Hashes a string with MD5 and returns the 16-byte digest as 32 lowercase hex characters with no
 * dashes.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

public class EncryptUtil
{
    public static string convertToMd5(string sourceStr)
    {
        MD5 md5Hash = new MD5CryptoServiceProvider();

        //md5加密
        byte[] source = System.Text.Encoding.Default.GetBytes(sourceStr);

        //Compute Hash code
        byte[] hash = md5Hash.ComputeHash(source);

        string destString = BitConverter.ToString(hash).Replace("-", "").ToLower();
        return destString;
    }   
}
