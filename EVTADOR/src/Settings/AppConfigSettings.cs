using System;
using System.IO;
using System.Diagnostics;
using System.Xml;
using System.Windows.Forms;
using EVTADOR.Settings;

namespace EVTADOR.Settings
{
	/// <summary>
    /// The AppConfigSettings class contains the .Net 2.0 world persist
    /// mechanism for remembering persisted settings.
    /// 
    /// And yes, I know that .NET 2.0 has a better solution in its ConfigurationManager class but
    /// before .NET 2.0 came along, the code library I originally wrote allowed you to store setting
    /// in an internal class or an XmlConfigSettings class which does not support sections. By creating
    /// the AppConfigSettings and the XmlSettings classes, I felt I could code around the new
    /// ConfigurationManager paradigm.
	/// </summary>
	public class AppConfigSettings : IPersistSettings
	{
        #region Private Constants
        
        // Indicates that a section and key were not found in the indiciated
        // document.
        private const String NOTFOUND = "<<nothing>>";

        #endregion //Private Constants

		#region Constructors
		/// <summary>
		/// Preferred method of construction.
		/// </summary>
		/// <param name="configFilename"></param>
        public AppConfigSettings(String configFilename)
        {
            // Perform filename replacement for any environment variables supplied in the filename
            configFilename = configFilename.Replace("%{APPDATA}", 
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            // Each token is replaced literally and case-sensitively, so a name without tokens is
            // used unchanged, e.g. "%{APPDATA}\App\app.config" becomes a path under the roaming
            // application data folder.
            configFilename = configFilename.Replace("%{COMMONAPPDATA}", 
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            configFilename = configFilename.Replace("%{LOCALAPPDATA}", 
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            configFilename = configFilename.Replace("%{PERSONAL}", 
                Environment.GetFolderPath(Environment.SpecialFolder.Personal));
			// %{APPDIR} resolves to the folder of the running executable, not the current working
			// directory.
			configFilename = configFilename.Replace("%{APPDIR}",
				Path.GetDirectoryName(Application.ExecutablePath));
            // The field must be assigned before OpenXmlFile runs, because OpenXmlFile reads the
            // path from it.
            m_configFilename = configFilename;
			// A file that cannot be opened or parsed is only traced here. The constructor still
			// succeeds.
			OpenXmlFile();
        }
        #endregion //Constructors

        #region Private Helper Methods
        /// <summary>
        /// Private method that retrieves the settings unmolested.
        /// </summary>
        /// <param name="sectionPath">Section to find the key being requested.</param>
        /// <param name="keyName">The key to be retrieved.</param>
        /// <returns></returns>
        private String RetrieveSetting(String sectionPath, String keyName)
        {
            // The sentinel lets GetSetting tell a missing key from an empty value. A stored value
            // equal to the sentinel text reads as missing.
            String result = NOTFOUND;
			
            XmlNode nd = FindKeyNode(sectionPath, keyName);

            if (nd != null)
            {
                // Every matching add element is expected to carry a value attribute.
                result = nd.Attributes["value"].Value;
            }

            return result; 
        }

        /// <summary>
        /// Retrieves a key node for the indicated section and key from
        /// the Xml Config file.
        /// </summary>
        /// <param name="sectionPath">Section to find the key in.</param>
        /// <param name="keyName">Key to find.</param>
        /// <returns>XmlNode where the key was found.  Null if the key
        /// or section were not found.</returns>
		private XmlNode FindKeyNode(String sectionPath, String keyName)
		{
			// Only one trailing and one leading slash are trimmed, so "/appSettings/" and
			// "appSettings" select the same section.
			if (sectionPath.EndsWith("/")) 
			{
				sectionPath = sectionPath.Substring(0, sectionPath.Length - 1);
			}

			if (sectionPath.StartsWith("/"))
			{
				sectionPath = sectionPath.Substring(1);
			}

			// The section path is appended as relative XPath, so nested sections use "/"
			// separators, e.g. "userSettings/App" selects configuration/userSettings/App. Only the
			// first matching node is searched.
			XmlNode sectionNode = m_xmlDoc.SelectSingleNode("//configuration/" + sectionPath);
			if (sectionNode != null) 
			{
				// descendant::add searches the whole section subtree, so the first add at any
				// depth with a matching key wins.
				foreach (XmlNode keyNode in sectionNode.SelectNodes("descendant::add"))
				{
					XmlAttribute keyAttribute = keyNode.Attributes["key"];
					// The key comparison is ordinal and case-sensitive. An add element without a
					// key attribute is skipped.
					if (keyAttribute != null && keyAttribute.Value == keyName)
					{
						return keyNode;
					}
				}
				return null;
			}
			else 
			{
				return null;
			}			
		}

        /// <summary>
        /// Stores a setting  unmolested in the configuration file.
        /// </summary>
        /// <param name="sectionPath">Section that contains the
        /// setting requested.</param>
        /// <param name="keyName">Key to store the setting in.</param>
        /// <param name="setting">Setting to store.</param>
        private void StoreSetting(String sectionPath, String keyName,
                                String setting)
        {
			// trap or invalid notepad file
			try 
			{
				// Find the key node where to store the setting
				XmlNode keyNode = FindKeyNode(sectionPath,keyName);

				// Only existing keys are updated. A missing section or key is never created, so
				// the call then does nothing.
				if (keyNode != null) 
				{
					keyNode.Attributes["value"].Value = setting;
					// The whole document is written back to the file on every single change.
					m_xmlDoc.Save(m_configFilename);
				}
			}
			catch(Exception)
			{
			}
        }
        #endregion //Private Helper Methods

	
		#region IPersistSettings Interface Methods
		/// <summary>
		/// Retrieves the indicated setting from the settings file.
		/// </summary>
		/// <param name="sectionPath">The section were the requested key is in.</param>
		/// <param name="keyName">The key indicating the requested value.</param>
		/// <param name="defaultValue">Value to return if the key does
		/// not exist.</param>
		/// <returns>String</returns>
        public string GetSetting(string sectionPath, string keyName, 
				string defaultValue)
		{
			String setting = RetrieveSetting(sectionPath, keyName); 
			if (setting == NOTFOUND)
			{
				setting = defaultValue;
			}
			return setting;
		}

        /// <summary>
        /// Retrieve the setting decrypting if needed.  This is for AppConfigSettings only, 
        /// the other classes will ignore the decrypt function param
        /// </summary>
        /// <param name="sectionPath">Where to store the settings, use / to separate the path</param>
        /// <param name="keyName">Keyname to store the setting under</param>
        /// <param name="defaultValue">Defaultvalue to return if one is not found</param>
        /// <param name="decryptFunction">This function will get called when each value is retrieved from the persister.  If null, 
        /// either no decryption is necessary or the persisted file contains nono encrypted settings</param>
        string IPersistSettings.GetSetting(string sectionPath, string keyName, string defaultValue, 
            SettingsDecryptFunctor decryptFunction)
        {
            if (decryptFunction != null)
            {
                string cipherText = GetSetting(sectionPath, keyName, defaultValue);
                // A value equal to the default is returned without decrypting. This also covers a
                // missing key, for which GetSetting hands back defaultValue.
                if (String.Compare(cipherText, defaultValue) == 0)
                {
                    return defaultValue;
                }
                // Whatever the stored text is gets passed to the functor. Anything the functor
                // throws reaches the caller.
                return decryptFunction(cipherText);
            }
            return GetSetting(sectionPath, keyName, defaultValue);
        }

        /// <summary>
		/// Saves the indicated setting to the settings file.  If the settings
        /// file does not exist, no operation occurs.
		/// </summary>
		/// <param name="sectionPath">The section where the key should be saved.</param>
		/// <param name="keyName">The key that indicates where this setting 
		/// should be persisted.</param>
		/// <param name="setting">The setting to be persisted.</param>
        public void SaveSetting(string sectionPath, string keyName, string setting)
		{
            StoreSetting(sectionPath, keyName, setting);
		}

        /// <summary>
        /// Encrypts the setting prior to setting in the persister. This is for AppConfigSettings only, 
        /// the other classes will ignore the encryptFunction param
        /// </summary>
        /// <param name="sectionPath">Where to store the settings, use / to separate the path</param>
        /// <param name="keyName">Keyname to store the setting under</param>
        /// <param name="setting">Clear text setting to store</param>
        /// <param name="encryptFunction">Function called to encrypt the setting.  If null, no encryption occurs</param>
        void IPersistSettings.SaveSetting(string sectionPath, string keyName, string setting, 
            SettingsEncryptFunctor encryptFunction)
        {
            if (encryptFunction != null)
            {
                // Only the encrypted text is stored. The clear text never reaches the file.
                string cipherText = encryptFunction(setting);
                SaveSetting(sectionPath, keyName, cipherText);
            }
            else
            {
                SaveSetting(sectionPath, keyName, setting);
            }
        }

		/// <summary>
		/// Refreshes the object's choice of settings file, to pick
		/// up changes made since it was last loaded.
		/// </summary>
		public void Refresh()
		{
			// This rereads the file from disk and discards any earlier in-memory document.
			OpenXmlFile();
		}

		#endregion //IPersistSettings Interface Methods

		#region Private Properties
		private XmlDocument m_xmlDoc;
		private String m_configFilename = "";
		#endregion //Private Properties

		#region Private Methods

		private void OpenXmlFile()
		{
			try
			{
				XmlTextReader xtr = new XmlTextReader(m_configFilename);
				// With a null resolver, no DTDs or external entities are fetched while the file
				// loads.
				xtr.XmlResolver = null;
				// The document is replaced before Load. If Load throws, m_xmlDoc is a new empty
				// document and every lookup returns not found.
				m_xmlDoc = new System.Xml.XmlDocument();
				m_xmlDoc.Load(xtr );
				xtr.Close();
			} 
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
			}
		}
		#endregion //Private Methods
	}
}
