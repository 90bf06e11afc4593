/*
 * Encrypts setting strings with DES and writes the cipher text as uppercase hex; Decrypt reverses
 * this. The one-argument overloads pass a fixed key, so text must be decrypted with the key it was
 * encrypted with.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace EVTADOR.Settings
{
	/// <summary>
	/// Encrypts and decrypts setting values, storing the cipher text as a hex string.
	/// </summary>
	internal class Encryption
	{
		public Encryption()
		{
		}
		public static string Encrypt( string pToEncrypt )
		{
			return Encrypt (pToEncrypt, "CHANGEME");
		}

		public static string Encrypt( string pToEncrypt, string sKey )
		{
			DESCryptoServiceProvider	des = new DESCryptoServiceProvider();
			byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);
			// The same key bytes serve as Key and IV, and DES needs 8 bytes for each, so sKey must
			// encode to exactly 8 ASCII characters.
			des.Key = Encoding.ASCII.GetBytes(sKey);
			des.IV = Encoding.ASCII.GetBytes(sKey);
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
			cs.Write(inputByteArray, 0, inputByteArray.Length);
			// Writes the final padded block; without it the last block would be missing from ms.
			cs.FlushFinalBlock();
			StringBuilder ret = new StringBuilder();
			foreach(byte b in ms.ToArray())
			{
				// Each byte becomes two hex digits, so 0x0A becomes "0A".
				ret.AppendFormat("{0:X2}", b);
			}
			return ret.ToString();
		}

		public static string Decrypt( string pToDecrypt )
		{
			return Decrypt( pToDecrypt, "CHANGEME" );
		}

		public static string Decrypt( string pToDecrypt, string sKey )
		{
			DESCryptoServiceProvider des = new DESCryptoServiceProvider();
			// Two hex characters per byte: 16 characters give 8 bytes, and an odd trailing
			// character is ignored.
			byte[] inputByteArray = new byte[pToDecrypt.Length/2];
			for( int x = 0; x < pToDecrypt.Length / 2; x++ )
			{
				int i = ( Convert.ToInt32(pToDecrypt.Substring( x * 2, 2 ), 16 ));
				inputByteArray[x] = (byte)i;
			}
			des.Key = Encoding.ASCII.GetBytes(sKey);
			des.IV  = Encoding.ASCII.GetBytes(sKey);
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write );
			cs.Write(inputByteArray, 0, inputByteArray.Length);
			cs.FlushFinalBlock();
			return Encoding.UTF8.GetString(ms.ToArray());
		}
	}
}
