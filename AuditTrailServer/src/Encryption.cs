/*
 * Turns audit lines into uppercase hex text of their DES-encrypted UTF-8 bytes and back, so each
 * encrypted entry fits on one line of the audit file. The one-argument overloads pass a fixed
 * built-in key to the two-argument ones, and Decrypt reverses Encrypt only when given the same
 * key.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

using log4net;

namespace AuditTrailServer
{
	/// <summary>
	/// Summary description for Encryption.
	/// </summary>
	internal class Encryption
	{
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public static string Decrypt(string pToDecrypt)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Decrypt");
			}

			try 
			{
				return Decrypt(pToDecrypt, "changeme");
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Decrypt");
				}
			}
		}

		public static string Decrypt(string pToDecrypt, string sKey)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Decrypt");
			}

			try 
			{
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				// Every two hex characters become one byte, so "0A1F" gives 0x0A and 0x1F; an odd
				// final character is dropped by the integer division.
				byte[] inputByteArray = new byte[pToDecrypt.Length/2];

				for (int x = 0; x < pToDecrypt.Length/2; x++)
				{
					int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
					inputByteArray[x] = (byte)i;
				}

				//Key Must Be 8 Characters Long

				des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
				// The key string supplies both key and IV, so both directions derive identical
				// values from it; DES needs exactly 8 bytes, hence 8 ASCII characters.
				des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
			
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);

				cs.Write(inputByteArray, 0, inputByteArray.Length);
				// FlushFinalBlock processes the last block and strips the padding; input that is
				// not whole 8-byte blocks, or padding that does not check out under the given key,
				// makes it throw.
				cs.FlushFinalBlock();

				StringBuilder ret = new StringBuilder();

				byte[] decryptedByteArray = ms.ToArray();

				ret.Append(Encoding.UTF8.GetString(decryptedByteArray));

				return ret.ToString();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Decrypt");
				}
			}
		}

		public static string Encrypt(string pToEncrypt, string sKey)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Encrypt");
			}

			try 
			{
				DESCryptoServiceProvider des = new DESCryptoServiceProvider();
				byte[] inputByteArray = Encoding.UTF8.GetBytes(pToEncrypt);

				//Key Must Be 8 Characters Long

				des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
				des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
				MemoryStream ms = new MemoryStream();
				CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);

				cs.Write(inputByteArray, 0, inputByteArray.Length);
				// With the default PKCS7 padding the output rounds up to whole 8-byte blocks: a
				// 5-byte message becomes 8 bytes, and an 8-byte message gains a full extra block
				// for 16 bytes.
				cs.FlushFinalBlock();

				StringBuilder ret = new StringBuilder();

				byte[] encryptedByteArray = ms.ToArray();
				foreach(byte b in encryptedByteArray)
				{
					// Two uppercase hex digits per byte, so 8 encrypted bytes become 16
					// characters, the form Decrypt parses back.
					ret.AppendFormat("{0:X2}", b);
				}

				return ret.ToString();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Encrypt");
				}
			}
		}

		public static string Encrypt(string pToEncrypt)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Encrypt");
			}

			try 
			{
				return Encrypt(pToEncrypt, "changeme");
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Encrypt");
				}
			}
		}   		
	}
}
