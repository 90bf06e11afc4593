/*
 * Gives each test a uniquely named folder in the system temp path. File only builds a path inside
 * that folder and creates nothing. Dispose deletes the folder and its contents and ignores
 * IOException.
 */
using System;
using System.IO;

namespace EVTADOR.Tests
{
	/// <summary>A fresh folder under /tmp, removed on Dispose.</summary>
	public sealed class TempDir : IDisposable
	{
		public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "evtador-" + Guid.NewGuid().ToString("N"));

		public TempDir()
		{
			Directory.CreateDirectory(Path);
		}

		public string File(string name)
		{
			return System.IO.Path.Combine(Path, name);
		}

		public void Dispose()
		{
			try { Directory.Delete(Path, true); } catch (IOException) { }
		}
	}
}
