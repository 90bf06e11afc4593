using System;

namespace EVTADOR.Settings
{
	/// <summary>
	/// This is a base class which forces the derivied classes to implement the LoadDefaults, LoadSettings and SaveSettings methods
	/// to increase stability throughout the settings design (Where different class settings occur).  The other 2 methods, Load 
	/// and Save are used by applications to signal the class via a Load and Save call.  Therefore, the derived classes do not have
	/// to concern themselves with constructing and destructing (in terms of calling the exported methods). This also forces classes to include delegates to handle
	/// internal setting types (i.e. my colors structure description goes from enum --> color before saving, and color --> enum after loading).
	/// </summary>
	public abstract class SettingsBase : ISettings
	{
		#region Private Member Variable
		/// <summary>
		/// The persister is set once in the constructor and used by Load and Save.
		/// </summary>
		private readonly IPersistSettings m_persistSettings;
		#endregion

		/// <summary>
		/// Method that must be implemented by derived classes that loads all the settings by pulling them from the IPersistSettings
		/// interface.
		/// </summary>
		/// <param name="persistSettings"> The declaration is used by a deriving class.  The deriving class does not have access to the private persister.</param>
		/// <returns>bool </returns>
		protected abstract bool LoadSettings( IPersistSettings persistSettings );

		/// <summary>
		/// Method that must be implemented by derived classes that saves all the settings derived to the IPersistSettings interface.
		/// </summary>
		/// <param name="persistSettings"> The declaration is used by a deriving class.  The deriving class does not have access to the private persister.</param>
		/// <returns>boo</returns>
		protected abstract bool SaveSettings( IPersistSettings persistSettings );

		/// <summary>
		/// Method that needs to be implemented by derived classes.  This method loads 
		/// defaults into the member settings.
		/// </summary>
		public abstract void LoadDefaults();

		/// <summary>
		/// Method that must be included in derived classes that sets the internal variables prior to a save...to do things
		/// like setting settings before they get saved...i.e. children might contain all the settings.  The index (a setting) in
		/// the parent may be the only thing saved and we don't want to store the excess data. The pre save call allows us to 
		/// set the index before it gets saved.
		/// </summary>
		protected virtual void PreSave() {}

		/// <summary>
		/// Method that must be included in derived classes that sets setting before the Load.  This allows the derived class some
		/// pre load configuration option such as a delete function or something.  May not be necessary.
		/// </summary>
		protected virtual void PreLoad()              {}

		/// <summary>
		/// Method that is used by derived classes to allow it to perform some access to the loaded settings...for instance, a child may
		/// no all the settings, so we want it to access the index after we load that setting.
		/// </summary>
		protected virtual void PostSave()             {}

		/// <summary>
		/// Method that must be included in derived classes that which gives the opportunity to do some post load after
		/// the settings have been loaded.
		/// </summary>
		protected virtual void PostLoad()             {}

		/// <summary> 
		/// Constructor that should be implemented by deriving classes - forced by the fact that it is marked as a 'Protected'.
		/// </summary>
		/// <param name="persistSettings"> Parameter that provides an interface for the derived class.</param>
		protected SettingsBase( IPersistSettings persistSettings ) 
		{
			// The persister is stored as given. Load calls Refresh on it, so it must not be null.
			m_persistSettings = persistSettings;
		}
    
		/// <summary>
        /// Decrypts the encrypted string using the cipher shared by all settings classes.
        /// </summary>
        /// <param name="encryptedText"> string encrypted text passed in</param>
        /// <returns> The decrypted string.</returns>
        protected virtual string Decrypt( string encryptedText){ return Encryption.Decrypt(encryptedText, "PLACEHLD"); }

        /// <summary>
        /// Encrypts the clear text using the cipher shared by all settings classes.
        /// </summary>
        /// <param name="clearText"> The clear string to be encrypted</param>
        /// <returns></returns>
        protected virtual string Encrypt( string clearText){ return Encryption.Encrypt(clearText, "PLACEHLD"); }

		#region ISettings Implementation
		/// <summary>
		/// Load the settings from the IPersistSettings interface.
		/// </summary>
		/// <returns>bool</returns>
		public bool Load()
		{
			// PreLoad runs before the file is reread. Refresh then picks up outside edits before
			// LoadSettings reads any values.
			PreLoad();
			PersistSettings.Refresh();
			// An exception from LoadSettings propagates from here and skips PostLoad, unlike
			// Import, which returns false.
			bool state = LoadSettings( m_persistSettings );
			PostLoad();
			return state;
		}

		/// <summary>
		/// Save the settings to the IPersistSettings interface.
		/// </summary>
		/// <returns>bool</returns>
		public bool Save()
		{
			// PreSave lets a derived class copy values into the saved fields first. No Refresh
			// happens, so values are written into the document read at the last Load.
			PreSave();
			// An exception from SaveSettings propagates from here and skips PostSave.
			bool state = SaveSettings( m_persistSettings );
			PostSave();
			return state;
		}

		/// <summary>
		/// Imports given setting into this class setting.
		/// </summary>
		/// <param name="settings">The persister interface.</param>
		/// <returns>bool</returns>
		public virtual bool Import( IPersistSettings settings)
		{
			try
			{
				// Import reads from the given persister without PreLoad, Refresh or PostLoad. Any
				// exception becomes false.
				return LoadSettings(settings);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Exports class contents to a settings interface.
		/// </summary>
		/// <param name="settings">The persister interface.</param>
		/// <returns>bool</returns>
		public virtual bool Export( IPersistSettings settings)
		{
			try
			{
				// Export writes without PreSave or PostSave, so values prepared only in PreSave
				// are not refreshed first.
				return SaveSettings(settings);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Property that gives derived classes access to the persister.
		/// </summary>
		protected IPersistSettings PersistSettings
		{
			get { return m_persistSettings; }
		}
		#endregion ISettings Implementation
	}
}
