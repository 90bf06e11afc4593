/*
 * Holds one scale's configuration, loads it from and saves it to the persistence store under a
 * section named "Scale" plus the scale number, and queues audit-trail entries for values that
 * changed between saves. Per-scale calibration and display values live in two-slot arrays: slot 0
 * (CURRENT_VALUE) is what the properties read and write, and slot 1 (PREVIOUS_VALUE) is a snapshot
 * taken by CopyCurrentToPrevious in PostLoad and PostSave. PostSave compares the two slots through
 * CheckAuditValuesForChanges, queues one request per differing value, re-snapshots, then hands the
 * requests to App.AuditTrail. Property setters take TimedLock on the instance, return early on an
 * unchanged value, range-check a few inputs and set m_isDirty. A LoadSettings or SaveSettings that
 * completes without an exception clears m_isDirty, and so does the constructor.
 */
namespace EVTADOR.VIRTUi.Settings
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;
    using AuditTrail;
    using log4net;
    using EVTADOR.Settings;
    using EVTADOR.Threading;

    /// <summary>
    /// Data container class for holding scale configuration settings
    /// </summary>
    public class ScaleSettings : SettingsBase, IAuditableSettings
    {
        #region Constants

        /// <summary>
        /// Defaults for a scale. LoadDefaults assigns them directly, and LoadSettings turns most of
        /// them into strings that it passes to GetSetting as the fallback for each key.
        /// </summary>
        private const CalibrationType CALIBRATION_TYPE = CalibrationType.SectionMatch;
        /// <summary>
        /// CLC is the fallback for both the "CLC" and the "SECTIONCAP" keys, and LoadDefaults
        /// assigns it to both string properties.
        /// </summary>
        private const string CLC = "";
        /// <summary>
        /// Index of the live slot in every two-slot array. LoadSettings and SaveSettings index with
        /// the literal 0, which is the same slot.
        /// </summary>
        private const int CURRENT_VALUE = 0;
        private const DigitalFilters DIGITAL_FILTER = DigitalFilters.Heavy;
        private const bool ENABLE_STREAMING = false;
        private const FilterThresholds FILTER_THRESHOLD = FilterThresholds.Ten;
        /// <summary>
        /// This default lies inside the 0 to 999999 range that the Grads setter enforces, although
        /// defaults are assigned without going through that setter.
        /// </summary>
        private const int GRADS = 6000;
        private const iQubePacketFormats IQUBE_PACKET_FORMAT = iQubePacketFormats.Single;
        private const iQubeStreamDestinations IQUBE_STREAM_DEST = iQubeStreamDestinations.OFF;
        private const iQubeStreamFormats IQUBE_STREAM_FORMAT = iQubeStreamFormats.DIAG;
        private const int IQUBE_SYSTEM = 1;
        /// <summary>
        /// Format for the default Name and for ToString. For scale 3 it yields "SCALE#3". Audit
        /// entry names use the separate "Scale #{0}" pattern.
        /// </summary>
        private const string IQUBE_SYSTEMNAME = "SCALE#{0}";
        private const int MOTION_BAND = 1;
        private const OverloadRanges OVERLOAD = OverloadRanges.FullScalePlusTwoPercent;
        /// <summary>
        /// Index of the snapshot slot that CopyCurrentToPrevious writes and that
        /// CheckSingleAuditValueForChange reads as the earlier value.
        /// </summary>
        private const int PREVIOUS_VALUE = 1;
        private const DecimalPoints PRIMARY_DECIMAL_POINT = DecimalPoints.OneFixedZero;
        private const DisplayDivisions PRIMARY_DISPLAY_DIVISION = DisplayDivisions.TwoDiv;
        private const UnitsTypes PRIMARY_UNITS = UnitsTypes.LB;
        private const RegulatoryModes REGULATORY_MODE = RegulatoryModes.NTEP;
        private const string SEC_C = "";
        private const DecimalPoints SECONDARY_DECIMAL_POINT = DecimalPoints.OneFixedZero;
        private const DisplayDivisions SECONDARY_DISPLAY_DIVISION = DisplayDivisions.OneDiv;
        /// <summary>
        /// Default for SecondaryMultiplier. It falls inside the 0.00001 to 9999.99 range that the
        /// property's setter accepts.
        /// </summary>
        private const float SECONDARY_MULTIPLIER = 0.4592f;
        private const UnitsTypes SECONDARY_UNITS = UnitsTypes.KG;
        private const SectionTypes SECTION_TYPE = SectionTypes.Paired;
        private const SimulatedCell SIMULATED_CELL = SimulatedCell.NONE;
        private const TareFunctions TARE_FUNCTION = TareFunctions.Both;
        /// <summary>
        /// Only LoadDefaults applies this value. No persisted key stores m_unitID.
        /// </summary>
        private const int UNIT_ID = 0;
        /// <summary>
        /// Both zero defaults fall inside the inclusive 0 to 100 range that the ZeroRange and
        /// ZeroTrackBand setters accept.
        /// </summary>
        private const float ZERO_RANGE = 1.9f;
        private const float ZERO_TRACK = 3.0f;

        #endregion Constants

        #region Fields

        /// <summary>
        /// One log4net logger per type, named from the declaring type found through reflection.
        /// Every method guards its entry and exit messages with IsInfoEnabled, so nothing is logged
        /// unless Info is on.
        /// </summary>
        private readonly static ILog m_logger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The single-valued settings (streaming flag, name, packet format, simulated cell, stream
        /// destination and format, unit id) have no snapshot slot, so changes to them never produce
        /// audit entries.
        /// </summary>
        private bool m_enableStreaming;
        /// <summary>
        /// Set by every setter that actually changes a value and by LoadDefaults. Cleared by the
        /// constructor and by a LoadSettings or SaveSettings that finishes without an exception.
        /// </summary>
        private bool m_isDirty;
        private string m_name;
        private iQubePacketFormats m_packetFormat;
        /// <summary>
        /// Chooses the persistence section ("Scale" + number, for example "Scale2") and the number
        /// used in audit entry names. The constructor sets it before Load, because LoadSettings
        /// builds its section name from it.
        /// </summary>
        private int m_scaleNumber;
        /// <summary>
        /// Provides the user name written into each audit request. It is dereferenced only when a
        /// value has changed.
        /// </summary>
        private readonly ISecurityManager m_securityManager;
        private SimulatedCell m_simulatedCell;
        private iQubeStreamDestinations m_streamDestination;
        private iQubeStreamFormats m_streamFormat;
        private int m_unitID;
        /// <summary>
        /// Cell numbers linked to this scale, persisted as a comma-separated string. When it holds
        /// exactly one entry, CalType is forced to TwoPoint.
        /// </summary>
        private List<int> m_assignedCells = new List<int>();
        /// <summary>
        /// Scale numbers linked to this scale, persisted the same way as the cells. No rule in this
        /// class depends on its contents.
        /// </summary>
        private List<int> m_assignedScales = new List<int>();
        /// <summary>
        /// Audit requests built during PostSave. PostSave dispatches them and then empties this
        /// list.
        /// </summary>
        private List<AddValueChangedEntryRequest> m_auditTrailEntries = new List<AddValueChangedEntryRequest>();
        /// <summary>
        /// Each array from here on has two slots: CURRENT_VALUE (0) holds the live value and
        /// PREVIOUS_VALUE (1) holds the value as of the last PostLoad or PostSave. The arrays are
        /// created once and never reassigned, so the slot layout stays fixed for the object's
        /// lifetime.
        /// </summary>
        private float[] m_calibrationWeightValue = new float[2];
        private float[] m_calMultiplier = new float[2];
        private CalibrationType[] m_calType = new CalibrationType[2];
        /// <summary>
        /// CLC, section capacity and the two filter arrays are copied by CopyCurrentToPrevious, but
        /// CheckAuditValuesForChanges never compares them, so their changes produce no audit
        /// entries.
        /// </summary>
        private string[] m_clc = new string[2];
        private DigitalFilters[] m_filterSensitivity = new DigitalFilters[2];
        private FilterThresholds[] m_filterThreshold = new FilterThresholds[2];
        private int[] m_grads = new int[2];
        private int[] m_linearCounts1 = new int[2];
        private int[] m_linearCounts2 = new int[2];
        private int[] m_linearCounts3 = new int[2];
        private int[] m_linearCounts4 = new int[2];
        private int[] m_linearCounts5 = new int[2];
        private float[] m_linearWeight1 = new float[2];
        private float[] m_linearWeight2 = new float[2];
        private float[] m_linearWeight3 = new float[2];
        private float[] m_linearWeight4 = new float[2];
        private float[] m_linearWeight5 = new float[2];
        private int[] m_motionBand = new int[2];
        private OverloadRanges[] m_overload = new OverloadRanges[2];
        private DecimalPoints[] m_primaryDecimalPoint = new DecimalPoints[2];
        private DisplayDivisions[] m_primaryDisplayDivisions = new DisplayDivisions[2];
        private UnitsTypes[] m_primaryUnits = new UnitsTypes[2];
        private RegulatoryModes[] m_regulatoryAgency = new RegulatoryModes[2];
        private DecimalPoints[] m_secondaryDecimalPoint = new DecimalPoints[2];
        private DisplayDivisions[] m_secondaryDisplayDivisions = new DisplayDivisions[2];
        private float[] m_secondaryMultiplier = new float[2];
        private UnitsTypes[] m_secondaryUnits = new UnitsTypes[2];
        private string[] m_sectionCapacity = new string[2];
        private SectionTypes[] m_sectionType = new SectionTypes[2];
        private float[] m_spanCoefficient = new float[2];
        private TareFunctions[] m_tareFunction = new TareFunctions[2];
        private float[] m_temporaryZero = new float[2];
        private float[] m_zeroCoefficient = new float[2];
        private float[] m_zeroRange = new float[2];
        private float[] m_zeroTrackBand = new float[2];

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Stores the scale number and security manager before calling the inherited Load, because
        /// LoadSettings derives its section from m_scaleNumber and later audits read
        /// m_securityManager. Dirty is then cleared, so a newly built object reports no pending
        /// changes whatever Load set.
        /// </summary>
        public ScaleSettings(int scaleNumber, IPersistSettings persistSettings, ISecurityManager securityManager)
            : base(persistSettings)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering ScaleSettings");

            // Every method here uses the same try/finally shape, so the exit message is logged
            // even when the body throws or returns early.
            try
            {
                m_scaleNumber = scaleNumber;
                m_securityManager = securityManager;
                this.Load();
                m_isDirty = false;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting ScaleSettings");
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Reads each key from the scale's section, passing a default string and the decrypt
        /// functor, and parses the text back into typed values. Returns true when every key parses.
        /// Any exception is logged and turned into false. Fields are assigned one at a time, so a
        /// failure keeps the new values already read, keeps the prior values for the rest, and
        /// leaves m_isDirty unchanged.
        /// </summary>
        protected override bool LoadSettings(IPersistSettings persistSettings)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering LoadSettings");

            try
            {
                // Holds TimedLock on this instance for the whole read, the same lock that every
                // property accessor takes.
                using (TimedLock.Lock(this))
                {
                    // Scale 12 gives "Scale12". Invariant culture keeps the digits plain, and
                    // SaveSettings builds the same name.
                    string sectionName = "Scale" + m_scaleNumber.ToString(CultureInfo.InvariantCulture);
                    SettingsDecryptFunctor decryptFunctor = new SettingsDecryptFunctor(this.Decrypt);

                    try
                    {
                        // All reads write slot 0 only. Slot 1 is refreshed separately by
                        // CopyCurrentToPrevious in PostLoad.
                        m_clc[0] = persistSettings.GetSetting(sectionName, "CLC", CLC, decryptFunctor);
                        m_sectionCapacity[0] = persistSettings.GetSetting(sectionName, "SECTIONCAP", CLC, decryptFunctor);
                        // A missing name falls back to "SCALE#n". The stored text is taken as-is,
                        // without the 11-character cut that the Name setter applies.
                        m_name = persistSettings.GetSetting(sectionName, "Name", string.Format(ScaleSettings.IQUBE_SYSTEMNAME, m_scaleNumber), decryptFunctor);
                        // Values read here skip the setters' range checks. For example, a stored
                        // Graduations of 2000000 is accepted, even though the Grads setter would
                        // reject it.
                        m_grads[0] = Int32.Parse(persistSettings.GetSetting(sectionName, "Graduations", GRADS.ToString(CultureInfo.InvariantCulture), decryptFunctor), CultureInfo.InvariantCulture);
                        // Floats parse with invariant culture, and their defaults are formatted
                        // with it, so "1.9" round-trips on any machine. Stored text that is not in
                        // invariant format either parses to a different number or throws
                        // FormatException and fails the load.
                        m_zeroTrackBand[0] = Single.Parse(persistSettings.GetSetting(sectionName, "ZeroTrackBand", ZERO_TRACK.ToString(CultureInfo.InvariantCulture), decryptFunctor), CultureInfo.InvariantCulture);
                        m_zeroRange[0] = Single.Parse(persistSettings.GetSetting(sectionName, "ZeroRange", ZERO_RANGE.ToString(CultureInfo.InvariantCulture), decryptFunctor), CultureInfo.InvariantCulture);
                        m_motionBand[0] = Int32.Parse(persistSettings.GetSetting(sectionName, "MotionBand", ScaleSettings.MOTION_BAND.ToString(), decryptFunctor), CultureInfo.InvariantCulture);
                        // Enum.Parse is called with ignoreCase true, so a stored member name in
                        // any letter case parses. Text that matches no member throws
                        // ArgumentException, which makes the load return false.
                        m_overload[0] = (OverloadRanges)Enum.Parse(typeof(OverloadRanges), persistSettings.GetSetting(sectionName, "Overload", ScaleSettings.OVERLOAD.ToString(), decryptFunctor), true);
                        m_filterSensitivity[0] = (DigitalFilters)Enum.Parse(typeof(DigitalFilters), persistSettings.GetSetting(sectionName, "DigitalFilter", ScaleSettings.DIGITAL_FILTER.ToString(), decryptFunctor), true);
                        m_filterThreshold[0] = (FilterThresholds)Enum.Parse(typeof(FilterThresholds), persistSettings.GetSetting(sectionName, "DigitalFilterThreshold", ScaleSettings.FILTER_THRESHOLD.ToString(), decryptFunctor), true);
                        m_primaryDecimalPoint[0] = (DecimalPoints)Enum.Parse(typeof(DecimalPoints), persistSettings.GetSetting(sectionName, "PrimaryDecimalPoint", ScaleSettings.PRIMARY_DECIMAL_POINT.ToString(), decryptFunctor), true);
                        m_primaryDisplayDivisions[0] = (DisplayDivisions)Enum.Parse(typeof(DisplayDivisions), persistSettings.GetSetting(sectionName, "PrimaryDisplayDivisions", ScaleSettings.PRIMARY_DISPLAY_DIVISION.ToString(), decryptFunctor), true);
                        m_primaryUnits[0] = (UnitsTypes)Enum.Parse(typeof(UnitsTypes), persistSettings.GetSetting(sectionName, "PrimaryUnits", ScaleSettings.PRIMARY_UNITS.ToString(), decryptFunctor), true);
                        m_secondaryDecimalPoint[0] = (DecimalPoints)Enum.Parse(typeof(DecimalPoints), persistSettings.GetSetting(sectionName, "SecondaryDecimalPoint", ScaleSettings.SECONDARY_DECIMAL_POINT.ToString(), decryptFunctor), true);
                        m_secondaryDisplayDivisions[0] = (DisplayDivisions)Enum.Parse(typeof(DisplayDivisions), persistSettings.GetSetting(sectionName, "SecondaryDisplayDivisions", ScaleSettings.SECONDARY_DISPLAY_DIVISION.ToString(), decryptFunctor), true);
                        m_secondaryUnits[0] = (UnitsTypes)Enum.Parse(typeof(UnitsTypes), persistSettings.GetSetting(sectionName, "SecondaryUnits", ScaleSettings.SECONDARY_UNITS.ToString(), decryptFunctor), true);
                        m_secondaryMultiplier[0] = Single.Parse(persistSettings.GetSetting(sectionName, "SecondaryMultiplier", ScaleSettings.SECONDARY_MULTIPLIER.ToString(CultureInfo.InvariantCulture), decryptFunctor), CultureInfo.InvariantCulture);
                        m_tareFunction[0] = (TareFunctions)Enum.Parse(typeof(TareFunctions), persistSettings.GetSetting(sectionName, "TareFunc", ScaleSettings.TARE_FUNCTION.ToString(), decryptFunctor), true);
                        // Stream destination, stream format and packet format are plain fields, so
                        // they are read without a slot index.
                        m_streamDestination = (iQubeStreamDestinations)Enum.Parse(typeof(iQubeStreamDestinations), persistSettings.GetSetting(sectionName, "StreamDestination", ScaleSettings.IQUBE_STREAM_DEST.ToString(), decryptFunctor), true);
                        m_streamFormat = (iQubeStreamFormats)Enum.Parse(typeof(iQubeStreamFormats), persistSettings.GetSetting(sectionName, "iQubeStreamFormat", ScaleSettings.IQUBE_STREAM_FORMAT.ToString(), decryptFunctor), true);
                        m_packetFormat = (iQubePacketFormats)Enum.Parse(typeof(iQubePacketFormats), persistSettings.GetSetting(sectionName, "iQubePacketFormat", ScaleSettings.IQUBE_PACKET_FORMAT.ToString(), decryptFunctor), true);
                        m_regulatoryAgency[0] = (RegulatoryModes)Enum.Parse(typeof(RegulatoryModes), persistSettings.GetSetting(sectionName, "RegulatoryMode", ScaleSettings.REGULATORY_MODE.ToString(), decryptFunctor), true);

                        // Scale 1 gets "1,2,3,4" as its fallback and every other scale gets an
                        // empty string, which DeserializeAssignedCells turns into an empty list.
                        if (this.ScaleNumber == 1) //Add 1-4 by default to the master.
                        {
                            m_assignedCells = DeserializeAssignedCells(persistSettings.GetSetting(sectionName, "assignedCells", "1,2,3,4", decryptFunctor));
                        }
                        else
                        {
                            m_assignedCells = DeserializeAssignedCells(persistSettings.GetSetting(sectionName, "assignedCells", string.Empty, decryptFunctor));
                        }

                        m_assignedScales = DeserializeAssignedScales(persistSettings.GetSetting(sectionName, "assignedScales", string.Empty, decryptFunctor));
                        // This Enum.Parse overload has no ignoreCase argument, so the stored name
                        // must match the member's letter case exactly.
                        m_simulatedCell = (SimulatedCell)Enum.Parse(typeof(SimulatedCell), persistSettings.GetSetting(sectionName, "simulatedCell", ScaleSettings.SIMULATED_CELL.ToString(), decryptFunctor));
                        // Boolean.Parse accepts "True" or "False" in any case, which matches what
                        // bool.ToString writes in SaveSettings. The key is the literal text
                        // "m_enableStreaming".
                        m_enableStreaming = Boolean.Parse(persistSettings.GetSetting(sectionName, "m_enableStreaming", ENABLE_STREAMING.ToString(), decryptFunctor));
                        // The calibration fallbacks are literal strings that match LoadDefaults:
                        // 20000 for the calibration weight, 1 for the temporary zero and the
                        // multiplier, and 0 for the coefficients and linearization points.
                        m_calibrationWeightValue[0] = Single.Parse(persistSettings.GetSetting(sectionName, "calibrationWeightValue", "20000", decryptFunctor), CultureInfo.InvariantCulture);
                        m_zeroCoefficient[0] = Single.Parse(persistSettings.GetSetting(sectionName, "zeroCoefficient", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        m_spanCoefficient[0] = Single.Parse(persistSettings.GetSetting(sectionName, "spanCoefficient", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        m_temporaryZero[0] = Single.Parse(persistSettings.GetSetting(sectionName, "temporaryZero", "1", decryptFunctor), CultureInfo.InvariantCulture);
                        m_calMultiplier[0] = Single.Parse(persistSettings.GetSetting(sectionName, "calMultiplier", "1", decryptFunctor), CultureInfo.InvariantCulture);
                        // Five separate linearization points, each a weight with a matching count,
                        // stored under numbered keys from 1 to 5.
                        m_linearWeight1[0] = Single.Parse(persistSettings.GetSetting(sectionName, "linearWeight1", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        m_linearWeight2[0] = Single.Parse(persistSettings.GetSetting(sectionName, "linearWeight2", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        m_linearWeight3[0] = Single.Parse(persistSettings.GetSetting(sectionName, "linearWeight3", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        m_linearWeight4[0] = Single.Parse(persistSettings.GetSetting(sectionName, "linearWeight4", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        m_linearWeight5[0] = Single.Parse(persistSettings.GetSetting(sectionName, "linearWeight5", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        m_linearCounts1[0] = Int32.Parse(persistSettings.GetSetting(sectionName, "linearCounts1", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        m_linearCounts2[0] = Int32.Parse(persistSettings.GetSetting(sectionName, "linearCounts2", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        m_linearCounts3[0] = Int32.Parse(persistSettings.GetSetting(sectionName, "linearCounts3", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        m_linearCounts4[0] = Int32.Parse(persistSettings.GetSetting(sectionName, "linearCounts4", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        m_linearCounts5[0] = Int32.Parse(persistSettings.GetSetting(sectionName, "linearCounts5", "0", decryptFunctor), CultureInfo.InvariantCulture);
                        // The calibration type is stored as read. The single-cell TwoPoint rule is
                        // applied later, by the CalType getter.
                        m_calType[0] = (CalibrationType)Enum.Parse(typeof(CalibrationType), persistSettings.GetSetting(sectionName, "CalibrationType", ScaleSettings.CALIBRATION_TYPE.ToString(), decryptFunctor), true);
                        m_sectionType[0] = (SectionTypes)Enum.Parse(typeof(SectionTypes), persistSettings.GetSetting(sectionName, "SectionType", ScaleSettings.SECTION_TYPE.ToString(), decryptFunctor), true);

                        // Reached only when every key parsed. The catch path leaves the flag as it
                        // was.
                        m_isDirty = false;
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and swallowed, so the caller sees only the false
                        // result.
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
        /// Copies every live slot into its snapshot slot, so the next PostSave reports only the
        /// edits made after this point. Then it runs the base PostLoad.
        /// </summary>
        protected override void PostLoad()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering PostLoad");

            try
            {
                // Copy our recently loaded settings to our previous value
                this.CopyCurrentToPrevious();
                base.PostLoad();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting PostLoad");
            }
        }

        /// <summary>
        /// Compares the slots first and re-snapshots second. In the reverse order both slots would
        /// already match and no change would ever be recorded. For example, if Grads went from 6000
        /// to 5000 since the last snapshot, one request named "Scale #1 Graduations" is built with
        /// "6000" and "5000", sent, and then the snapshot becomes 5000.
        /// </summary>
        protected override void PostSave()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering PostSave");

            try
            {
                this.CheckAuditValuesForChanges();

                this.CopyCurrentToPrevious();

                foreach (AddValueChangedEntryRequest request in m_auditTrailEntries)
                {
                    // Checked for each request. When App.AuditTrail is null, the queued requests
                    // are simply dropped by the Clear that follows.
                    if (App.AuditTrail != null)
                    {
                        App.AuditTrail.AddEntry(request);
                    }
                }

                // Emptied so that the next PostSave starts fresh. Otherwise requests already sent
                // would be sent again.
                m_auditTrailEntries.Clear();

                base.PostSave();
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting PostSave");
            }
        }

        /// <summary>
        /// Writes every persisted setting as text under the scale's section through the encrypt
        /// functor. Enums are written by name and numbers in invariant culture, so LoadSettings can
        /// parse them back. Returns true and clears m_isDirty only when all writes return. An
        /// exception is logged and turned into false. UnitID is not among the keys written.
        /// </summary>
        protected override bool SaveSettings(IPersistSettings persistSettings)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering SaveSettings");

            try
            {
                // Holds the same per-instance TimedLock as the property accessors while reading
                // the fields to write.
                using (TimedLock.Lock(this))
                {
                    try
                    {
                        // Must match the section name in LoadSettings exactly, or saved values
                        // would be written to a section that the next load never reads.
                        string sectionName = "Scale" + m_scaleNumber.ToString(CultureInfo.InvariantCulture);
                        SettingsEncryptFunctor encryptFunctor = new SettingsEncryptFunctor(this.Encrypt);
                        persistSettings.SaveSetting(sectionName, "CLC", m_clc[0], encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "SECTIONCAP", m_sectionCapacity[0], encryptFunctor);
                        // Written as held. Through the Name setter that is at most 11 characters,
                        // but a longer loaded name is written back unchanged.
                        persistSettings.SaveSetting(sectionName, "Name", m_name, encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "Graduations", m_grads[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "ZeroRange", m_zeroRange[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "ZeroTrackBand", m_zeroTrackBand[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "MotionBand", m_motionBand[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "Overload", m_overload[0].ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "DigitalFilter", m_filterSensitivity[0].ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "DigitalFilterThreshold", m_filterThreshold[0].ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "PrimaryDecimalPoint", m_primaryDecimalPoint[0].ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "PrimaryDisplayDivisions", m_primaryDisplayDivisions[0].ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "PrimaryUnits", m_primaryUnits[0].ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "SecondaryDecimalPoint", m_secondaryDecimalPoint[0].ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "SecondaryDisplayDivisions", m_secondaryDisplayDivisions[0].ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "SecondaryUnits", m_secondaryUnits[0].ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "SecondaryMultiplier", m_secondaryMultiplier[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "TareFunc", m_tareFunction[0].ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "StreamDestination", m_streamDestination.ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "iQubeStreamFormat", m_streamFormat.ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "iQubePacketFormat", m_packetFormat.ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "RegulatoryMode", m_regulatoryAgency[0].ToString(), encryptFunctor);
                        // Lists are serialized as comma-separated numbers, so [1,2,3,4] becomes
                        // "1,2,3,4" and an empty list becomes an empty string.
                        persistSettings.SaveSetting(sectionName, "assignedCells", this.SerializeAssignedCells(m_assignedCells), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "assignedScales", this.SerializeAssignedScales(m_assignedScales), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "simulatedCell", m_simulatedCell.ToString(), encryptFunctor);
                        // Writes "True" or "False", the form that Boolean.Parse reads back in
                        // LoadSettings.
                        persistSettings.SaveSetting(sectionName, "m_enableStreaming", m_enableStreaming.ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "calibrationWeightValue", m_calibrationWeightValue[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "zeroCoefficient", m_zeroCoefficient[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "spanCoefficient", m_spanCoefficient[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "temporaryZero", m_temporaryZero[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "calMultiplier", m_calMultiplier[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "linearWeight1", m_linearWeight1[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "linearWeight2", m_linearWeight2[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "linearWeight3", m_linearWeight3[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "linearWeight4", m_linearWeight4[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "linearWeight5", m_linearWeight5[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "linearCounts1", m_linearCounts1[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "linearCounts2", m_linearCounts2[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "linearCounts3", m_linearCounts3[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "linearCounts4", m_linearCounts4[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "linearCounts5", m_linearCounts5[0].ToString(CultureInfo.InvariantCulture), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "CalibrationType", m_calType[0].ToString(), encryptFunctor);
                        persistSettings.SaveSetting(sectionName, "SectionType", m_sectionType[0].ToString(), encryptFunctor);

                        // Reached only after every SaveSetting call has returned.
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

        /// <summary>
        /// Queues one audit request for each of 31 two-slot settings whose live slot differs from
        /// its snapshot. Names take the form "Scale #n &lt;label&gt;", for example "Scale #2 Zero
        /// Range". CLC, section capacity, the two filter settings and all single-valued fields are
        /// not checked here.
        /// </summary>
        private void CheckAuditValuesForChanges()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering CheckAuditValuesForChanges");

            try
            {
                this.CheckSingleAuditValueForChange(m_grads, string.Format("Scale #{0} Graduations", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_zeroRange, string.Format("Scale #{0} Zero Range", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_zeroTrackBand, string.Format("Scale #{0} Zero Track Band", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_motionBand, string.Format("Scale #{0} Motion Band", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_overload, string.Format("Scale #{0} Overload", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_primaryDecimalPoint, string.Format("Scale #{0} Primary Decimal Point", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_primaryDisplayDivisions, string.Format("Scale #{0} Primary Display Divisions", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_primaryUnits, string.Format("Scale #{0} Primary Units", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_secondaryDecimalPoint, string.Format("Scale #{0} Secondary Decimal Point", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_secondaryDisplayDivisions, string.Format("Scale #{0} Secondary Display Divisions", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_secondaryUnits, string.Format("Scale #{0} Secondary Units", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_secondaryMultiplier, string.Format("Scale #{0} Secondary Multiplier", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_tareFunction, string.Format("Scale #{0} Tare Function", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_regulatoryAgency, string.Format("Scale #{0} Regulatory Agency", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_calibrationWeightValue, string.Format("Scale #{0} Calibration Weight Value", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_zeroCoefficient, string.Format("Scale #{0} Zero Coefficient", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_spanCoefficient, string.Format("Scale #{0} Span Coefficient", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_temporaryZero, string.Format("Scale #{0} Temporary Zero", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_calMultiplier, string.Format("Scale #{0} Calibration Multiplier", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_linearWeight1, string.Format("Scale #{0} Linear Weight 1", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_linearWeight2, string.Format("Scale #{0} Linear Weight 2", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_linearWeight3, string.Format("Scale #{0} Linear Weight 3", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_linearWeight4, string.Format("Scale #{0} Linear Weight 4", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_linearWeight5, string.Format("Scale #{0} Linear Weight 5", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_linearCounts1, string.Format("Scale #{0} Linear Counts 1", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_linearCounts2, string.Format("Scale #{0} Linear Counts 2", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_linearCounts3, string.Format("Scale #{0} Linear Counts 3", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_linearCounts4, string.Format("Scale #{0} Linear Counts 4", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_linearCounts5, string.Format("Scale #{0} Linear Counts 5", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_calType, string.Format("Scale #{0} Calibration Type", m_scaleNumber));
                this.CheckSingleAuditValueForChange(m_sectionType, string.Format("Scale #{0} Section Type", m_scaleNumber));
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting CheckAuditValuesForChanges");
            }
        }

        /// <summary>
        /// Takes System.Array, so a single method handles float, int and enum slots. GetValue boxes
        /// each slot and Object.Equals compares the boxed values by type and value, so 1.9f against
        /// 1.9f counts as equal. On a difference, the request gets the snapshot text first, then
        /// the live text, then the current principal's identity name. For example, a zero range
        /// array holding {2.5, 1.9} yields "1.9" then "2.5". The array needs at least two slots, or
        /// GetValue(1) throws.
        /// </summary>
        private void CheckSingleAuditValueForChange(Array array, string entryName)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering CheckSingleAuditValueForChange");

            try
            {
                if (!Object.Equals(array.GetValue(1), array.GetValue(0)))
                {
                    m_auditTrailEntries.Add(new AddValueChangedEntryRequest(entryName, array.GetValue(1).ToString(), array.GetValue(0).ToString(), m_securityManager.CurrentPrincipal.Identity.Name));
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting CheckSingleAuditValueForChange");
            }
        }

        /// <summary>
        /// Copies the current to previous.
        /// </summary>
        private void CopyCurrentToPrevious()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering CopyCurrentToPrevious");

            try
            {
                m_clc[PREVIOUS_VALUE] = m_clc[CURRENT_VALUE];
                m_sectionCapacity[PREVIOUS_VALUE] = m_sectionCapacity[CURRENT_VALUE];
                m_grads[PREVIOUS_VALUE] = m_grads[CURRENT_VALUE];
                m_zeroTrackBand[PREVIOUS_VALUE] = m_zeroTrackBand[CURRENT_VALUE];
                m_zeroRange[PREVIOUS_VALUE] = m_zeroRange[CURRENT_VALUE];
                m_motionBand[PREVIOUS_VALUE] = m_motionBand[CURRENT_VALUE];
                m_overload[PREVIOUS_VALUE] = m_overload[CURRENT_VALUE];
                m_filterSensitivity[PREVIOUS_VALUE] = m_filterSensitivity[CURRENT_VALUE];
                m_filterThreshold[PREVIOUS_VALUE] = m_filterThreshold[CURRENT_VALUE];
                m_primaryDecimalPoint[PREVIOUS_VALUE] = m_primaryDecimalPoint[CURRENT_VALUE];
                m_primaryDisplayDivisions[PREVIOUS_VALUE] = m_primaryDisplayDivisions[CURRENT_VALUE];
                m_primaryUnits[PREVIOUS_VALUE] = m_primaryUnits[CURRENT_VALUE];
                m_secondaryDecimalPoint[PREVIOUS_VALUE] = m_secondaryDecimalPoint[CURRENT_VALUE];
                m_secondaryDisplayDivisions[PREVIOUS_VALUE] = m_secondaryDisplayDivisions[CURRENT_VALUE];
                m_secondaryUnits[PREVIOUS_VALUE] = m_secondaryUnits[CURRENT_VALUE];
                m_secondaryMultiplier[PREVIOUS_VALUE] = m_secondaryMultiplier[CURRENT_VALUE];
                m_tareFunction[PREVIOUS_VALUE] = m_tareFunction[CURRENT_VALUE];
                m_regulatoryAgency[PREVIOUS_VALUE] = m_regulatoryAgency[CURRENT_VALUE];
                m_calibrationWeightValue[PREVIOUS_VALUE] = m_calibrationWeightValue[CURRENT_VALUE];
                m_zeroCoefficient[PREVIOUS_VALUE] = m_zeroCoefficient[CURRENT_VALUE];
                m_spanCoefficient[PREVIOUS_VALUE] = m_spanCoefficient[CURRENT_VALUE];
                m_temporaryZero[PREVIOUS_VALUE] = m_temporaryZero[CURRENT_VALUE];
                m_calMultiplier[PREVIOUS_VALUE] = m_calMultiplier[CURRENT_VALUE];
                m_linearWeight1[PREVIOUS_VALUE] = m_linearWeight1[CURRENT_VALUE];
                m_linearWeight2[PREVIOUS_VALUE] = m_linearWeight2[CURRENT_VALUE];
                m_linearWeight3[PREVIOUS_VALUE] = m_linearWeight3[CURRENT_VALUE];
                m_linearWeight4[PREVIOUS_VALUE] = m_linearWeight4[CURRENT_VALUE];
                m_linearWeight5[PREVIOUS_VALUE] = m_linearWeight5[CURRENT_VALUE];
                m_linearCounts1[PREVIOUS_VALUE] = m_linearCounts1[CURRENT_VALUE];
                m_linearCounts2[PREVIOUS_VALUE] = m_linearCounts2[CURRENT_VALUE];
                m_linearCounts3[PREVIOUS_VALUE] = m_linearCounts3[CURRENT_VALUE];
                m_linearCounts4[PREVIOUS_VALUE] = m_linearCounts4[CURRENT_VALUE];
                m_linearCounts5[PREVIOUS_VALUE] = m_linearCounts5[CURRENT_VALUE];
                m_calType[PREVIOUS_VALUE] = m_calType[CURRENT_VALUE];
                m_sectionType[PREVIOUS_VALUE] = m_sectionType[CURRENT_VALUE];
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting CopyCurrentToPrevious");
            }
        }

        /// <summary>
        /// Splits on commas and parses each piece with invariant culture. An empty string yields an
        /// empty list, and "1,2,3,4" yields [1,2,3,4]. Int32.Parse allows whitespace around a
        /// number, so "1, 2" works. "1,,2" or a trailing comma produces an empty piece that throws
        /// FormatException, which LoadSettings reports as a failed load. Duplicates and order are
        /// kept as given.
        /// </summary>
        private List<int> DeserializeAssignedCells(string value)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering DeserializeAssignedCells");

            try
            {
                List<int> returnList = new List<int>();

                if (value != string.Empty)
                {
                    string[] identifiers = value.Split(',');

                    foreach (string s in identifiers)
                    {
                        returnList.Add(Int32.Parse(s, CultureInfo.InvariantCulture));
                    }
                }

                return returnList;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting DeserializeAssignedCells");
            }
        }

        /// <summary>
        /// Same parsing as DeserializeAssignedCells, applied to the stored scale list: an empty
        /// string gives an empty list, and a malformed piece throws into LoadSettings' catch.
        /// </summary>
        private List<int> DeserializeAssignedScales(string value)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering DeserializeAssignedScales");

            try
            {
                List<int> returnList = new List<int>();

                if (value != string.Empty)
                {
                    string[] identifiers = value.Split(',');

                    foreach (string s in identifiers)
                    {
                        returnList.Add(Int32.Parse(s, CultureInfo.InvariantCulture));
                    }
                }

                return returnList;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting DeserializeAssignedScales");
            }
        }

        /// <summary>
        /// Formats each number with invariant culture and joins the results with commas, keeping
        /// list order. [3,7] becomes "3,7", and an empty list becomes an empty string, which
        /// DeserializeAssignedCells reads back as an empty list.
        /// </summary>
        private string SerializeAssignedCells(List<int> list)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering SerializeAssignedCells");

            try
            {
                List<string> returnStrings = new List<string>();

                foreach (int i in list)
                {
                    returnStrings.Add(i.ToString(CultureInfo.InvariantCulture));
                }

                return String.Join(",", returnStrings.ToArray());
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting SerializeAssignedCells");
            }
        }

        /// <summary>
        /// Mirrors SerializeAssignedCells for the scale list. For example, [2] becomes "2" and
        /// round-trips through DeserializeAssignedScales.
        /// </summary>
        private string SerializeAssignedScales(List<int> list)
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering SerializeAssignedScales");

            try
            {
                List<string> returnStrings = new List<string>();

                foreach (int i in list)
                {
                    returnStrings.Add(i.ToString(CultureInfo.InvariantCulture));
                }

                return String.Join(",", returnStrings.ToArray());
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting SerializeAssignedScales");
            }
        }

        /// <summary>	
        /// Loads the default values for all setting values</summary>
        public override void LoadDefaults()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering LoadDefaults");

            try
            {
                using (TimedLock.Lock(this))
                {
                    m_name = string.Format(ScaleSettings.IQUBE_SYSTEMNAME, m_scaleNumber);
                    m_clc[CURRENT_VALUE] = ScaleSettings.CLC;
                    m_sectionCapacity[CURRENT_VALUE] = ScaleSettings.CLC;
                    m_grads[CURRENT_VALUE] = ScaleSettings.GRADS;
                    m_zeroTrackBand[CURRENT_VALUE] = ScaleSettings.ZERO_TRACK;
                    m_zeroRange[CURRENT_VALUE] = ScaleSettings.ZERO_RANGE;
                    m_motionBand[CURRENT_VALUE] = ScaleSettings.MOTION_BAND;
                    m_overload[CURRENT_VALUE] = ScaleSettings.OVERLOAD;
                    m_filterSensitivity[CURRENT_VALUE] = ScaleSettings.DIGITAL_FILTER;
                    m_filterThreshold[CURRENT_VALUE] = ScaleSettings.FILTER_THRESHOLD;
                    m_unitID = ScaleSettings.UNIT_ID;
                    m_primaryDecimalPoint[CURRENT_VALUE] = ScaleSettings.PRIMARY_DECIMAL_POINT;
                    m_primaryDisplayDivisions[CURRENT_VALUE] = ScaleSettings.PRIMARY_DISPLAY_DIVISION;
                    m_primaryUnits[CURRENT_VALUE] = ScaleSettings.PRIMARY_UNITS;
                    m_secondaryDecimalPoint[CURRENT_VALUE] = ScaleSettings.SECONDARY_DECIMAL_POINT;
                    m_secondaryDisplayDivisions[CURRENT_VALUE] = ScaleSettings.SECONDARY_DISPLAY_DIVISION;
                    m_secondaryUnits[CURRENT_VALUE] = ScaleSettings.SECONDARY_UNITS;
                    m_secondaryMultiplier[CURRENT_VALUE] = ScaleSettings.SECONDARY_MULTIPLIER;
                    m_tareFunction[CURRENT_VALUE] = ScaleSettings.TARE_FUNCTION;
                    m_streamDestination = ScaleSettings.IQUBE_STREAM_DEST;
                    m_streamFormat = ScaleSettings.IQUBE_STREAM_FORMAT;
                    m_packetFormat = ScaleSettings.IQUBE_PACKET_FORMAT;
                    m_regulatoryAgency[CURRENT_VALUE] = ScaleSettings.REGULATORY_MODE;
                    m_calType[CURRENT_VALUE] = ScaleSettings.CALIBRATION_TYPE;
                    // A literal 1, with no constant behind it, matching the "1" fallback that
                    // LoadSettings uses for calMultiplier.
                    m_calMultiplier[CURRENT_VALUE] = 1f;
                    m_sectionType[CURRENT_VALUE] = ScaleSettings.SECTION_TYPE;
                    m_simulatedCell = ScaleSettings.SIMULATED_CELL;
                    m_enableStreaming = ScaleSettings.ENABLE_STREAMING;
                    m_linearCounts1[CURRENT_VALUE] = 0;
                    m_linearCounts2[CURRENT_VALUE] = 0;
                    m_linearCounts3[CURRENT_VALUE] = 0;
                    m_linearCounts4[CURRENT_VALUE] = 0;
                    m_linearCounts5[CURRENT_VALUE] = 0;
                    m_linearWeight1[CURRENT_VALUE] = 0f;
                    m_linearWeight2[CURRENT_VALUE] = 0f;
                    m_linearWeight3[CURRENT_VALUE] = 0f;
                    m_linearWeight4[CURRENT_VALUE] = 0f;
                    m_linearWeight5[CURRENT_VALUE] = 0f;
                    // These literals match the strings LoadSettings falls back to: 20000, 0, 0 and
                    // 1.
                    m_calibrationWeightValue[CURRENT_VALUE] = 20000f;
                    m_zeroCoefficient[CURRENT_VALUE] = 0f;
                    m_spanCoefficient[CURRENT_VALUE] = 0f;
                    m_temporaryZero[CURRENT_VALUE] = 1f;

                    // The list is cleared in place rather than replaced, so a reference previously
                    // returned by AssignedCells sees the reset.
                    m_assignedCells.Clear();

                    // Scale 1 gets cells 1 through 4, the same as its LoadSettings fallback. Every
                    // other scale ends with no cells.
                    if (this.ScaleNumber == 1) //Add 1-4 by default to the master.
                    {
                        m_assignedCells.Add(1);
                        m_assignedCells.Add(2);
                        m_assignedCells.Add(3);
                        m_assignedCells.Add(4);
                    }

                    m_assignedScales.Clear();

                    // Set unconditionally, even when every value already matched its default.
                    m_isDirty = true;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting LoadDefaults");
            }
        }

        /// <summary>	
        /// Identifies this scale settings object by its scale number</summary>
        public override string ToString()
        {
            return string.Format(ScaleSettings.IQUBE_SYSTEMNAME, m_scaleNumber);
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets the assigned cells.
        /// </summary>
        public List<int> AssignedCells
        {
            // Returns the live list, not a copy. The lock covers only reading the reference, so
            // callers that add or remove entries change this object's cells directly, without
            // m_isDirty being set. Those edits still affect SaveSettings output and the CalType
            // single-cell rule.
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_assignedCells;
                }
            }
        }

        /// <summary>
        /// Reads the list through SerializeAssignedCells without taking the instance lock. For
        /// cells [1,2] it returns "1,2".
        /// </summary>
        public string AssignedCellsString
        {
            get
            {
                return this.SerializeAssignedCells(m_assignedCells);
            }
        }

        /// <summary>
        /// Gets the assigned scales.
        /// </summary>
        public List<int> AssignedScales
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_assignedScales;
                }
            }
        }

        /// <summary>
        /// Same as AssignedCellsString, for the scale list, also without the lock.
        /// </summary>
        public string AssignedScalesString
        {
            get
            {
                return this.SerializeAssignedScales(m_assignedScales);
            }
        }

        /// <summary>	
        /// Gets or sets the calibration multiplier value</summary>
        public float CalibrationMultiplier
        {
            // Array-backed getters all read slot 0 under the lock, never the snapshot.
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_calMultiplier[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Setter pattern used throughout: an unchanged value returns early so m_isDirty stays
            // as it was. Floats are compared with exact ==, so 0f and -0f count as equal. There is
            // no range check on the multiplier.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_calMultiplier[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_calMultiplier[ScaleSettings.CURRENT_VALUE] = value;

                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the current calibration weight value</summary>
        public float CalibrationWeightValue
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_calibrationWeightValue[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Any float is accepted. The value is audited as "Calibration Weight Value" and
            // defaults to 20000.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_calibrationWeightValue[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_calibrationWeightValue[ScaleSettings.CURRENT_VALUE] = value;

                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the calibration method type</summary>
        public CalibrationType CalType
        {
            // When exactly one cell is assigned, the getter forces slot 0 to TwoPoint before
            // returning it, without setting m_isDirty. For example, cells [2] with a stored
            // SectionMatch returns TwoPoint, and slot 0 now differs from the snapshot, so the next
            // PostSave audits the change. With zero or several cells, the stored value is returned
            // unchanged.
            get
            {
                using (TimedLock.Lock(this))
                {
                    if (m_assignedCells.Count == 1 && m_calType[ScaleSettings.CURRENT_VALUE] != CalibrationType.TwoPoint)
                    {
                        m_calType[ScaleSettings.CURRENT_VALUE] = CalibrationType.TwoPoint;
                    }

                    return m_calType[ScaleSettings.CURRENT_VALUE];
                }
            }

            // The equality check comes before the rule, so assigning the value already stored
            // never throws. With exactly one cell, any value other than TwoPoint throws
            // ArgumentOutOfRangeException and leaves the field unchanged. With zero or several
            // cells, any value is accepted.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_calType[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    if (m_assignedCells.Count == 1 && value != CalibrationType.TwoPoint)
                    {
                        throw new ArgumentOutOfRangeException();
                    }

                    m_calType[ScaleSettings.CURRENT_VALUE] = value;

                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the concentrated load capacity value.
        /// </summary>
        public string ConcentratedLoadCapacity
        {
            // A free-form string, persisted under "CLC". It has a snapshot slot but is not
            // audited.
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_clc[ScaleSettings.CURRENT_VALUE];
                }
            }

            // String != compares by value, so assigning equal text leaves the dirty flag
            // untouched. Null is accepted.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_clc[ScaleSettings.CURRENT_VALUE] != value)
                    {
                        m_clc[ScaleSettings.CURRENT_VALUE] = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        /// <summary>	
        /// Gets or sets the enable streaming mode flag</summary>
        public bool EnableStreaming
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_enableStreaming;
                }
            }

            // A plain field with no snapshot, persisted under the key "m_enableStreaming" and
            // never audited.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_enableStreaming == value)
                    {
                        return;
                    }

                    m_enableStreaming = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the digital filter sensitivity value</summary>
        public DigitalFilters FilterSensitivity
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_filterSensitivity[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Persisted under "DigitalFilter". Changes are copied into the snapshot slot but never
            // produce an audit entry.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_filterSensitivity[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_filterSensitivity[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the digitial filter threshold value</summary>
        public FilterThresholds FilterThreshold
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_filterThreshold[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Persisted under "DigitalFilterThreshold". Like FilterSensitivity, it is snapshotted
            // but not audited.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_filterThreshold[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_filterThreshold[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the graduation value</summary>
        public int Grads
        {
            // The getter reads the live slot. The setter below validates the range, while
            // LoadSettings and LoadDefaults assign directly.
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_grads[ScaleSettings.CURRENT_VALUE];
                }
            }

            // The equality check runs before the range check, so re-assigning a held value that
            // lies outside 0 to 999999 (possible after LoadSettings) returns quietly. Otherwise
            // 1000000 or -1 throws ArgumentOutOfRangeException without changing anything, and
            // 999999 is accepted.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_grads[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    if (value < 0 || value > 999999)
                    {
                        throw new ArgumentOutOfRangeException();
                    }

                    m_grads[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets the is dirty flag
        /// </summary>
        public bool IsDirty
        {
            // Read without taking the lock.
            get
            {
                return m_isDirty;
            }
        }

        /// <summary>	
        /// Gets or sets the linearization counts value (#1)</summary>
        public int LinearCounts1
        {
            // First of five linearization count and weight pairs. Counts take any int, including
            // negatives, and each count is audited on its own.
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_linearCounts1[ScaleSettings.CURRENT_VALUE];
                }
            }

            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_linearCounts1[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_linearCounts1[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the linearization counts value (#2)</summary>
        public int LinearCounts2
        {
            // Second linearization count, persisted as "linearCounts2" and defaulting to 0.
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_linearCounts2[ScaleSettings.CURRENT_VALUE];
                }
            }

            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_linearCounts2[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_linearCounts2[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the linearization counts value (#3)</summary>
        public int LinearCounts3
        {
            // Third linearization count, with no range check, audited as "Linear Counts 3".
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_linearCounts3[ScaleSettings.CURRENT_VALUE];
                }
            }

            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_linearCounts3[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_linearCounts3[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the linearization counts value (#4)</summary>
        public int LinearCounts4
        {
            // Fourth linearization count, persisted as "linearCounts4".
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_linearCounts4[ScaleSettings.CURRENT_VALUE];
                }
            }

            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_linearCounts4[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_linearCounts4[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the linearization counts value (#5)</summary>
        public int LinearCounts5
        {
            // Fifth linearization count. It is parsed with Int32.Parse on load, so non-integer
            // text fails the load.
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_linearCounts5[ScaleSettings.CURRENT_VALUE];
                }
            }

            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_linearCounts5[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_linearCounts5[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the linearization weight value (#1)</summary>
        public float LinearWeight1
        {
            // Weight paired with LinearCounts1. Any float is accepted and changes are audited as
            // "Linear Weight 1".
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_linearWeight1[ScaleSettings.CURRENT_VALUE];
                }
            }

            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_linearWeight1[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_linearWeight1[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the linearization weight value (#2)</summary>
        public float LinearWeight2
        {
            // Second linearization weight, defaulting to 0 in both LoadDefaults and LoadSettings.
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_linearWeight2[ScaleSettings.CURRENT_VALUE];
                }
            }

            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_linearWeight2[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_linearWeight2[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the linearization weight value (#3)</summary>
        public float LinearWeight3
        {
            // Third linearization weight, persisted in invariant-culture text.
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_linearWeight3[ScaleSettings.CURRENT_VALUE];
                }
            }

            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_linearWeight3[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_linearWeight3[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the linearization weight value (#4)</summary>
        public float LinearWeight4
        {
            // Fourth linearization weight, with no range check.
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_linearWeight4[ScaleSettings.CURRENT_VALUE];
                }
            }

            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_linearWeight4[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_linearWeight4[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the linearization weight value (#5)</summary>
        public float LinearWeight5
        {
            // Fifth linearization weight, audited as "Linear Weight 5".
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_linearWeight5[ScaleSettings.CURRENT_VALUE];
                }
            }

            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_linearWeight5[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_linearWeight5[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the motion band value</summary>
        public int MotionBand
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_motionBand[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Uses the same 0 to 999999 bounds as Grads, checked only after the equality test. A
            // negative band throws ArgumentOutOfRangeException.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_motionBand[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    if (value < 0 || value > 999999)
                    {
                        throw new ArgumentOutOfRangeException();
                    }

                    m_motionBand[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the name string value</summary>
        public string Name
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_name;
                }
            }

            // Equality is tested on the untruncated value, and only then is the value cut to its
            // first 11 characters. For example, "LOADING DOCK 1" is stored as "LOADING DOC".
            // Assigning that same 14-character string again compares unequal to the stored text,
            // so it is rewritten and marked dirty again. A null value throws at value.Length
            // unless the stored name is also null. The name is not audited.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_name == value)
                    {
                        return;
                    }

                    if (value.Length > 11)
                    {
                        value = value.Substring(0, 11);
                    }

                    m_name = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the overload range value</summary>
        public OverloadRanges Overload
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_overload[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Enum setters do not check that the value is a defined member. A cast integer is
            // stored, written by SaveSettings as its numeric text, and read back by Enum.Parse.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_overload[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_overload[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the data packet format value</summary>
        public iQubePacketFormats PacketFormat
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_packetFormat;
                }
            }

            // A single field with no snapshot, so packet format changes are persisted but never
            // audited.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_packetFormat == value)
                    {
                        return;
                    }

                    m_packetFormat = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the primary decimal point value</summary>
        public DecimalPoints PrimaryDecimalPoint
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_primaryDecimalPoint[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Audited as "Primary Decimal Point" and persisted by member name.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_primaryDecimalPoint[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_primaryDecimalPoint[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the primary display divisions value</summary>
        public DisplayDivisions PrimaryDisplayDivisions
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_primaryDisplayDivisions[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Audited as "Primary Display Divisions".
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_primaryDisplayDivisions[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_primaryDisplayDivisions[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the primary units type value</summary>
        public UnitsTypes PrimaryUnits
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_primaryUnits[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Audited as "Primary Units". The default is the LB member.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_primaryUnits[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_primaryUnits[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the regulatory agency mandate value</summary>
        public RegulatoryModes RegulatoryAgency
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_regulatoryAgency[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Persisted under the key "RegulatoryMode" and audited as "Regulatory Agency".
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_regulatoryAgency[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_regulatoryAgency[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the scale number associated with these settings</summary>
        public int ScaleNumber
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_scaleNumber;
                }
            }

            // Changing the number redirects later LoadSettings and SaveSettings calls to another
            // section and changes audit names, ToString output and the scale-1 default cell rule.
            // Current values are kept, not reloaded.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_scaleNumber == value)
                    {
                        return;
                    }

                    m_scaleNumber = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the secondary decimal point value</summary>
        public DecimalPoints SecondaryDecimalPoint
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_secondaryDecimalPoint[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Audited as "Secondary Decimal Point".
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_secondaryDecimalPoint[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_secondaryDecimalPoint[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the secondary display divisions value</summary>
        public DisplayDivisions SecondaryDisplayDivisions
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_secondaryDisplayDivisions[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Audited as "Secondary Display Divisions".
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_secondaryDisplayDivisions[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_secondaryDisplayDivisions[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the secondary unit multiplier value</summary>
        public float SecondaryMultiplier
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_secondaryMultiplier[ScaleSettings.CURRENT_VALUE];
                }
            }

            // A float compared against double bounds, accepting roughly 0.00001 through 9999.99.
            // Zero and negative values throw ValueOutOfRangeException, a different exception type
            // from the ArgumentOutOfRangeException used by the other range-checked setters.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_secondaryMultiplier[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    if (value < 0.00001 || value > 9999.99)
                    {
                        throw new ValueOutOfRangeException();
                    }

                    m_secondaryMultiplier[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the secondary units value</summary>
        public UnitsTypes SecondaryUnits
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_secondaryUnits[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Audited as "Secondary Units". The default is the KG member.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_secondaryUnits[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_secondaryUnits[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the section capacity value.
        /// </summary>
        public string SectionCapacity
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_sectionCapacity[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Same shape as ConcentratedLoadCapacity: compares strings by value, accepts null, is
            // persisted under "SECTIONCAP" and is not audited.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_sectionCapacity[ScaleSettings.CURRENT_VALUE] != value)
                    {
                        m_sectionCapacity[ScaleSettings.CURRENT_VALUE] = value;
                        m_isDirty = true;
                    }
                }
            }
        }

        /// <summary>	
        /// Gets or sets the section type value</summary>
        public SectionTypes SectionType
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_sectionType[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Audited as "Section Type". The default is Paired.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_sectionType[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_sectionType[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the simulated load cell mode</summary>
        public SimulatedCell SimulatedCell
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_simulatedCell;
                }
            }

            // A plain field, persisted under "simulatedCell". On load it is parsed
            // case-sensitively, unlike the other enums.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_simulatedCell == value)
                    {
                        return;
                    }

                    m_simulatedCell = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the span calibration coefficient value</summary>
        public float SpanCoefficient
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_spanCoefficient[ScaleSettings.CURRENT_VALUE];
                }
            }

            // No range check. Defaults to 0, and changes are audited as "Span Coefficient".
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_spanCoefficient[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_spanCoefficient[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the stream destination value</summary>
        public iQubeStreamDestinations StreamDestination
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_streamDestination;
                }
            }

            // A single field with no snapshot, persisted under "StreamDestination".
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_streamDestination == value)
                    {
                        return;
                    }

                    m_streamDestination = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the iQube stream format value</summary>
        public iQubeStreamFormats StreamFormat
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_streamFormat;
                }
            }

            // Persisted under the key "iQubeStreamFormat" and not audited.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_streamFormat == value)
                    {
                        return;
                    }

                    m_streamFormat = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the tare function value</summary>
        public TareFunctions TareFunction
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_tareFunction[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Persisted under the key "TareFunc" and audited as "Tare Function".
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_tareFunction[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_tareFunction[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the temporary zero coefficient value</summary>
        public float TemporaryZero
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_temporaryZero[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Defaults to 1 in both LoadDefaults and LoadSettings. No range check is applied.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_temporaryZero[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_temporaryZero[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets the unit identifier.
        /// </summary>
        public int UnitID
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_unitID;
                }
            }

            // Marks the object dirty, but SaveSettings writes no key for it and LoadSettings reads
            // none, so the value lasts only for this object's lifetime. LoadDefaults resets it to
            // 0.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_unitID == value)
                    {
                        return;
                    }

                    m_unitID = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the zero calibration coefficient value</summary>
        public float ZeroCoefficient
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_zeroCoefficient[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Defaults to 0. Any float is accepted, and changes are audited as "Zero Coefficient".
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_zeroCoefficient[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    m_zeroCoefficient[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the zero range value</summary>
        public float ZeroRange
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_zeroRange[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Bounds are inclusive: 100.0f is accepted and 100.1f or -0.5f throws
            // ArgumentOutOfRangeException. The equality test runs first, as in the other
            // range-checked setters.
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_zeroRange[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    if (value < 0.0f || value > 100.0f)
                    {
                        throw new ArgumentOutOfRangeException();
                    }

                    m_zeroRange[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        /// <summary>	
        /// Gets or sets the zero track value</summary>
        public float ZeroTrackBand
        {
            get
            {
                using (TimedLock.Lock(this))
                {
                    return m_zeroTrackBand[ScaleSettings.CURRENT_VALUE];
                }
            }

            // Same inclusive 0 to 100 bounds and check order as ZeroRange. Persisted under
            // "ZeroTrackBand".
            set
            {
                using (TimedLock.Lock(this))
                {
                    if (m_zeroTrackBand[ScaleSettings.CURRENT_VALUE] == value)
                    {
                        return;
                    }

                    if (value < 0.0f || value > 100.0f)
                    {
                        throw new ArgumentOutOfRangeException();
                    }

                    m_zeroTrackBand[ScaleSettings.CURRENT_VALUE] = value;
                    m_isDirty = true;
                }
            }
        }

        #endregion Properties
    }
}
