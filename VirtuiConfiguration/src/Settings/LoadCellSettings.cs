/*
 * Keeps the identity and calibration settings of one numbered load cell, reading them from and
 * writing them to a section named after the cell through IPersistSettings, with the base class's
 * Decrypt and Encrypt functors. Each value is held in a two-slot array: slot 0 is the live value
 * edited through the properties, and slot 1 is a snapshot taken after loading and after saving.
 * After a save, PostSave compares the snapshot with the live Trim and Zero, queues an audit entry
 * for each that changed, refreshes the snapshot and passes the entries to App.AuditTrail. Property
 * setters clamp or truncate their input and raise m_isDirty, which a successful load or save
 * clears.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using log4net;
using EVTADOR.Settings;
using EVTADOR.Threading;

namespace EVTADOR.VIRTUi.Settings
{
    /// <summary>
    /// Class encapsulating settigs for a single LoadCell
    /// </summary>
    public class LoadCellSettings : SettingsBase, IAuditableSettings
    {
        /// <summary>
        /// The application logger.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// These are the fallback values in LoadSettings and the values LoadDefaults writes. NAME
        /// and SERIAL_NUMBER are format strings filled with the cell number, so cell 3 gets
        /// "CELL#3" and "S/N#3".
        /// </summary>
        private const bool ACTIVATE_DEAD_CELL = false;
        private const int CAPACITY = 75000;
        /// <summary>
        /// Slot indexes into every two-element value array below. CURRENT_VALUE is the live value
        /// and PREVIOUS_VALUE is the snapshot used for audit comparison.
        /// </summary>
        private const int CURRENT_VALUE = 0; // Current value index
        private const string NAME = "CELL#{0}";
        private const int PREVIOUS_VALUE = 1; // Previous value index
        private const double SENSITIVITY = 3.0;
        private const string SERIAL_NUMBER = "S/N#{0}";
        private const double TRIM = 1.0;
        private const double ZERO = 1.0;

        private int m_cellNumber;
        /// <summary>
        /// Raised by any property setter that changes a value and by LoadDefaults. Cleared at the
        /// end of a successful LoadSettings or SaveSettings, and again in the constructor.
        /// </summary>
        private bool m_isDirty;
        /// <summary>
        /// Supplies the identity name recorded with each audit entry built in
        /// CheckSingleAuditValueForChange.
        /// </summary>
        private readonly ISecurityManager m_securityManager;

        // Values
        private bool[] m_activateDeadLoadCell = new bool[2];
        /// <summary>
        /// Audit entries queued during PostSave and cleared at its end, whether or not
        /// App.AuditTrail was there to receive them.
        /// </summary>
        private List<AuditTrail.AddValueChangedEntryRequest> m_auditTrailEntries = new List<AuditTrail.AddValueChangedEntryRequest>();
        private int[] m_capacity = new int[2];
        private string[] m_name = new string[2];
        private string[] m_sample = new string[2];
        private double[] m_sensitivity = new double[2];
        private string[] m_serialNumber = new string[2];
        private double[] m_trim = new double[2];
        private double[] m_zero = new double[2];

        public LoadCellSettings(int cellNumber, IPersistSettings persistSettings, ISecurityManager securityManager)
            : base(persistSettings)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering LoadCellSettings");
            }
            try
            {
                // The security manager and cell number are stored before Load, because
                // LoadSettings reads CellNumber to build the section name and the default Name and
                // SerialNumber.
                m_securityManager = securityManager;
                m_cellNumber = cellNumber;
                Load();
                // Loading assigns through the property setters, which raise the dirty flag, so the
                // flag is cleared here after Load whatever its outcome. A freshly constructed
                // instance therefore reports no pending changes.
                m_isDirty = false;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting LoadCellSettings");
                }
            }
        }

        #region ISettings Members

        protected override bool LoadSettings(EVTADOR.Settings.IPersistSettings persistSettings)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering LoadSettings");
            }
            try
            {
                using (TimedLock.Lock(this))
                {
                    // The section name carries the cell number in invariant form, so cell 3 reads
                    // and writes section "LoadCell3", the same one SaveSettings uses.
                    var section = "LoadCell" + CellNumber.ToString(CultureInfo.InvariantCulture);
                    SettingsDecryptFunctor settingsDecryptFunctor = Decrypt;
                    try
                    {
                        // Each key falls back to the matching constant when it is missing. Values
                        // pass through the property setters, so a stored Name longer than 16
                        // characters is cut to 16.
                        Name = persistSettings.GetSetting(section, "Name", String.Format(NAME, CellNumber), settingsDecryptFunctor);
                        SerialNumber = persistSettings.GetSetting(section, "SerialNumber", String.Format(SERIAL_NUMBER, CellNumber), settingsDecryptFunctor);
                        // Numbers are parsed with the invariant culture to match how SaveSettings
                        // writes them. Because they go through the setters, a stored Capacity of
                        // 2000000 becomes 1000000 and a stored Trim of 0.2 becomes 0.5.
                        Capacity = Int32.Parse(persistSettings.GetSetting(section, "Capacity", CAPACITY.ToString(CultureInfo.InvariantCulture), settingsDecryptFunctor), CultureInfo.InvariantCulture);
                        Sensitivity = Double.Parse(persistSettings.GetSetting(section, "Sensitivity", SENSITIVITY.ToString(CultureInfo.InvariantCulture), settingsDecryptFunctor), CultureInfo.InvariantCulture);
                        Trim = Double.Parse(persistSettings.GetSetting(section, "Trim", TRIM.ToString(CultureInfo.InvariantCulture), settingsDecryptFunctor), CultureInfo.InvariantCulture);
                        Zero = Double.Parse(persistSettings.GetSetting(section, "Zero", ZERO.ToString(CultureInfo.InvariantCulture), settingsDecryptFunctor), CultureInfo.InvariantCulture);
                        ActivateDeadLoadCell = Boolean.Parse(persistSettings.GetSetting(section, "ActivateDeadLoadCell", ACTIVATE_DEAD_CELL.ToString(CultureInfo.InvariantCulture), settingsDecryptFunctor));
                        Samples = persistSettings.GetSetting(section, "Samples", "", settingsDecryptFunctor);
                        // Cleared last, because every setter above may have raised the flag while
                        // the stored values were being applied.
                        m_isDirty = false;
                    }
                    catch (Exception e)
                    {
                        // Any exception, such as a non-numeric Capacity, is logged and reported as
                        // false. Values assigned before the failing key keep their new values, and
                        // the dirty flag stays as the setters left it.
                        m_logger.Error(e);
                        return false;
                    }
                    return true;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting LoadSettings");
                }
            }
        }

        #endregion

        protected override void PostLoad()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering PostLoad");
            }
            try
            {
                // Snapshots the freshly loaded values into the previous slots, so that the first
                // PostSave audits only changes made after loading.
                CopyCurrentToPrevious();
                base.PostLoad();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting PostLoad");
                }
            }
        }

        protected override void PostSave()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering PostSave");
            }
            try
            {
                // The comparison has to come before CopyCurrentToPrevious; once both slots are
                // equal, no change would be seen. Example: Trim loaded as 1.0 and then set to 1.2
                // queues one entry with old "1" and new "1.2" (as formatted in the current
                // culture), while an unchanged Zero queues none.
                CheckAuditValuesForChanges();
                CopyCurrentToPrevious();
                foreach (var auditTrailEntry in m_auditTrailEntries)
                {
                    if (App.AuditTrail != null)
                        App.AuditTrail.AddEntry(auditTrailEntry);
                }
                // The list is cleared even when App.AuditTrail is null, so in that case the queued
                // entries are dropped without being sent.
                m_auditTrailEntries.Clear();
                base.PostSave();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting PostSave");
                }
            }
        }

        protected override bool SaveSettings(EVTADOR.Settings.IPersistSettings persistSettings)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SaveSettings");
            }
            try
            {
                using (TimedLock.Lock(this))
                {
                    try
                    {
                        var section = "LoadCell" + CellNumber.ToString(CultureInfo.InvariantCulture);
                        SettingsEncryptFunctor settingsEncryptFunctor = Encrypt;
                        // Writes the raw live slots to the same keys LoadSettings reads, with
                        // numbers in the invariant culture so they parse back on any machine.
                        // ActivateDeadLoadCell is written as "True" or "False", which
                        // Boolean.Parse accepts on load.
                        persistSettings.SaveSetting(section, "Name", m_name[CURRENT_VALUE], settingsEncryptFunctor);
                        persistSettings.SaveSetting(section, "SerialNumber", m_serialNumber[CURRENT_VALUE], settingsEncryptFunctor);
                        persistSettings.SaveSetting(section, "Capacity", m_capacity[CURRENT_VALUE].ToString(CultureInfo.InvariantCulture), settingsEncryptFunctor);
                        persistSettings.SaveSetting(section, "Sensitivity", m_sensitivity[CURRENT_VALUE].ToString(CultureInfo.InvariantCulture), settingsEncryptFunctor);
                        persistSettings.SaveSetting(section, "Trim", m_trim[CURRENT_VALUE].ToString(CultureInfo.InvariantCulture), settingsEncryptFunctor);
                        persistSettings.SaveSetting(section, "Zero", m_zero[CURRENT_VALUE].ToString(CultureInfo.InvariantCulture), settingsEncryptFunctor);
                        persistSettings.SaveSetting(section, "ActivateDeadLoadCell", m_activateDeadLoadCell[CURRENT_VALUE].ToString(), settingsEncryptFunctor);
                        persistSettings.SaveSetting(section, "Samples", m_sample[CURRENT_VALUE], settingsEncryptFunctor);
                        m_isDirty = false;
                    }
                    catch (Exception e)
                    {
                        // On any exception the error is logged and false is returned, leaving
                        // m_isDirty set. Keys written before the failure stay written.
                        m_logger.Error(e);
                        return false;
                    }
                    return true;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting SaveSettings");
                }
            }
        }

        private void CheckAuditValuesForChanges()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering CheckAuditValuesForChanges");
            }
            try
            {
                // Only Trim and Zero are audited; changes to the other settings are saved but
                // produce no entry. Entry names carry the cell number, for example "Cell #3 Trim".
                CheckSingleAuditValueForChange(m_trim, string.Format("Cell #{0} Trim", m_cellNumber));
                CheckSingleAuditValueForChange(m_zero, string.Format("Cell #{0} Zero", m_cellNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting CheckAuditValuesForChanges");
                }
            }
        }

        private void CheckSingleAuditValueForChange(Array array, string entryName)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering CheckSingleAuditValueForChange");
            }
            try
            {
                // GetValue boxes the elements, and the static Equals compares the boxed values, so
                // two doubles of equal value count as unchanged. The parameter is a plain Array so
                // that any two-slot field could share this routine.
                if (!Equals(array.GetValue(PREVIOUS_VALUE), array.GetValue(CURRENT_VALUE)))
                {
                    m_auditTrailEntries.Add(new AuditTrail.AddValueChangedEntryRequest(entryName,
                        array.GetValue(PREVIOUS_VALUE).ToString(), array.GetValue(CURRENT_VALUE).ToString(),
                        m_securityManager.CurrentPrincipal.Identity.Name));
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting CheckSingleAuditValueForChange");
                }
            }
        }

        /// <summary>
        /// Copy current values to "previous" values.
        /// </summary>
        private void CopyCurrentToPrevious()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering CopyCurrentToPrevious");
            }
            try
            {
                // All eight values are copied, not just the audited two, so the snapshot always
                // reflects the whole state after the last load or save.
                m_name[PREVIOUS_VALUE] = m_name[CURRENT_VALUE];
                m_serialNumber[PREVIOUS_VALUE] = m_serialNumber[CURRENT_VALUE];
                m_capacity[PREVIOUS_VALUE] = m_capacity[CURRENT_VALUE];
                m_sensitivity[PREVIOUS_VALUE] = m_sensitivity[CURRENT_VALUE];
                m_trim[PREVIOUS_VALUE] = m_trim[CURRENT_VALUE];
                m_zero[PREVIOUS_VALUE] = m_zero[CURRENT_VALUE];
                m_activateDeadLoadCell[PREVIOUS_VALUE] = m_activateDeadLoadCell[CURRENT_VALUE];
                m_sample[PREVIOUS_VALUE] = m_sample[CURRENT_VALUE];
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting CopyCurrentToPrevious");
                }
            }
        }

        /// <summary>
        /// Load default values
        /// </summary>
        public override void LoadDefaults()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering LoadDefaults");
            }
            try
            {
                using (TimedLock.Lock(this))
                {
                    // Writes the fields directly, bypassing the setters' clamping and change
                    // checks, then sets m_isDirty unconditionally so the defaults count as unsaved
                    // even if they equal the current values. The previous slots are left alone, so
                    // a later save audits Trim and Zero against the last loaded or saved values.
                    m_name[CURRENT_VALUE] = String.Format(NAME, m_cellNumber);
                    m_serialNumber[CURRENT_VALUE] = String.Format(SERIAL_NUMBER, m_cellNumber);
                    m_capacity[CURRENT_VALUE] = CAPACITY;
                    m_sensitivity[CURRENT_VALUE] = SENSITIVITY;
                    m_trim[CURRENT_VALUE] = TRIM;
                    m_zero[CURRENT_VALUE] = ZERO;
                    m_activateDeadLoadCell[CURRENT_VALUE] = ACTIVATE_DEAD_CELL;
                    m_sample[CURRENT_VALUE] = "";
                    m_isDirty = true;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting LoadDefaults");
                }
            }
        }

        public override string ToString()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ToString");
            }
            try
            {
                // Shows only the cell number, for example "Cell #3", and not the configurable
                // Name.
                return string.Format("Cell #{0}", CellNumber);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ToString");
                }
            }
        }

        #region Properties

        public bool ActivateDeadLoadCell
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_activateDeadLoadCell[CURRENT_VALUE];
                }
            }
            set
            {
                using (TimedLock.Lock(this))
                {
                    // Like the other value setters, this one marks the instance dirty only when
                    // the incoming value differs from the live slot.
                    if (m_activateDeadLoadCell[CURRENT_VALUE] != value)
                    {
                        m_activateDeadLoadCell[CURRENT_VALUE] = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        public int Capacity
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    // Capacity is kept within 0 to 1000000. The getter clamps the stored value in
                    // place without raising m_isDirty, so an out-of-range value is corrected on
                    // first read.
                    if (m_capacity[CURRENT_VALUE] < 0)
                    {
                        m_capacity[CURRENT_VALUE] = 0;
                    }
                    if (m_capacity[CURRENT_VALUE] > 1000000)
                    {
                        m_capacity[CURRENT_VALUE] = 1000000;
                    }
                    return m_capacity[CURRENT_VALUE];
                }
            }
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_capacity[CURRENT_VALUE] != value)
                    {
                        // Out-of-range input is clamped rather than rejected, so setting -5 stores
                        // 0.
                        if (value < 0)
                        {
                            value = 0;
                        }
                        if (value > 1000000)
                        {
                            value = 1000000;
                        }
                        m_capacity[CURRENT_VALUE] = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        public int CellNumber
        {
            get
            {
                // The number given to the constructor also decides the persistence section, the
                // default names and the audit entry names.
                using (TimedLock.Lock(this))
                {
                    return m_cellNumber;
                }
            }
            private set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_cellNumber != value)
                    {
                        m_cellNumber = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        public bool IsDirty
        {
            get
            {
                // Read without taking the lock, unlike the other properties.
                return (m_isDirty);
            }
        }

        public string Name
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    // Names are limited to 16 characters. The getter truncates on read without
                    // changing the field.
                    if (m_name[CURRENT_VALUE].Length > 16)
                        return m_name[CURRENT_VALUE].Substring(0, 16);
                    else return m_name[CURRENT_VALUE];
                }
            }
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_name[CURRENT_VALUE] != value)
                    {
                        // The value must not be null, since its Length is read. A 20-character
                        // name keeps only its first 16 characters.
                        if (value.Length > 16)
                        {
                            value = value.Substring(0, 16);
                        }
                        m_name[CURRENT_VALUE] = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        public string Samples
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_sample[CURRENT_VALUE];
                }
            }
            set
            {
                using (TimedLock.Lock(this))
                {
                    // Held and persisted as a free string with no length limit or validation; it
                    // defaults to empty.
                    if (m_sample[CURRENT_VALUE] != value)
                    {
                        m_sample[CURRENT_VALUE] = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        public double Sensitivity
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    // Sensitivity is kept within -100.0 to 100.0 on both read and write, so
                    // setting 150.0 stores 100.0.
                    if (m_sensitivity[CURRENT_VALUE] < -100.0)
                    {
                        m_sensitivity[CURRENT_VALUE] = -100.0;
                    }
                    if (m_sensitivity[CURRENT_VALUE] > 100.0)
                    {
                        m_sensitivity[CURRENT_VALUE] = 100.0;
                    }
                    return m_sensitivity[CURRENT_VALUE];
                }
            }
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_sensitivity[CURRENT_VALUE] != value)
                    {
                        if (value < -100.0)
                        {
                            value = -100.0;
                        }
                        if (value > 100.0)
                        {
                            value = 100.0;
                        }
                        m_sensitivity[CURRENT_VALUE] = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        public string SerialNumber
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    // Serial numbers follow the same 16-character limit as Name, truncated on both
                    // write and read.
                    if (m_serialNumber[CURRENT_VALUE].Length > 16)
                        return m_serialNumber[CURRENT_VALUE].Substring(0, 16);
                    else return m_serialNumber[CURRENT_VALUE];
                }
            }
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_serialNumber[CURRENT_VALUE] != value)
                    {
                        if (value.Length > 16)
                        {
                            value = value.Substring(0, 16);
                        }
                        m_serialNumber[CURRENT_VALUE] = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        public double Trim
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    // Trim is kept within 0.5 to 1.5, so setting 0.3 stores 0.5. Changes to Trim
                    // are audited after each save.
                    if (m_trim[CURRENT_VALUE] < 0.5)
                    {
                        m_trim[CURRENT_VALUE] = 0.5;
                    }
                    if (m_trim[CURRENT_VALUE] > 1.5)
                    {
                        m_trim[CURRENT_VALUE] = 1.5;
                    }
                    return m_trim[CURRENT_VALUE];
                }
            }
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_trim[CURRENT_VALUE] != value)
                    {
                        if (value < 0.5)
                        {
                            value = 0.5;
                        }
                        if (value > 1.5)
                        {
                            value = 1.5;
                        }
                        m_trim[CURRENT_VALUE] = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        public double Zero
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    // Zero is kept within 0 to 16777215, so a negative value stores 0. Changes to
                    // Zero are audited after each save.
                    if (m_zero[CURRENT_VALUE] < 0)
                    {
                        m_zero[CURRENT_VALUE] = 0;
                    }
                    if (m_zero[CURRENT_VALUE] > 16777215)
                    {
                        m_zero[CURRENT_VALUE] = 16777215;
                    }
                    return m_zero[CURRENT_VALUE];
                }
            }
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_zero[CURRENT_VALUE] != value)
                    {
                        if (value < 0)
                        {
                            value = 0;
                        }
                        if (value > 16777215)
                        {
                            value = 16777215;
                        }
                        m_zero[CURRENT_VALUE] = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        #endregion
    }
}
