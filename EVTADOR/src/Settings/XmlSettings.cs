/*
 * Keeps string settings in an XML file as Section elements, each holding Key elements with Name
 * and Value attributes. The file is read into memory on construction and on Refresh. GetSetting
 * reads from that copy and returns the caller's default for a missing section or key. SaveSetting
 * changes the copy and writes the whole document back. Optional functors encrypt values before
 * storing and decrypt them after reading.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Reflection;

namespace EVTADOR.Settings
{
	public class XmlSettings : IPersistSettings
	{
		private XmlDocument _xmlDoc;
		private const string NOTFOUND = "<<nothing>>";
		private string _xmlFilename = "";

		public XmlSettings() {
			// The file is named after the assembly that contains this class and placed in the
			// current working directory.
			XmlFilename = Path.Combine( Environment.CurrentDirectory, AppName + ".xml" );
			OpenXmlFile();
		}

		public XmlSettings(string appName) {
			XmlFilename = Path.Combine( Environment.CurrentDirectory, appName + ".xml" );
			OpenXmlFile();
		}


		/// <summary>
		/// A backslash after the first character marks settingsFile as a path. In a path, the
		/// %{...} tokens are replaced by the matching special folders or by the executable's
		/// directory. A bare name, or one starting with a backslash, is combined with the current
		/// directory.
		/// </summary>
		public XmlSettings(string appName, string settingsFile) {
			// check if it is a path or if it is relative
			if( settingsFile.IndexOf("\\") > 0)	{
				// add support for environment tokens

				settingsFile = settingsFile.Replace("%{APPDATA}", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
				settingsFile = settingsFile.Replace("%{COMMONAPPDATA}", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
				settingsFile = settingsFile.Replace("%{LOCALAPPDATA}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
				settingsFile = settingsFile.Replace("%{PERSONAL}", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
				settingsFile = settingsFile.Replace("%{APPDIR}", System.IO.Path.GetDirectoryName(Application.ExecutablePath));
				XmlFilename = settingsFile;
			}
			else
				XmlFilename = Path.Combine( Environment.CurrentDirectory, settingsFile );
			
			OpenXmlFile();
		}

		// One store serves every settings object on every thread: a refresh, read or write runs alone.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void OpenXmlFile() {
			try {
				XmlTextReader r = new XmlTextReader(XmlFilename);
				r.DtdProcessing = DtdProcessing.Prohibit;
				_xmlDoc = new XmlDocument();
				// A missing file skips Load and leaves the new document empty, and StoreSetting
				// later supplies the root. DTDs are prohibited, so a file that contains one throws
				// on load; the error is traced and nothing is read from the file.
				if (File.Exists(XmlFilename))
					_xmlDoc.Load(r);
				r.Close();
			} catch (System.Exception ex) {
				Trace.WriteLine(ex.ToString());
			}
		}

		#region Public
		public void Refresh()
		{
			OpenXmlFile();
		}
		#endregion

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private string RetrieveSetting(string sectionName, string keyName) 
		{
			// The sentinel marks a missing section or key, and GetSetting swaps it for the
			// default. A value stored as this exact text therefore also reads as missing.
			string result = NOTFOUND;

			XmlNode section = _xmlDoc.SelectSingleNode("//Section[@Name='" + sectionName + "']");
			if (section != null)
			{
				// descendant:: finds the key at any depth under the section, and the section
				// itself is matched anywhere in the document.
				XmlNode key = section.SelectSingleNode("descendant::Key[@Name='" + keyName + "']");
				if (key  != null)
				{
					result = key.Attributes["Value"].Value;
				}
			}
			return result;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void StoreSetting(string sectionName, string keyName, string setting) {

			// Make sure we can get a document element...
			if (_xmlDoc.DocumentElement == null) {
				try {
					// An empty document gets an ApplicationSettings root so new sections have
					// somewhere to go.
					_xmlDoc.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<ApplicationSettings>\r\n</ApplicationSettings>");
				} catch (XmlException) {
				}
			}

			XmlNode section = _xmlDoc.SelectSingleNode("//Section[@Name='" + sectionName + "']");

			// create a new sectionName if it doesn't exist
			if (section == null)
			{
				section = _xmlDoc.CreateNode(XmlNodeType.Element, "Section", "");
				XmlAttribute attr = _xmlDoc.CreateAttribute("Name");
				attr.Value = sectionName;
				section.Attributes.SetNamedItem(attr);
				_xmlDoc.DocumentElement.AppendChild(section);
			}

			XmlNode key = section.SelectSingleNode("descendant::Key[@Name='" + keyName + "']");
			if (key  == null)
			{
				try {
					key = _xmlDoc.CreateNode(XmlNodeType.Element, "Key", "");
					XmlAttribute attr = _xmlDoc.CreateAttribute("Name");
					attr.Value = keyName;
					key.Attributes.SetNamedItem(attr);
					attr = _xmlDoc.CreateAttribute("Value");
					attr.Value = setting;
					key.Attributes.SetNamedItem(attr);
					section.AppendChild(key);
				} catch (XmlException) {
				}
			}
			else
			{
				key.Attributes["Value"].Value = setting;
			}

			try {

				// check if the dir doesnt exist
				try {
					// The folder is created if needed, and a failure here is only traced. Any
					// failure of Save itself is ignored, so the in-memory value stays changed even
					// when the file is not written.
					if(!Directory.Exists(Path.GetDirectoryName(this.XmlFilename)))
						Directory.CreateDirectory(Path.GetDirectoryName(this.XmlFilename));

				} catch (System.Exception ex) {
					Trace.WriteLine(ex.ToString());
				}

				_xmlDoc.Save(this.XmlFilename);
			} catch {}
		}                

		string AppName
		{
			get
			{
				Assembly asm = Assembly.GetExecutingAssembly();
				AssemblyName an = asm.GetName();
				return an.Name;
			}
		}

		#region IPersistSettings Members
		public string GetSetting(string sectionName, string keyName, string defaultValue)
		{
			string val = RetrieveSetting(sectionName, keyName);
			if (val == NOTFOUND)
				val = defaultValue;
			return val;
		}

		public string GetSetting(string sectionName, string keyName, string defaultValue, SettingsDecryptFunctor decryptFunction)
		{
			if(decryptFunction != null) {
				string val = GetSetting(sectionName, keyName, defaultValue);
				// A value equal to the default, which includes the missing case, is returned
				// without decrypting, so defaults are given in plain form.
				if (string.Compare(val, defaultValue) == 0) {
					return defaultValue;
				}
				return decryptFunction( val );
			}

			return GetSetting(sectionName, keyName, defaultValue);
		}

		public void SaveSetting(string sectionName, string keyName, string setting)
		{
			StoreSetting(sectionName, keyName, setting);
		}

		public void SaveSetting(string sectionName, string keyName, string setting, SettingsEncryptFunctor encryptFunction)
		{
			if(encryptFunction != null) {
				string encVal = encryptFunction( setting );
				SaveSetting(sectionName, keyName, encVal);
				return;
			}

			SaveSetting(sectionName, keyName, setting);
		}
		#endregion

		#region Properties
		public string XmlFilename
		{
			get { return _xmlFilename; }
			// Leading and trailing spaces are trimmed, and a null value throws.
			set { _xmlFilename = value.Trim(); }
		}
		#endregion
	}
}
