using System;
using System.Runtime.InteropServices;
using System.Text;

namespace EVTADOR.Support
{
	/// <summary>
	/// The VolumeInformation class provides static members that indicate
	/// the disk volume to which a file belongs.
	/// </summary>
	public sealed class VolumeInformation
	{
		#region External Methods
		/// <summary>
		/// Used to retrieve the volume serial number, useful for generating unique id's.
		/// </summary>
		/// <param name="rootPathName">Root path to the drive - "C:\"</param>
		/// <param name="volumeNameBuffer">String buffer to where the volume name will go.</param>
		/// <param name="volumeNameSize">Size of the String buffer to hold the volume name.</param>
		/// <param name="volumeSerialNumber">Uint where the serial number will be returned.</param>
		/// <param name="maximumComponentLength">Max component length such as file or directry.</param>
        /// <param name="fileSystemFlags">Flags returned from the api indicate what this filesytem supports.</param>
		/// <param name="fileSystemNameBuffer">Buffer to where the filesytem name will be returned.</param>
		/// <param name="fileSystemNameSize">Size of the file system name buffer.</param>
		/// <returns>Returns false if the information was not retrieved for the requested volume.</returns>
		[DllImport("kernel32.dll", EntryPoint="GetVolumeInformation", CharSet=CharSet.Auto,
			      SetLastError=true) ]
        private static extern bool GetVolumeInformation( string			rootPathName, 
														 [Out] StringBuilder	volumeNameBuffer, 
				                                         int			volumeNameSize,
														 out UInt32		volumeSerialNumber, 
				                                         out UInt32		maximumComponentLength, 
				                                         out UInt32		fileSystemFlags,
														 [Out] StringBuilder	fileSystemNameBuffer, 
				                                         int			fileSystemNameSize );
		#endregion //External Methods

		/// <summary>
		/// The constructor is private because the class offers only static members.
		/// </summary>
		private VolumeInformation() {}

		#region Private Methods
		/// <summary>
		/// Internal (unsigned) method that informs the caller of the requested
		/// volume information - wrapper for the GetVolumeInformation method.
		/// </summary>
		/// <param name="rootPath">Root path of the volume whose information is requested.</param>
		/// <param name="volumeName">Returned volume name string.</param>
		/// <param name="volumeSerial">Returned volume serial number.</param>
		/// <param name="maxComponentLength">Returned max length of a component such as a file or directory.</param>
		/// <param name="fileSystemFlags">Returned flags indicating which features the file system the volume is on supports.</param>
		/// <param name="fileSystemName">Returned name of the file system.</param>
		/// <returns>Last error code as received from GetLastWin32Error.</returns>
		private static int GetVolumeInfo(string    rootPath, 
										 out string   volumeName, 
										 out uint volumeSerial, 
										 out uint maxComponentLength, 
										 out uint   fileSystemFlags,
										 out string   fileSystemName)
		{
			// Both buffers hold 260 characters, and their Capacity is the size passed to the API.
			StringBuilder szDrive = new StringBuilder(260);
			StringBuilder szSysName = new StringBuilder(260);
	
			int retVal = 0;

			// rootPath must end with a backslash, e.g. "C:\". With CharSet.Auto, the buffer sizes
			// are counted in characters.
			if (!GetVolumeInformation(rootPath, szDrive, szDrive.Capacity, out volumeSerial, 
						out maxComponentLength, out fileSystemFlags, szSysName, szSysName.Capacity)) 
			{
				// SetLastError=true keeps the error code, which must be read right after the call
				// before any other API call.
				retVal = Marshal.GetLastWin32Error();
			}

			// The strings are taken from the buffers even when the call failed.
			fileSystemName = szSysName.ToString();
			volumeName     = szDrive.ToString();
			return retVal;
		}
		#endregion //Private Methods

		#region Public Methods
		/// <summary>
		/// Publicly-available method that gets the requested volume 
		/// information; wrapper for the GetVolumeInformation method.
		/// </summary>
		/// <param name="rootPath">Root path of the volume whose information is requested.</param>
		/// <param name="volumeName">Returned volume name string.</param>
		/// <param name="volumeSerial">Returned volume serial number.</param>
		/// <param name="maxComponentLength">Returned max length of a component such as a file or directory.</param>
		/// <param name="fileSystemFlags">Returned flags indicating which features the file system the volume is on supports.</param>
		/// <param name="fileSystemName">Returned name of the file system.</param>
		/// <returns>Last error code as received from GetLastWin32Error.</returns>
		public static int GetVolumeInfo(string    rootPath, 
										 out string   volumeName, 
										 out long    volumeSerial, 
										 out long    maxComponentLength, 
										 out long    fileSystemFlags,
										 out string   fileSystemName)
		{
			UInt32 volSerial;
			UInt32 maxComp;
			UInt32 fileFlags;
			int result = GetVolumeInfo( rootPath, out volumeName, out volSerial, 
										out maxComp, out fileFlags, out fileSystemName );
			// Widening to long keeps serials above Int32.MaxValue positive, e.g. 0xFFFFFFFF
			// becomes 4294967295 rather than -1.
			volumeSerial = Convert.ToInt64(volSerial);
			maxComponentLength = Convert.ToInt64(maxComp);
			fileSystemFlags = Convert.ToInt64(fileFlags);
			return result;
		}

		/// <summary>
		/// Convenience method that simply retrieves the volume serial
		/// number for the indicated volume.
		/// </summary>
		/// <param name="rootPath">Root path of the volume whose serial number is requested.</param>
		/// <returns>Volume's serial number.</returns>
		public static long GetVolumeSerialNumber( String rootPath )
		{
			string volumeName;
			uint volumeSerial;
			uint maxComponentLength;
			uint fileSystemFlags;
			string fileSystemName;
			// The uint out arguments select the private overload. A nonzero result is a Win32
			// error code.
			if (GetVolumeInfo(rootPath, out volumeName, out volumeSerial, out maxComponentLength, 
							  out fileSystemFlags, out fileSystemName ) == 0) 
			{
				return Convert.ToInt64(volumeSerial);
			} 
			else 
			{
				// -1 cannot collide with a real serial, because every uint widens to a
				// non-negative long.
				return -1;
			}
		}
		#endregion //Public
	}
}
