using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts and decrypts the stored uuid, high score and name: Rijndael with a 256-bit key and
/// block, CBC and zero padding. The encryption itself is AES2.DoEncrypt's.
/// </summary>
public class AES : MonoBehaviour {

	public string EncryptRJ256(string prm_key, string prm_iv, string prm_text_to_encrypt) {
		return new AES2.DoEncrypt().DoEncryptRJ256(prm_key, prm_iv, prm_text_to_encrypt);
	}

	/// <summary>
	/// The padding zeros are dropped, so an empty string gives string.Empty.
	/// </summary>
	public string DecryptRJ256(string prm_key, string prm_iv, string prm_text_to_decrypt) {
		RijndaelManaged objRijndaelManaged = new RijndaelManaged();
		objRijndaelManaged.Padding = PaddingMode.Zeros;
		objRijndaelManaged.Mode = CipherMode.CBC;
		objRijndaelManaged.KeySize = 256;
		objRijndaelManaged.BlockSize = 256;

		byte[] byKey = Encoding.UTF8.GetBytes(prm_key);
		byte[] byIV = Encoding.UTF8.GetBytes(prm_iv);

		ICryptoTransform objICryptoTransform = objRijndaelManaged.CreateDecryptor(byKey, byIV);

		byte[] byEncrypted = Convert.FromBase64String(prm_text_to_decrypt);
		byte[] byDecrypted = objICryptoTransform.TransformFinalBlock(byEncrypted, 0, byEncrypted.Length);

		return Encoding.UTF8.GetString(byDecrypted).TrimEnd('\0');
	}
}
