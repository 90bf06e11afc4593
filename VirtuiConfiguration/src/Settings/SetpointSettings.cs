using System;
using System.Globalization;
using System.Reflection;

using log4net;

using EVTADOR.Settings;
using EVTADOR.Threading;

namespace EVTADOR.VIRTUi.Settings
{
  /// <summary>
  /// Settings that define a single setpoint.
  /// </summary>
  public class SetpointSettings : SettingsBase
  {
    // Constants.

    private const float BAND_VALUE = 0F;
    private const float HYSTERESIS = 0F;
    private const Int32 SETPOINT_DIGOUT = 1;
    private const Boolean SETPOINT_ENABLED = false;
    private const SetpointKinds SETPOINT_KIND = SetpointKinds.Gross;
    private const SetpointTripTypes SETPOINT_TRIP = SetpointTripTypes.Higher;
    private const Single SETPOINT_VALUE = 0F;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="setpointNumber">
    /// The number that uniquely identifies the setpoint among others.
    /// </param>
    /// <param name="persistSettings">
    /// The object to use to load and save the settings.
    /// </param>
    public SetpointSettings(Int32 setpointNumber, IPersistSettings persistSettings) : base(persistSettings)
    {
      if (m_logger.IsInfoEnabled) m_logger.Info("Entering SetpointSettings");
      try
      {
        m_setpointNumber = setpointNumber;
        Load();
        // The object starts with no unsaved changes whatever Load did to the fields, since its
        // values now match the store.
        m_isDirty = false;
      }
      finally
      {
        if (m_logger.IsInfoEnabled) m_logger.Info("Exiting SetpointSettings");
      }
    }
    /// <summary>
    /// Load the settings from the data mapper.
    /// </summary>
    /// <param name="persistSettings">
    /// The object to use to load and save the settings.
    /// </param>
    /// <returns>
    /// True, if the settings were loaded. Otherwise, false.
    /// </returns>
    protected override Boolean LoadSettings(IPersistSettings persistSettings)
    {
      if (m_logger.IsInfoEnabled) m_logger.Info("Entering LoadSettings");
      try
      {
        // All reads and writes of the fields take the same lock on this instance, so a load, save
        // or reset is never interleaved with a property change.
        using (TimedLock.Lock(this))
        {
          //Load the settings from the data mapper.
          String setpointSection = "Setpoint" + m_setpointNumber.ToString(CultureInfo.InvariantCulture);
          // Values are read from a section named after the setpoint number, e.g. setpoint 3 uses
          // "Setpoint3". A missing key falls back to the matching default string, so an empty
          // store yields the same values as LoadDefaults.
          SettingsDecryptFunctor decryptFunctor = new SettingsDecryptFunctor(Decrypt);
          // Any unreadable or unparsable value aborts the rest of the load. Fields parsed before
          // it keep their new values, later ones keep their old values, IsDirty is left as it was
          // and false is returned.
          try
          {
            m_enabled = Boolean.Parse(persistSettings.GetSetting(setpointSection, "Enabled", SETPOINT_ENABLED.ToString(), decryptFunctor));
            m_kind = (SetpointKinds)Enum.Parse(typeof(SetpointKinds), persistSettings.GetSetting(setpointSection, "Kind", SetpointKinds.Gross.ToString(), decryptFunctor));
            // Floats are parsed with the invariant culture to match SaveSettings, so a stored
            // "1.5" reads back the same on a machine whose culture uses a comma as the decimal
            // separator.
            m_value = Single.Parse(persistSettings.GetSetting(setpointSection, "Value", SETPOINT_VALUE.ToString(CultureInfo.InvariantCulture), decryptFunctor), CultureInfo.InvariantCulture);
            m_digout = Int32.Parse(persistSettings.GetSetting(setpointSection, "Digout", SETPOINT_DIGOUT.ToString(CultureInfo.InvariantCulture), decryptFunctor));
            m_trip = (SetpointTripTypes)Enum.Parse(typeof(SetpointTripTypes), persistSettings.GetSetting(setpointSection, "Trip", SetpointTripTypes.Higher.ToString(), decryptFunctor));
            m_bandValue = Single.Parse(persistSettings.GetSetting(setpointSection, "BandValue", BAND_VALUE.ToString(CultureInfo.InvariantCulture), decryptFunctor), CultureInfo.InvariantCulture);
            m_hysteresis = Single.Parse(persistSettings.GetSetting(setpointSection, "Hysteresis", HYSTERESIS.ToString(CultureInfo.InvariantCulture), decryptFunctor), CultureInfo.InvariantCulture);
            // A successful load brings memory and the store back in line, so there are no unsaved
            // changes.
            m_isDirty = false;
          }
          catch (Exception ex)
          {
            m_logger.Error(ex);
            return false;
          }
          return true;
        }
      }
      finally
      {
        if (m_logger.IsInfoEnabled) m_logger.Info("Exiting LoadSettings");
      }
    }
    /// <summary>
    /// Save the settings to the data mapper.
    /// </summary>
    /// <param name="persistSettings">
    /// The object to use to load and save the settings.
    /// </param>
    /// <returns>
    /// True, if the settings were saved. Otherwise, false.
    /// </returns>
    protected override Boolean SaveSettings(IPersistSettings persistSettings)
    {
      if (m_logger.IsInfoEnabled) m_logger.Info("Entering SaveSettings");
      try
      {
        using (TimedLock.Lock(this))
        {
          try
          {
            //Save the settings to the data mapper.
            String setpointSection = "Setpoint" + m_setpointNumber.ToString(CultureInfo.InvariantCulture);
            SettingsEncryptFunctor encryptFunctor = new SettingsEncryptFunctor(Encrypt);
            // Keys are written one at a time. If one fails, the earlier keys may already be
            // stored, IsDirty stays set and false is returned, so a later save writes every value
            // again.
            persistSettings.SaveSetting(setpointSection, "Enabled", m_enabled.ToString(), encryptFunctor);
            persistSettings.SaveSetting(setpointSection, "Kind", m_kind.ToString(), encryptFunctor);
            persistSettings.SaveSetting(setpointSection, "Value", m_value.ToString(CultureInfo.InvariantCulture), encryptFunctor);
            persistSettings.SaveSetting(setpointSection, "Digout", m_digout.ToString(), encryptFunctor);
            persistSettings.SaveSetting(setpointSection, "Trip", m_trip.ToString(), encryptFunctor);
            persistSettings.SaveSetting(setpointSection, "BandValue", m_bandValue.ToString(CultureInfo.InvariantCulture), encryptFunctor);
            persistSettings.SaveSetting(setpointSection, "Hysteresis", m_hysteresis.ToString(CultureInfo.InvariantCulture), encryptFunctor);
            // Only set after every key has been written.
            m_isDirty = false;
          }
          catch (Exception ex)
          {
            m_logger.Error(ex);
            return false;
          }
          return true;
        }
      }
      finally
      {
        if (m_logger.IsInfoEnabled) m_logger.Info("Exiting SaveSettings");
      }
    }

