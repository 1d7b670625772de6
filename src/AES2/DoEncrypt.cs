/*
 * Encrypts a string with Rijndael using a 256-bit key, a 256-bit block, CBC mode and zero padding,
 * and returns the ciphertext as Base64. The key and IV strings are used as their UTF-8 bytes, so
 * each must encode to exactly 32 bytes or the encryptor cannot be created.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AES2{
	internal class DoEncrypt
	{

		public DoEncrypt()
		{
		}
		
		public string DoEncryptRJ256(string prm_key, string prm_iv, string prm_text_to_encrypt)
		{    
			string sEncrypted = prm_text_to_encrypt;
			RijndaelManaged objRijndaelManaged = new RijndaelManaged();
			//-------------------------------------------------------------------
			// 実際はここでパディングモード、暗号モード、
			// キーサイズ、ブロックサイズも指定するべき
			//-------------------------------------------------------------------
			objRijndaelManaged.Padding = PaddingMode.Zeros;
			objRijndaelManaged.Mode = CipherMode.CBC;
			objRijndaelManaged.KeySize = 256;
			objRijndaelManaged.BlockSize = 256;

			byte[] byKey = Encoding.UTF8.GetBytes(prm_key);
			byte[] byIV = Encoding.UTF8.GetBytes(prm_iv);
			
			ICryptoTransform objICryptoTransform = objRijndaelManaged.CreateEncryptor(byKey, byIV);
			
			MemoryStream objMemoryStream = new MemoryStream();
			CryptoStream objCryptoStream = new CryptoStream(objMemoryStream, objICryptoTransform, CryptoStreamMode.Write);
			
			byte[] byTextToEncrypt = Encoding.UTF8.GetBytes(sEncrypted);
			
			objCryptoStream.Write(byTextToEncrypt, 0, byTextToEncrypt.Length);
			// Zero padding fills the last block with zero bytes. A 5-byte text therefore becomes
			// one 32-byte block, which Base64 turns into 44 characters.
			objCryptoStream.FlushFinalBlock();
			
			byte[] byEncrypted = objMemoryStream.ToArray();
			
			return(Convert.ToBase64String(byEncrypted));
			
		}


	}
}
