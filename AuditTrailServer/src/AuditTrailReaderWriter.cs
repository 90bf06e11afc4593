/*
 * Keeps the audit trail as an encrypted file in the per-user, per-assembly isolated store, next to
 * a digest file holding a SHA-384 hash of it. Each write appends encrypted lines and then rehashes
 * the whole file into the digest. Each read first recomputes that hash and compares it with the
 * stored one, and returns the entry text only on a match. The public members take m_fileLock, and
 * because Monitor locks are reentrant, the nested calls from ClearAuditTrail and
 * ReadAuditTrailContents into WriteAuditLine and ValidateAuditTrail run under the lock already
 * held.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using log4net;

namespace AuditTrailServer
{
	/// <summary>
	/// Summary description for AuditTrailReaderWriter.
	/// </summary>
	public class AuditTrailReaderWriter
	{
		private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		//Writes (queue thread) and reads/validations (remoting threads) must not overlap on the files.
		private static readonly object m_fileLock = new object();

		/// <summary>
		/// Empty Constructor.
		/// </summary>
		private AuditTrailReaderWriter()
		{
		}

		/// <summary>
		/// Hashes the raw encrypted bytes of the audit file, not the decrypted text, and returns
		/// the hash as Base64; it throws when the audit file is missing, which ValidateAuditTrail
		/// catches.
		/// </summary>
		private static string CalculateFileDigest()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering CalculateFileDigest");
			}

			try 
			{
				using(IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
				{
					using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(Constants.AUDIT_FILE, FileMode.Open, FileAccess.Read, isolatedStorageFile))
					{
						SHA384Managed hasher = new SHA384Managed();
						return Convert.ToBase64String(hasher.ComputeHash(isoStream));
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting CalculateFileDigest");
				}
			}
		}

		private static string ReadFileDigest()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ReadFileDigest");
			}

			try 
			{
				using(IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
				{
					// OpenOrCreate means a missing digest file is created empty and read as an
					// empty string rather than throwing.
					using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(Constants.DIGEST_FILE, FileMode.OpenOrCreate, FileAccess.Read, isolatedStorageFile))
					{
						using (StreamReader reader = new StreamReader(isoStream))
						{
							return reader.ReadToEnd();						
						}
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ReadFileDigest");
				}
			}
		}

		private static void WriteFileDigest(string hashValue)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering WriteFileDigest");
			}

			try 
			{
				using(IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
				{
					// OpenOrCreate does not truncate, so the write overwrites from the start; this
					// replaces the old digest fully because Base64 of a 48-byte SHA-384 hash is
					// always 64 characters.
					using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(Constants.DIGEST_FILE, FileMode.OpenOrCreate, FileAccess.Write, isolatedStorageFile))
					{
						using (StreamWriter writer = new StreamWriter(isoStream))
						{						
							writer.Write(hashValue);
							writer.Flush();
						}
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting WriteFileDigest");
				}
			}
		}

		/// <summary>
		/// Clears the audit trail file.
		/// </summary>
		public static void ClearAuditTrail()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ClearAuditTrail");
			}

			lock (m_fileLock)
			try 
			{
				using(IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
				{
					// Both files are removed together so the next write starts a fresh trail whose
					// digest matches from its first line.
					isolatedStorageFile.DeleteFile(Constants.AUDIT_FILE);
					isolatedStorageFile.DeleteFile(Constants.DIGEST_FILE);
				}

				// A null message writes only the start-of-trail header into the new file and
				// stores its digest.
				WriteAuditLine(null);
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ClearAuditTrail");
				}
			}
		}

		/// <summary>
		/// Reads the contents of the audit trail file.
		/// </summary>
		/// <returns>A string containing the contents of the contained in the audit trail file.</returns>
		public static string ReadAuditTrailContents()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ReadAuditTrailContents");
			}

			lock (m_fileLock)
			try 
			{
				if (ValidateAuditTrail())
				{
					using(IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
					{
						try 
						{
							using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(Constants.AUDIT_FILE, FileMode.Open, FileAccess.Read, isolatedStorageFile))
							{
								using (StreamReader reader = new StreamReader(isoStream))
								{
									string line;
									StringBuilder myBuilder = new StringBuilder();

									// Each stored line is one encrypted entry; decrypted entries
									// are joined with no separator because the formatted messages
									// already end in a newline that was encrypted with them.
									while ((line = reader.ReadLine()) != null)
									{
										myBuilder.Append(Encryption.Decrypt(line));
									}

									return myBuilder.ToString();
								}
							}
						}
						catch (FileNotFoundException)
						{
							//if the audit trail has no entries, create the file.
							WriteAuditLine(null);
							// With both files missing, validation passed on two empty hashes; once
							// the header is written the retry finds the file and returns just the
							// header.
							return ReadAuditTrailContents();
						}
					}
				}

				// Reached only when the stored and recomputed digests differ.
				return "Invalid Audit Trail. The digest appears to have been modified since it was last accessed.";
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ReadAuditTrailContents");
				}
			}
		}

		/// <summary>
		/// Checks to see if the audit trail file exists and validates it.
		/// </summary>
		/// <returns>A boolean reflecting the status of the file.</returns>
		public static bool ValidateAuditTrail()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ValidateAuditTrail");
			}

			lock (m_fileLock)
			try 
			{
				string oldHashValue = "";
				string newHashValue = "";

				try
				{
					oldHashValue = ReadFileDigest();
				}
				catch (Exception ex)
				{
					m_logger.Error(ex);
				}

				try
				{
					newHashValue = CalculateFileDigest();
				}
				catch (Exception ex)
				{
					m_logger.Error(ex);
				}

				// Example: with no audit file the calculation fails and stays empty, and a newly
				// created empty digest file also reads empty, so the two empty strings match and
				// the trail counts as valid; a failure on only one side leaves an empty string
				// against a real hash and gives false.
				if (string.Compare(oldHashValue, newHashValue,false) == 0)
				{
					return true;
				}

				return false;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ValidateAuditTrail");
				}
			}
		}

		/// <summary>
		/// Writes a line to the audit trail file.
		/// </summary>
		/// <param name="message">The message to write to the audit trail file, or null to only start a new one.</param>
		public static void WriteAuditLine(string message)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering WriteAuditLine");
			}

			lock (m_fileLock)
			try 
			{
				using(IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForAssembly())
				{
					// GetFileNames treats the name as a search pattern; an empty result means this
					// append creates the file, so the header goes in first.
					bool fileExists = (isolatedStorageFile.GetFileNames(Constants.AUDIT_FILE).GetLength(0) != 0);

					using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(Constants.AUDIT_FILE, FileMode.Append, FileAccess.Write, isolatedStorageFile))
					{
						using (StreamWriter writer = new StreamWriter(isoStream))
						{
							//if the file is being created, write the start of audit trail header.
							if (fileExists == false)
							{
								writer.WriteLine(Encryption.Encrypt(AuditTrailEntryFormatter.GetStartOfAuditTrailHeader()));
							}

							if (message != null)
							{
								Console.WriteLine(message);
								writer.WriteLine(Encryption.Encrypt(message));
							}
							writer.Flush();
						}
					}
				}
			
				// The digest is taken only after the using blocks have closed the stream, so the
				// hash covers the bytes just appended; later reads compare against this value.
				WriteFileDigest(CalculateFileDigest());
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting WriteAuditLine");
				}
			}
		}
	}
}