    #region [Public Methods]

    /// <summary>
    /// Load the default settings values.
    /// </summary>
    public override void LoadDefaults()
    {
      if (m_logger.IsInfoEnabled) m_logger.Info("Entering LoadDefaults");
      try
      {
        using (TimedLock.Lock(this))
        {
          m_enabled = SETPOINT_ENABLED;
          m_kind = SETPOINT_KIND;
          m_value = SETPOINT_VALUE;
          m_digout = SETPOINT_DIGOUT;
          m_trip = SETPOINT_TRIP;
          m_bandValue = BAND_VALUE;
          m_hysteresis = HYSTERESIS;
          // Defaults are only in memory, not yet in the store, so they count as unsaved changes
          // until the next save.
          m_isDirty = true;
        }
      }
      finally
      {
        if (m_logger.IsInfoEnabled) m_logger.Info("Exiting LoadDefaults");
      }
    }
    /// <summary>
    /// Return a string that describes the object.
    /// </summary>
    /// <returns>
    /// A string that describes the object.
    /// </returns>
    public override String ToString()
    {
      // Only the setpoint number identifies the object here. None of its values are shown.
      return String.Format("Setpoint #{0}", m_setpointNumber);
    }

    #endregion

    #region [Public Properties]

    /// <summary>
    /// Get/set the band value.
    /// </summary>
    public Single BandValue
    {
      get
      {
        using (TimedLock.Lock(this))
        {
          return m_bandValue;
        }
      }
      set
      {
        using (TimedLock.Lock(this))
        {
          // Assigning the current value returns early and does not mark the settings dirty. The
          // comparison is exact, so any float that differs even slightly counts as a change.
          if (m_bandValue == value)
          {
            return;
          }
          m_bandValue = value;
          m_isDirty = true;
        }
      }
    }
    /// <summary>
    /// Get/set the digout.
    /// </summary>
    public Int32 Digout
    {
      get
      {
        using (TimedLock.Lock(this))
        {
          return m_digout;
        }
      }
      set
      {
        using (TimedLock.Lock(this))
        {
          // The comparison uses the requested value before clamping, so a request that clamps to
          // the current value still marks the settings dirty.
          if (m_digout == value)
          {
            return;
          }
          // Negative values become 1 and values above 4 become 4, so only 0 to 4 are stored. For
          // example, -3 is stored as 1 and 9 as 4.
          if (value < 0)
          {
            value = 1;
          }
          if (value > 4)
          {
            value = 4;
          }
          m_digout = value;
          m_isDirty = true;
        }
      }
    }
    /// <summary>
    /// Get/set whether the setpoint is enabled or not.
    /// </summary>
    public Boolean Enabled
    {
      get
      {
        using (TimedLock.Lock(this))
        {
          return m_enabled;
        }
      }
      set
      {
        using (TimedLock.Lock(this))
        {
          if (m_enabled == value)
          {
            return;
          }
          m_enabled = value;
          m_isDirty = true;
        }
      }
    }
    /// <summary>
    /// Get/set the hysteresis.
    /// </summary>
    public Single Hysteresis
    {
      get
      {
        using (TimedLock.Lock(this))
        {
          return m_hysteresis;
        }
      }
      set
      {
        using (TimedLock.Lock(this))
        {
          if (m_hysteresis == value)
          {
            return;
          }
          m_hysteresis = value;
          m_isDirty = true;
        }
      }
    }
    /// <summary>
    /// Get whether one or more properties differ from what was last loaded or saved.
    /// </summary>
    public Boolean IsDirty
    {
      // Read without the lock, so the result may already be out of date by the time a caller acts
      // on it.
      get
      {
        return m_isDirty;
      }
    }
    /// <summary>
    /// Get/set the kind.
    /// </summary>
    public SetpointKinds Kind
    {
      get
      {
        using (TimedLock.Lock(this))
        {
          return m_kind;
        }
      }
      set
      {
        using (TimedLock.Lock(this))
        {
          if (m_kind == value)
          {
            return;
          }
          m_kind = value;
          m_isDirty = true;
        }
      }
    }
    /// <summary>
    /// The number that identifies this setpoint.
    /// </summary>
    public Int32 SetpointNumber
    {
      // No lock is taken because the number is only assigned in the constructor.
      get
      {
        return m_setpointNumber;
      }
    }
    /// <summary>
    /// Get/set the trip behavior.
    /// </summary>
    public SetpointTripTypes Trip
    {
      get
      {
        using (TimedLock.Lock(this))
        {
          return m_trip;
        }
      }
      set
      {
        using (TimedLock.Lock(this))
        {
          if (m_trip == value)
          {
            return;
          }
          m_trip = value;
          m_isDirty = true;
        }
      }
    }
    /// <summary>
    /// Get/set the value.
    /// </summary>
    public Single Value
    {
      get
      {
        using (TimedLock.Lock(this))
        {
          return m_value;
        }
      }
      set
      {
        using (TimedLock.Lock(this))
        {
          if (m_value == value)
          {
            return;
          }
          m_value = value;
          m_isDirty = true;
        }
      }
    }

    #endregion

    #region [Private Members]

    /// <summary>
    /// One logger per type, named after SetpointSettings.
    /// </summary>
    private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private Single m_bandValue;
    private Int32 m_digout;
    private Boolean m_enabled;
    private Single m_hysteresis;
    private Boolean m_isDirty;
    private SetpointKinds m_kind;
    private Int32 m_setpointNumber;
    private SetpointTripTypes m_trip;
    private Single m_value;

    #endregion
  }
}
