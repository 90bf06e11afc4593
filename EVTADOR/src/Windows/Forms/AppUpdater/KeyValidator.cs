using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace EVTADOR.Windows.Forms.AppUpdater
{
    /// <summary>
    /// Key validator class. Handles the reading of, and comparing of public keys. 
    /// 
    /// Of course, due an interesting trait on background worker threads and public key access, we found it necessary to implement
    /// an object that inherited from MarshalByRefObject to enable as-is access through the custom AppDomain reference we've implemented
    /// and we need access to in processing methods.
    /// </summary>
    public class KeyValidator : MarshalByRefObject
	{
		/// <summary>
		/// Parameterless constructor (needed for <c>CreateInstanceFromAndUnwrap()</c> call).
		/// </summary>
		public KeyValidator()
		{
		}

		/// <summary>
		/// Validate a given module against a list of keys and exceptions.
		/// </summary>
		/// <param name="assemblyLocation">The location of the module.</param>
		/// <param name="keyList">The array of public keys to validate against.</param>
		/// <param name="ExceptionList">Any assemblies that are to be excluded from this check.</param>
		public bool Validate(string assemblyLocation, byte[][] keyList, string[] ExceptionList)
		{
			// Any failure, such as a missing file, a file that is not an assembly, or a null key
			// list, makes the check return false instead of throwing.
			try
			{
				// check for exception
				if(IsException(assemblyLocation,ExceptionList))
				{
					// Listed files pass without being loaded or having their key read.
					return true;
				}
				else
				{
					// LoadFrom loads the file into the current AppDomain. An unsigned assembly
					// yields a zero-length key, which fails against any key of a different length.
					return CompareKeys(Assembly.LoadFrom(assemblyLocation).GetName().GetPublicKey(), keyList);
				}
			} 
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Checks that the provided assembly file path is one of the exceptions provided.
		/// </summary>
		/// <param name="FilePath">The path to the module to check for exception.</param>
		/// <param name="ExceptionList">The list of exceptions to compare to.</param>
		/// <returns><c>true</c> if the file name is in the exception list, <c>false</c> otherwise.</returns>
		public static bool IsException(string FilePath, string[] ExceptionList)
		{
			// A null list means there are no exceptions.
			if(ExceptionList==null) return false;

			foreach(string s in ExceptionList)
			{
				// Only the file name is compared, case-insensitively under a fixed culture, so
				// "Tool.DLL" in any folder matches an entry "tool.dll".
				if( Path.GetFileName(FilePath).ToLower(new CultureInfo("en-US"))==s.ToLower(new CultureInfo("en-US")) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Compare an assembly key to the list of keys given. Returns <c>true</c> if a match found.
		/// </summary>
		/// <param name="assemblyKey">The public key read from an assembly.</param>
		/// <param name="validKeys">The array of keys to compare against.</param>
		/// <returns><c>true</c> if a match was found, <c>false</c> otherwise.</returns>
		public static bool CompareKeys(byte[] assemblyKey, byte[][] validKeys)
		{
			try
			{
				// A null list or a null assembly key throws inside the loop and is reported here
				// as no match.
				foreach(byte[] k in validKeys)
				{
					if(KeysEqual(k, assemblyKey))
					{
						return true;
					}
				}

				return false;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Compares two keys byte for byte.
		/// </summary>
		private static bool KeysEqual(byte[] a, byte[] b)
		{
			// Keys of different lengths never match. Otherwise bytes are compared in order,
			// stopping at the first difference. For example, two 160-byte keys that differ only at
			// index 3 return false after four comparisons.
			if(a.Length != b.Length) return false;
			for(int i = 0; i < a.Length; i++)
			{
				if(a[i] != b[i]) return false;
			}
			return true;
		}
	}
}
