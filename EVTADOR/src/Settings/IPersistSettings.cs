namespace EVTADOR.Settings
{
	/// <summary>
	/// Called on each value as it is read from the persister, to decrypt it.
	/// </summary>
	public delegate string SettingsDecryptFunctor(string cipherText);

	/// <summary>
	/// Called on each value before it is stored in the persister, to encrypt it.
	/// </summary>
	public delegate string SettingsEncryptFunctor(string clearText);

	/// <summary>
	/// A store of string settings kept under a section and a key.
	/// </summary>
	public interface IPersistSettings
	{
		string GetSetting(string sectionName, string keyName, string defaultValue);
		string GetSetting(string sectionName, string keyName, string defaultValue, SettingsDecryptFunctor decryptFunction);
		void SaveSetting(string sectionName, string keyName, string setting);
		void SaveSetting(string sectionName, string keyName, string setting, SettingsEncryptFunctor encryptFunction);
		void Refresh();
	}
}
