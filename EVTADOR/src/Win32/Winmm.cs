using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace EVTADOR.Win32
{
	/// <summary>
	/// Winmm.dll External Interface.
	/// </summary>
	/// <remarks>
	/// Usage:
    /// 
    /// To play a Wav file from a resource in the current Winforms application:
    ///  
    /// Winmm.PlayWavResource( Assembly.GetExecutingAssembly(), resources.Namespace + "." + "text.wav" );
	/// 
	/// The resource name should be the full namespace to the wav file: i.e. "client.WinForms.Resources.Sounds.text.wav"
    /// 
    /// To play Wav file that has already bee loaded: i.e. from a resource or some other stream
    /// 
    /// S ream aStream = <get the stream>
    /// 
    /// byte[] soundBytes = new byte[aStream.Length];
    /// 
    /// // read from the stream...
    /// a Stream.Read( soundBytes, 0, aStream.Length );
    ///   
    /// Winmm.PlayWav( soundBytes );
	/// 
	/// To include as a resource in your project, embedded the wav file as a resource in your project, and use the "Namespace + filename
	/// </remarks>
	public sealed class Winmm
	{
		#region PlaySound Constants

		// bit flags to use when playing a sound
		/// <summary>
		///  play asynchronously
		/// </summary>
		private const uint SND_ASYNC = 0x0001;

		/// <summary>
		/// lpszSoundName points to a memory file
		/// </summary>
		private const uint SND_MEMORY = 0x0004;

		/// <summary>
		/// Keeps the wave data of the sound currently playing pinned in memory
		/// </summary>
		private static GCHandle soundHandle;

		/// <summary>
		/// Guards soundHandle
		/// </summary>
		private static readonly object soundLock = new object();

		#endregion //PlaySound Constants


		#region Private Constructor

		/// <summary>
		/// Private constructor
		/// </summary>
		private Winmm()
		{}

		#endregion //Private Constructor


		#region DLL Methods

		/// <summary>
		/// Play wave sample (PlaySound DLL)
		/// </summary>
		/// <param name="data">Wave data</param>
		/// <param name="hMod">Must be null</param>
		/// <param name="dwFlags">Flags</param>
		/// <returns>success</returns>
		[DllImport("Winmm.dll")]
		private static extern bool PlaySound(byte[] data, IntPtr hMod, uint dwFlags);

		/// <summary>
		/// Timing source
		/// </summary>
		/// <returns>milli seconds</returns>
		[DllImport("Winmm.dll")]
		private static extern int timeGetTime();

		#endregion //DLL Methods


		#region Public Methods

		/// <summary>
		/// Play a wav from a byte stream
		/// </summary>
		/// <param name="soundBytes">byte[] array of wav sample</param>
		public static void PlayWav(byte[] soundBytes)
		{
			lock (soundLock)
			{
				GCHandle previous = soundHandle;
				soundHandle = GCHandle.Alloc(soundBytes, GCHandleType.Pinned);
				PlaySound(soundBytes, System.IntPtr.Zero, SND_ASYNC | SND_MEMORY);
				if (previous.IsAllocated)
				{
					previous.Free();
				}
			}
		}

		/// <summary>
		/// Play a wav from a resource file
		/// 
		/// Works on resource file okay
		/// </summary>
		/// <param name="asm"></param>
		/// <param name="resourcePath"></param>
		public static void PlayWavResource(System.Reflection.Assembly asm, String resourcePath)
		{
			System.IO.Stream wavStream = asm.GetManifestResourceStream( resourcePath );
			if(wavStream != null ) 
			{
				byte[] soundBytes = new byte[wavStream.Length];

				wavStream.Read( soundBytes, 0, (int)wavStream.Length );
				Winmm.PlayWav( soundBytes );
			}
		}

		/// <summary>
		/// Wrapper for timeGetTime DLL
		/// </summary>
		/// <returns>milli seconds</returns>
		public static int TimeGetTime() 
		{ 
			return timeGetTime(); 
		}
		
		#endregion //Public Methods



	}
}
