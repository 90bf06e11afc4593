namespace EVTADOR.Settings
{
	/// <summary>
	/// A group of settings that loads from and saves to an IPersistSettings.
	/// </summary>
	public interface ISettings
	{
		bool Load();
		bool Save();
		void LoadDefaults();
		bool Import(IPersistSettings settings);
		bool Export(IPersistSettings settings);
	}
}
