using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using log4net;
using System.Reflection;


namespace EVTADOR.VIRTUi
{
	public class Cryptography
	{
		private byte[] m_initializationVector;
		private byte[] m_key;
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static SHA256Managed m_hashAlg = new SHA256Managed();

		public Cryptography(string password)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Cryptography");
			}
			try
			{
				CreateKeyAndVector(password, ref m_key, ref m_initializationVector);
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Cryptography");
				}
			}
		}

		private static string ConvertByteArrayToString(byte[] inputBytes)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ConvertByteArrayToString");
			}
			try
			{
				StringBuilder outputBytes = new StringBuilder(inputBytes.Length);
				for (int i = 0; i < inputBytes.Length; i++)
				{
					outputBytes.Append(inputBytes[i].ToString("X2"));
				}
				return outputBytes.ToString();
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ConvertByteArrayToString");
				}
			}
		}

		private void CreateKeyAndVector(string password, ref byte[] KeyOut, ref byte[] InitializationVectorOut)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering CreateKeyAndVector");
			}
			try
			{
				byte[] unicodePassword = System.Text.Encoding.Unicode.GetBytes(password);
				SHA256Managed sha256 = new SHA256Managed();

				// Key and InitializationVector need to be 128 bits, which is 16 bytes.  
				// The SHA256 : 256 bits, which is 32 bytes.
				// We'll use the first 16 bytes of the hash for the key, and the second 16 bytes for the initialization vector.

				// The byte array returned by ComputeHash is 32 bytes long
				byte[] hashedPassword = sha256.ComputeHash(unicodePassword);

				KeyOut = new byte[16];
				InitializationVectorOut = new byte[16];

				for(int i = 0; i < 16; i++)
				{
					KeyOut[i] = hashedPassword[i];
					InitializationVectorOut[i] = hashedPassword[i + 16];
				}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting CreateKeyAndVector");
				}
			}
		}

		public static string ComputeHash(string value)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ComputeHash");
			}
			try
			{
				lock (m_hashAlg) { return ConvertByteArrayToString(m_hashAlg.ComputeHash(new UnicodeEncoding().GetBytes(value))); }
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ComputeHash");
				}
			}
		}

		public string DecodeDecryptString(string encryptedAndEncodedData)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering DecodeDecryptString");
			}
			try
			{
				byte[] encryptedData = new byte[encryptedAndEncodedData.Length];
				encryptedData = Convert.FromBase64String(encryptedAndEncodedData);
				return System.Text.Encoding.Unicode.GetString(Decrypt(encryptedData));
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting DecodeDecryptString");
				}
			}
		}

		public byte[] Decrypt(byte[] encryptedData)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Decrypt");
			}
			try
			{
				//Create a MemoryStream that will hold the decrypted bytes
				MemoryStream ms = new MemoryStream();
				Rijndael alg = Rijndael.Create();

				//Create a CryptoStream that will decrypt the data into the MemoryStream
				using(CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(m_key, m_initializationVector), CryptoStreamMode.Write))
				{
					//Write the decrypted bytes into the MemoryStream through the CryptoStream
					cs.Write(encryptedData, 0, encryptedData.Length);
					cs.FlushFinalBlock();
					//Return the plaintext as a byte array
					return ms.ToArray();
				}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Decrypt");
				}
			}
		}

		public byte[] Encrypt(byte[] clearBytes)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering Encrypt");
			}
			try
			{
				//Create a MemoryStream that will hold the encrypted bytes
				MemoryStream ms = new MemoryStream();
				Rijndael alg = Rijndael.Create();

				//Create a CryptoStream that will encrypt the data into the MemoryStream
				using(CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(m_key, m_initializationVector), CryptoStreamMode.Write))
				{
					//Write the encrypted bytes into the MemoryStream through the CryptoStream
					cs.Write(clearBytes, 0, clearBytes.Length);
					cs.FlushFinalBlock();

					//Return the ciphertext as a byte array
					return ms.ToArray();
				}
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting Encrypt");
				}
			}
		}

		public string EncryptEncodeString(string clearText)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering EncryptEncodeString");
			}
			try
			{
				byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
				return Convert.ToBase64String(Encrypt(clearBytes));
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting EncryptEncodeString");
				}
			}
		}

		public CryptoStream WrapStreamForDecryption(Stream stream)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering WrapStreamForDecryption");
			}
			try
			{
				Rijndael alg = Rijndael.Create();
				return new CryptoStream(stream, alg.CreateDecryptor(m_key, m_initializationVector), CryptoStreamMode.Read);
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting WrapStreamForDecryption");
				}
			}
		}

		public CryptoStream WrapStreamForEncryption(Stream stream)
		{
			if(m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering WrapStreamForEncryption");
			}
			try
			{
				Rijndael alg = Rijndael.Create();
				return new CryptoStream(stream, alg.CreateEncryptor(m_key, m_initializationVector), CryptoStreamMode.Write);
			}
			finally
			{
				if(m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting WrapStreamForEncryption");
				}
			}
		}

	}
}
