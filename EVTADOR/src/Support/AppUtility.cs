using System;
using System.Reflection;
using System.Text;
using System.IO;
using EVTADOR.Win32;

namespace EVTADOR.Support
{
	/// <summary>
	/// The AppUtility class provides static members for commonly used
	/// application services - paths, names and assembly versions.
	/// </summary>
	public sealed class AppUtility
	{
		#region Constructors
		/// <summary>
		/// AppUtility class may not be constructed so provide a 
		/// closed constructor.
		/// </summary>
		private AppUtility() 
		{
		}
		#endregion //Constructors

		#region Properties
		/// <summary>
		/// Readonly property that returns the path to the currently
		/// loaded executable.
		/// </summary>
		public static String AppPath
		{
			get
			{
				// Get the path to the Executing Assembly...
				Assembly callingAssembly = Assembly.GetCallingAssembly();
				// GetCallingAssembly gives the assembly that called this getter, not this library.
				// Location is cut at its last backslash, e.g. "C:\App\Tool.exe" becomes "C:\App\".
				String results = callingAssembly.Location.Substring( 0, 
                    callingAssembly.Location.LastIndexOf( "\\" ) );
				return AddFinalSlash(results);
			}
		}

		/// <summary>
		/// Readonly property that returns the name of the currently executing
		/// assembly.
		/// </summary>
		public static String AppName
		{
			get 
			{
				// The name is the simple name of the calling assembly, without version or culture.
				AssemblyName assemblyName = Assembly.GetCallingAssembly().GetName();
				return assemblyName.Name;
			}
		}

		/// <summary>
		/// Readonly property that returns the current version information of
		/// the currently executing assembly.
		/// </summary>
		public static String AppVersion
		{
			get
			{
				StringBuilder data = new StringBuilder();
				AssemblyName assemblyName = Assembly.GetCallingAssembly().GetName();
				data.Append(assemblyName.Version.Major);
				data.Append(".");
				data.Append(assemblyName.Version.Minor);
				data.Append(".");
				data.Append(assemblyName.Version.Build);
				data.Append(".");
				data.Append(assemblyName.Version.Revision);
				return data.ToString();
			}
		}

		/// <summary>
		/// Returns the current version of the assembly file currently
		/// containing the passed-in type.
		/// </summary>
		/// <param name="typeName">Type in the Assembly to be versioned.</param>
		/// <returns>String containing the assembly version.</returns>
		public static String GetAssemblyVersion( Type typeName )
		{
			StringBuilder data = new StringBuilder();
			// This reads the version of the assembly that defines typeName, which may differ from
			// the calling assembly.
			AssemblyName assemblyName = Assembly.GetAssembly(typeName).GetName();
			data.Append(assemblyName.Version.Major);
			data.Append(".");
			data.Append(assemblyName.Version.Minor);
			data.Append(".");
			data.Append(assemblyName.Version.Build);
			data.Append(".");
			data.Append(assemblyName.Version.Revision);
			return data.ToString();
		}

		/// <summary>
		/// Returns the current version of the assembly file at the
		/// indicated location.
		/// </summary>
		/// <param name="assemblyName">The name of the assembly to be
		/// versioned, such as "assembly.dll".</param>
		/// <param name="assemblyPath">The path to the assembly, such
		/// as "c:\dev\version2"</param>
		/// <returns>String containing the assembly version.</returns>
		public static String GetAssemblyVersion( String assemblyName, String assemblyPath )
		{
			StringBuilder data = new StringBuilder();
			// LoadFrom loads the file into the current application domain, and it stays loaded
			// after the version is read.
			Assembly lAssembly = Assembly.LoadFrom(Path.Combine(assemblyPath, assemblyName));
			AssemblyName lAssemblyName = lAssembly.GetName();
			data.Append(lAssemblyName.Version.Major);
			data.Append(".");
			data.Append(lAssemblyName.Version.Minor);
			data.Append(".");
			data.Append(lAssemblyName.Version.Build);
			data.Append(".");
			data.Append(lAssemblyName.Version.Revision);
			return data.ToString();
		}

        /// <summary>
        /// This method is no longer supported.  By default, .NET uses late binding for loading assemblies. 
        /// So in general we need not call Assembly.LoadWithPartialName in any of our applications
        /// </summary>
        /// <param name="partialName"></param>
        /// <returns></returns>
        [Obsolete]
		public static String GetAssemblyVersion( String partialName ) 
		{
			StringBuilder data = new StringBuilder();
			Assembly lAssembly = Assembly.LoadWithPartialName(partialName);
			// When no assembly matches the partial name, "Unknown Version" is returned instead of
			// throwing.
			if (lAssembly != null) 
			{
				AssemblyName lAssemblyName = lAssembly.GetName(); 
				data.Append(lAssemblyName.Version.Major);
				data.Append(".");
				data.Append(lAssemblyName.Version.Minor);
				data.Append(".");
				data.Append(lAssemblyName.Version.Build);
				data.Append(".");
				data.Append(lAssemblyName.Version.Revision);
				return data.ToString();
			}
			return "Unknown Version";
		}

		/// <summary>
		/// Returns the version held by the passed-in assembly name.
		/// </summary>
		/// <param name="assemblyName"></param>
		/// <returns></returns>
		public static String GetAssemblyVersion( AssemblyName assemblyName ) 
		{
			StringBuilder data = new StringBuilder();

			// A null name gives "Unknown Version" rather than an exception.
			if (assemblyName != null) 
			{
				data.Append(assemblyName.Version.Major);
				data.Append(".");
				data.Append(assemblyName.Version.Minor);
				data.Append(".");
				data.Append(assemblyName.Version.Build);
				data.Append(".");
				data.Append(assemblyName.Version.Revision);
				return data.ToString();
			}
			return "Unknown Version";
		}

		/// <summary>
		/// Returns the path/name of the currently executing application.
		/// </summary>
		public static String AppExeName
		{
			get
			{
				// This is the full path including the file name, e.g. "C:\App\Tool.exe".
				return Assembly.GetCallingAssembly().Location;
			}
		}
		#endregion //Properties

		#region Public Methods
		/// <summary>
		/// Adds a "\" to the indicated data.
		/// </summary>
		/// <param name="data">Data that should have a final "\" added to it.</param>
		/// <returns>String with data and a final "\".</returns>
		public static String AddFinalSlash( String data )
		{
            // Only a backslash counts as final, so "C:\App/" becomes "C:\App/\". A null input
            // throws.
            if (!data.EndsWith("\\"))
            {
                data += "\\";
                return data;
            }
            return data;
		}
		#endregion //Public Methods
	}
}
