/*
 * Encrypts and decrypts with Triple DES in ECB mode using PKCS7 padding. The string overloads take
 * and return UTF-8 text on the plain side and base64 on the cipher side, while the byte overloads
 * work on raw arrays. Key and IV arrive as base64 and are decoded on every call, and each call
 * resets the shared provider's settings first.
 */
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System;

public class TripleDESClass {
	SymmetricAlgorithm mCSP = new TripleDESCryptoServiceProvider();

	public string Encrypt(string encryptStr, string key, string iv) {
		mCSP.Mode = CipherMode.ECB;
		mCSP.Padding = PaddingMode.PKCS7;
		// The decoded key must be 16 or 24 bytes, or assigning it throws. ECB transforms each
		// 8-byte block on its own, so the IV does not change the output.
		mCSP.Key = Convert.FromBase64String(key);
		mCSP.IV = Convert.FromBase64String(iv);
		ICryptoTransform ct = mCSP.CreateEncryptor(mCSP.Key, mCSP.IV);
		byte[] byt = Encoding.UTF8.GetBytes(encryptStr);
		MemoryStream ms = new MemoryStream();
		CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
		cs.Write(byt, 0, byt.Length);
		// FlushFinalBlock writes the padded last block: 5 input bytes become 8 output bytes, and 8
		// input bytes become 16.
		cs.FlushFinalBlock();
		cs.Close();
		return Convert.ToBase64String(ms.ToArray());
	}
	public byte[] Encrypt(byte[] encryptArr, string key, string iv) {
		mCSP.Mode = CipherMode.ECB;
		mCSP.Padding = PaddingMode.PKCS7;
		mCSP.Key = Convert.FromBase64String(key);
		mCSP.IV = Convert.FromBase64String(iv);
		ICryptoTransform ct = mCSP.CreateEncryptor(mCSP.Key, mCSP.IV);
		MemoryStream ms = new MemoryStream();
		CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
		cs.Write(encryptArr, 0, encryptArr.Length);
		cs.FlushFinalBlock();
		cs.Close();
		return ms.ToArray();
	}
	public string Decrypt(string decryptStr, string key, string iv) {
		mCSP.Mode = CipherMode.ECB;
		mCSP.Padding = PaddingMode.PKCS7;
		mCSP.Key = Convert.FromBase64String(key);
		mCSP.IV = Convert.FromBase64String(iv);
		ICryptoTransform ct = mCSP.CreateDecryptor(mCSP.Key, mCSP.IV);
		byte[] byt = Convert.FromBase64String(decryptStr);
		MemoryStream ms = new MemoryStream();
		CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
		cs.Write(byt, 0, byt.Length);
		// On decryption FlushFinalBlock checks and strips the padding, so a wrong key or damaged
		// input usually throws here.
		cs.FlushFinalBlock();
		cs.Close();
		return Encoding.UTF8.GetString(ms.ToArray());
	}
	public byte[] Decrypt(byte[] decryptArr, string key, string iv) {
		mCSP.Mode = CipherMode.ECB;
		mCSP.Padding = PaddingMode.PKCS7;
		mCSP.Key = Convert.FromBase64String(key);
		mCSP.IV = Convert.FromBase64String(iv);
		ICryptoTransform ct = mCSP.CreateDecryptor(mCSP.Key, mCSP.IV);
		MemoryStream ms = new MemoryStream();
		CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
		cs.Write(decryptArr, 0, decryptArr.Length);
		cs.FlushFinalBlock();
		cs.Close();
		return ms.ToArray();
	}
}
