/*
 * Holds every group of configuration settings for the system in one object and drives them
 * together. The constructor creates single ticket, digital I/O, VirtuiSettings, master/slave,
 * global and communications objects plus numbered lists of 5 scales, 16 load cells, 4 setpoints
 * and 4 diagnostics, all bound to the same IPersistSettings. Loading, saving, export, import,
 * defaults and the dirty check each walk these parts in a fixed order, and a part that fails stops
 * the calls to the parts after it. Saving raises SettingsChanged unless a part throws. ToString
 * flattens the current values into KEY=VALUE lines ending in CRLF and depends on the list sizes
 * set up by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using log4net;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
   /// <summary>
   /// Composes the individual settings objects rather than storing values itself; each part reads
   /// and writes through the IPersistSettings handed to the constructor, which is also passed on to
   /// the SettingsBase constructor.
   /// </summary>
   public class SettingsManager : SettingsBase,
                                  ISettingsManager
   {
      #region Data members
      /// <summary>
      /// Each single settings object is assigned only in the constructor, so the accessors below
      /// always hand back the same instances.
      /// </summary>
      DigitalIOSettings m_digitalIOSettings;
      /// <summary>
      /// Sixteen load cells numbered 1 to 16 by the constructor; list index i holds cell i + 1,
      /// which ToString relies on when it writes LC1 through LC16.
      /// </summary>
      List<LoadCellSettings> m_loadCellSettingsList;
      MasterSlaveSettings m_masterSlaveSettings;
      /// <summary>
      /// Five scales numbered 1 to 5. ToString writes entries 0 to 3 with full settings, and entry
      /// 4 with only a name, an assigned-scale list and units.
      /// </summary>
      List<ScaleSettings> m_scaleSettingsList;
      /// <summary>
      /// Four setpoints numbered 1 to 4, written by ToString as SP1 to SP4.
      /// </summary>
      List<SetpointSettings> m_setpointSettingsList;
      TicketSettings m_ticketSettings;
      VirtuiSettings m_virtuiSettings;
      GlobalSystemSettings m_globalSettings;
      /// <summary>
      /// Four diagnostic sets; index i is written under the SC{i + 1}.DIA keys, so they pair with
      /// the first four scales in the output.
      /// </summary>
      List<DiagnosticSettings> m_diagnosticSettingsList;
      iQubeCommunications m_iqCommunications;

      /// <summary>
      /// Shared by all instances and by the static GetTerminatorString; the logger name is taken
      /// from the declaring type found through reflection.
      /// </summary>
      private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      #endregion

      /// <summary>
      /// Construction
      /// </summary>
      public SettingsManager(IPersistSettings persistSettings, ISecurityManager securityManager)
         : base(persistSettings)
      {
         // Entry and exit logging are guarded by IsInfoEnabled so nothing is written when info
         // logging is off; the exit message sits in finally so it appears even when a part
         // constructor throws.
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering SettingsManager");
         }

         // There is no catch here: an exception from any part constructor propagates to the caller
         // and the manager is not built.
         try
         {
            m_digitalIOSettings = new DigitalIOSettings(persistSettings);
            m_ticketSettings    = new TicketSettings(persistSettings);
            m_virtuiSettings = new VirtuiSettings(persistSettings);
            m_masterSlaveSettings = new MasterSlaveSettings(persistSettings);
            // Only the global, scale and load cell settings receive the security manager; the
            // other parts are built from the persistence object alone.
            m_globalSettings = new GlobalSystemSettings(persistSettings, securityManager);
            m_iqCommunications = new iQubeCommunications(persistSettings);

            m_scaleSettingsList = new List<ScaleSettings>();
            // Numbers passed to the parts are 1-based: i = 0 builds scale 1 and i = 4 builds scale
            // 5.
            for (int i = 0; i < 5; i++)
            {
               m_scaleSettingsList.Add(new ScaleSettings(i + 1, persistSettings, securityManager));
            }
            m_loadCellSettingsList = new List<LoadCellSettings>();
            // The count must stay at 16 because ToString indexes entries 0 to 15 directly.
            for (int i = 0; i < 16; i++)
            {
               m_loadCellSettingsList.Add(new LoadCellSettings(i + 1, persistSettings, securityManager));
            }
            m_setpointSettingsList = new List<SetpointSettings>();
            // ToString indexes entries 0 to 3 of the setpoint and diagnostic lists, so both counts
            // must stay at least 4.
            for (int i = 0; i < 4; i++)
            {
               m_setpointSettingsList.Add(new SetpointSettings(i + 1, persistSettings));
            }
            m_diagnosticSettingsList = new List<DiagnosticSettings>();
            for (int i = 0; i < 4; i++)
            {
               m_diagnosticSettingsList.Add(new DiagnosticSettings(i + 1, persistSettings));
            }
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting SettingsManager");
            }
         }
      }

      /// <summary>
      /// Loads settings from a substitute source
      /// </summary>
      /// <param name="persistSettings">The given persist object</param>
      /// <returns>If the settings are successfully loaded</returns>
      protected override bool LoadSettings(IPersistSettings persistSettings)
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering LoadSettings");
         }

         try
         {
            // Success here means only that nothing threw: the method returns false only when a
            // Load call raises an exception.
            try
            {
               m_ticketSettings.Load();
               m_digitalIOSettings.Load();
               m_virtuiSettings.Load();
               m_masterSlaveSettings.Load();
               m_globalSettings.Load();
               m_iqCommunications.Load();

               foreach (ScaleSettings scale in m_scaleSettingsList)
               {
                  scale.Load();
               }
               foreach (LoadCellSettings loadcell in m_loadCellSettingsList)
               {
                  loadcell.Load();
               }
               foreach (SetpointSettings setpoint in m_setpointSettingsList)
               {
                  setpoint.Load();
               }
               foreach (DiagnosticSettings diagnostic in m_diagnosticSettingsList)
               {
                  diagnostic.Load();
               }
            }
            catch (Exception ex)
            {
               // The first exception stops the sequence, so parts earlier in the order keep their
               // freshly loaded values while later parts are not loaded at all.
               m_logger.Error(ex);

               return false;
            }

            return true;
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting LoadSettings");
            }
         }
      }

      /// <summary>
      /// Sets off the notification for when settings are changed
      /// </summary>
      /// <param name="e">Event arguments</param>
      protected void OnSettingsChanged(EventArgs e)
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering OnSettingsChanged");
         }

         try
         {
            // A field-like event is null when no handler is attached, so the check avoids a
            // NullReferenceException; exceptions thrown by handlers are not caught here and reach
            // the caller.
            if (SettingsChanged != null)
            {
               SettingsChanged(this, e);
            }
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting OnSettingsChanged");
            }
         }
      }

      /// <summary>
      /// Saves the settings to their persist source
      /// </summary>
      /// <param name="persistSettings">The persist object</param>
      /// <returns>True if the settings were saved successfully</returns>
      protected override bool SaveSettings(IPersistSettings persistSettings)
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering SaveSettings");
         }

         try
         {
            // The save itself is logged at warning level, so it shows up in logs that drop the
            // info-level entry and exit messages.
            if (m_logger.IsWarnEnabled)
            {
               m_logger.Warn("Saving Configuration Settings.");
            }

            // Each step is written as saved && part.Save(), so once one part returns false the
            // Save calls of every later part are skipped; for example, if the ticket settings
            // fail, nothing else is saved and the result is false.
            bool saved = true;
            try
            {
               // save the ticket settings
               saved = saved && m_ticketSettings.Save();

               // save the digital IO settings
               saved = saved && m_digitalIOSettings.Save();

               // save the VIRTUi settings
               saved = saved && m_virtuiSettings.Save();

               // save the Master Slave settings
               saved = saved && m_masterSlaveSettings.Save();

               // save the global settings
               saved = saved && m_globalSettings.Save();
               
               // save the iQube Communication settings
               saved = saved && m_iqCommunications.Save();

               // save the scales off to file
               foreach (ScaleSettings scale in m_scaleSettingsList)
               {
                  // Scales save in list order 1 to 5, after the single objects and before the load
                  // cells; a false from scale 2 skips scales 3 to 5 and every later group.
                  saved = saved && scale.Save();
               }

               // save the load cells
               foreach (LoadCellSettings loadCell in m_loadCellSettingsList)
               {
                  saved = saved && loadCell.Save();
               }

               // save the setpoints
               foreach (SetpointSettings setpoint in m_setpointSettingsList)
               {
                  saved = saved && setpoint.Save();
               }

               // save the diagnostics
               foreach (DiagnosticSettings diagnostic in m_diagnosticSettingsList)
               {
                  // Diagnostics come last, so they are the first to be skipped when any earlier
                  // part reports false.
                  saved = saved && diagnostic.Save();
               }


               // kick off the notification that the setting have been changed
               OnSettingsChanged(EventArgs.Empty);
            }
            catch (Exception ex)
            {
               // An exception from any Save call or from a SettingsChanged handler is logged and
               // turned into false; when a Save call throws, the event is not raised.
               m_logger.Error(ex);

               return false;
            }

            // Reached only when nothing threw. By then SettingsChanged has already fired even if
            // saved is false, so handlers cannot assume every part was written.
            return saved;
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting SaveSettings");
            }
         }
      }

      /// <summary>
      /// Copies every part into the given persistence target in a fixed order that starts with
      /// digital I/O, unlike the save order. The &amp;&amp; chain skips all later parts after the
      /// first false, and with no try block an exception propagates to the caller.
      /// </summary>
      public override bool Export(IPersistSettings settings)
      {
         bool status = true;

         status = status && m_digitalIOSettings.Export(settings);
         status = status && m_ticketSettings.Export(settings);
         status = status && m_virtuiSettings.Export(settings);
         status = status && m_masterSlaveSettings.Export(settings);
         status = status && m_globalSettings.Export(settings);
         status = status && m_iqCommunications.Export(settings);

         foreach (ScaleSettings scale in m_scaleSettingsList)
         {
            status = status && scale.Export(settings);
         }
         foreach (LoadCellSettings loadcell in m_loadCellSettingsList)
         {
            status = status && loadcell.Export(settings);
         }
         foreach (SetpointSettings setpoint in m_setpointSettingsList)
         {
            status = status && setpoint.Export(settings);
         }
         foreach (DiagnosticSettings diagnostic in m_diagnosticSettingsList)
         {
            status = status && diagnostic.Export(settings);
         }

         return status;
      }



      /// <summary>
      /// Converts the given EndOfLineTerminator enum into a string format to be used
      /// in the communications setup strings
      /// </summary>
      /// <param name="terminator">The given terminator setting</param>
      /// <returns>A string representation of the terminator</returns>
      public static string GetTerminatorString(EndOfLineTerminators terminator)
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering GetTerminatorString");
         }

         try
         {
            // Only CRLF maps to carriage return plus line feed; every other enum value yields a
            // lone carriage return.
            return terminator == EndOfLineTerminators.CRLF ? "\r\n" : "\r";
         }
         finally
         {
            if (m_logger.IsInfoEnabled)
            {
               m_logger.Info("Exiting GetTerminatorString");
            }
         }
      }

      /// <summary>
      /// Reads each part back from the given source in the same order as Export. The first false
      /// skips the remaining Import calls, so later parts are left untouched, and exceptions are
      /// not caught here.
      /// </summary>
      public override bool Import(IPersistSettings settings)
      {
         bool status = true;

         status = status && m_digitalIOSettings.Import(settings);
         status = status && m_ticketSettings.Import(settings);
         status = status && m_virtuiSettings.Import(settings);
         status = status && m_masterSlaveSettings.Import(settings);
         status = status && m_globalSettings.Import(settings);
         status = status && m_iqCommunications.Import(settings);

         foreach (ScaleSettings scale in m_scaleSettingsList)
         {
            status = status && scale.Import(settings);
         }
         foreach (LoadCellSettings loadcell in m_loadCellSettingsList)
         {
            status = status && loadcell.Import(settings);
         }
         foreach (SetpointSettings setpoint in m_setpointSettingsList)
         {
            status = status && setpoint.Import(settings);
         }
         foreach (DiagnosticSettings diagnostic in m_diagnosticSettingsList)
         {
            status = status && diagnostic.Import(settings);
         }

         return status;
      }

      /// <summary>
      /// Loads the default settings
      /// </summary>
      public override void LoadDefaults()
      {
         if (m_logger.IsInfoEnabled)
         {
            m_logger.Info("Entering LoadDefaults");
         }

         try
         {
            // Defaults are applied part by part with no result to check; an exception stops the
            // sequence and propagates after the exit log, leaving earlier parts at defaults and
            // later ones as they were.
            m_digitalIOSettings.LoadDefaults();
            m_ticketSettings.LoadDefaults();
            m_virtuiSettings.LoadDefaults();
            m_masterSlaveSettings.LoadDefaults();
            m_globalSettings.LoadDefaults();
            m_iqCommunications.LoadDefaults();

            // define scale defaults
            foreach (ScaleSettings scale in m_scaleSettingsList)
            {
               scale.LoadDefaults();
            }
            foreach (LoadCellSettings loadcell in m_loadCellSettingsList)
            {
               loadcell.LoadDefaults();
            }
            foreach (SetpointSettings setpoint in m_setpointSettingsList)
            {
               setpoint.LoadDefaults();
            }
            foreach (DiagnosticSettings diagnostic in m_diagnosticSettingsList)
            {
               diagnostic.LoadDefaults();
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

      /// <summary>
      /// Returns the entire settings set as a string useable by the iQube2
      /// </summary>
      /// <returns>A string containing all of the settings</returns>
      public override string ToString()
      {
         // Builds text of KEY=VALUE lines ended by CRLF. Numbers passed through
         // CultureInfo.InvariantCulture always use a period decimal separator, while values handed
         // straight to string.Format are formatted under the current culture.
         StringBuilder sb = new StringBuilder();

         // The FMT3 format line comes first because each of scales 1 to 4 names it in its
         // SCn.PFMT=FMT3 line.
         sb.Append("FMT3=<SC><POL><W7><T7><UNIT><G/N><S><D>\r\n");

         #region Global System settings
         // Only three slave ID and address pairs are written, under MS1 to MS3.
         sb.Append(string.Format("MS1.ID={0}\r\n", m_masterSlaveSettings.SlaveOneID));
         sb.Append(string.Format("MS1.ADDR={0}\r\n", m_masterSlaveSettings.SlaveOneAddress));
         sb.Append(string.Format("MS2.ID={0}\r\n", m_masterSlaveSettings.SlaveTwoID));
         sb.Append(string.Format("MS2.ADDR={0}\r\n", m_masterSlaveSettings.SlaveTwoAddress));
         sb.Append(string.Format("MS3.ID={0}\r\n", m_masterSlaveSettings.SlaveThreeID));
         sb.Append(string.Format("MS3.ADDR={0}\r\n", m_masterSlaveSettings.SlaveThreeAddress));
         // Enum-typed values here and below are written as whatever EdpEnumAttribute.FromMember
         // returns for them.
         sb.Append(string.Format("SAMPLERATE={0}\r\n", EdpEnumAttribute.FromMember(m_globalSettings.SampleRate)));
         #endregion

         #region Load cell settings
         // Indexes 0 to 15 directly, so a load cell list shorter than 16 throws
         // ArgumentOutOfRangeException; for i = 2 the keys read LC3.ID, LC3.SRLNUM and so on.
         for (int i = 0; i < 16; i++)
         {
            sb.Append(string.Format("LC{0}.ID={1}\r\n", i + 1, m_loadCellSettingsList[i].Name));
            sb.Append(string.Format("LC{0}.SRLNUM={1}\r\n", i + 1, m_loadCellSettingsList[i].SerialNumber));
            sb.Append(string.Format("LC{0}.CAPACITY={1}\r\n", i + 1, m_loadCellSettingsList[i].Capacity.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("LC{0}.SENS={1}\r\n", i + 1, m_loadCellSettingsList[i].Sensitivity.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("LC{0}.TRIM={1}\r\n", i + 1, m_loadCellSettingsList[i].Trim.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("LC{0}.ZERO={1}\r\n", i + 1, m_loadCellSettingsList[i].Zero.ToString(CultureInfo.InvariantCulture)));
         }
         #endregion

         #region Scale settings
         // Only the first four scales get the full block of keys; scale 5 is written separately
         // after this loop.
         for (int i = 0; i < 4; i++)
         {
            sb.Append(string.Format("SC{0}.PFMT=FMT3\r\n", i + 1));
            sb.Append(string.Format("SC{0}.NAME={1}\r\n", i + 1, m_scaleSettingsList[i].Name));
            sb.Append(string.Format("SC{0}.CALTYPE={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].CalType)));

            // go with not set if none are assigned
            string assignedLoadCell = "NONE";
            // An empty assigned-cell collection is written as NONE rather than an empty value, so
            // the first scale with no cells produces SC1.NCELLS=NONE.
            if (m_scaleSettingsList[i].AssignedCells.Count != 0)
            {
               assignedLoadCell = m_scaleSettingsList[i].AssignedCellsString;
            }
            sb.Append(string.Format("SC{0}.NCELLS={1}\r\n", i + 1, assignedLoadCell));

            sb.Append(string.Format("SC{0}.GRADS={1}\r\n", i + 1, m_scaleSettingsList[i].Grads));
            sb.Append(string.Format("SC{0}.ZTRKBND={1}\r\n", i + 1, m_scaleSettingsList[i].ZeroTrackBand.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.ZRANGE={1}\r\n", i + 1, m_scaleSettingsList[i].ZeroRange.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.MOTBAND={1}\r\n", i + 1, m_scaleSettingsList[i].MotionBand.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.OVRLOAD={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].Overload)));
            sb.Append(string.Format("SC{0}.DFSENS={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].FilterSensitivity)));
            sb.Append(string.Format("SC{0}.DFTHRH={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].FilterThreshold)));
            sb.Append(string.Format("SC{0}.PRI.DECPNT={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].PrimaryDecimalPoint)));
            sb.Append(string.Format("SC{0}.PRI.DSPDIV={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].PrimaryDisplayDivisions)));
            sb.Append(string.Format("SC{0}.PRI.UNITS={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].PrimaryUnits)));
            sb.Append(string.Format("SC{0}.SEC.DECPNT={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].SecondaryDecimalPoint)));
            sb.Append(string.Format("SC{0}.SEC.DSPDIV={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].SecondaryDisplayDivisions)));
            sb.Append(string.Format("SC{0}.SEC.UNITS={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].SecondaryUnits)));
            sb.Append(string.Format("SC{0}.SEC.MULT={1}\r\n", i + 1, m_scaleSettingsList[i].SecondaryMultiplier));
            sb.Append(string.Format("SC{0}.TAREFN={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].TareFunction)));
            sb.Append(string.Format("SC{0}.REGULAT={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_scaleSettingsList[i].RegulatoryAgency)));
         }
         // Index 4 is the fifth scale; it gets only a name, its assigned scales and two unit
         // lines, with no calibration, filter or zero keys.
         sb.Append(string.Format("SC5.NAME={0}\r\n", m_scaleSettingsList[4].Name));

         // go with not set if none are assigned
         string assignedScales = "NONE";
         // Same NONE rule as for NCELLS: with no scales assigned the line reads SC5.NSCALES=NONE,
         // otherwise AssignedScalesString is used.
         if (m_scaleSettingsList[4].AssignedScales.Count != 0)
         {
            assignedScales = m_scaleSettingsList[4].AssignedScalesString;
         }
         sb.Append(string.Format("SC5.NSCALES={0}\r\n", assignedScales));

         sb.Append(string.Format("SC5.PRI.UNITS={0}\r\n", EdpEnumAttribute.FromMember(m_scaleSettingsList[4].PrimaryUnits)));
         sb.Append(string.Format("SC5.SEC.UNITS={0}\r\n", EdpEnumAttribute.FromMember(m_scaleSettingsList[4].SecondaryUnits)));

         // setup the calibration values for the scales
         for (int i = 0; i < 4; i++)
         {
            // Calibration values are written in a second pass over scales 1 to 4, after the scale
            // 5 lines, so each scale's calibration keys sit apart from its other keys. W1 to W5
            // come from the LinearCounts properties and V1 to V5 from the LinearWeight properties.
            sb.Append(string.Format("SC{0}.WVAL={1}\r\n", i + 1, m_scaleSettingsList[i].CalibrationWeightValue.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.CD={1}\r\n", i + 1, m_scaleSettingsList[i].ZeroCoefficient.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.CW={1}\r\n", i + 1, m_scaleSettingsList[i].SpanCoefficient.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.T.CZ={1}\r\n", i + 1, m_scaleSettingsList[i].TemporaryZero.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.CALMULT={1}\r\n", i + 1, m_scaleSettingsList[i].CalibrationMultiplier.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.WLIN.W1={1}\r\n", i + 1, m_scaleSettingsList[i].LinearCounts1.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.WLIN.W2={1}\r\n", i + 1, m_scaleSettingsList[i].LinearCounts2.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.WLIN.W3={1}\r\n", i + 1, m_scaleSettingsList[i].LinearCounts3.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.WLIN.W4={1}\r\n", i + 1, m_scaleSettingsList[i].LinearCounts4.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.WLIN.W5={1}\r\n", i + 1, m_scaleSettingsList[i].LinearCounts5.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.WLIN.V1={1}\r\n", i + 1, m_scaleSettingsList[i].LinearWeight1.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.WLIN.V2={1}\r\n", i + 1, m_scaleSettingsList[i].LinearWeight2.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.WLIN.V3={1}\r\n", i + 1, m_scaleSettingsList[i].LinearWeight3.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.WLIN.V4={1}\r\n", i + 1, m_scaleSettingsList[i].LinearWeight4.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.WLIN.V5={1}\r\n", i + 1, m_scaleSettingsList[i].LinearWeight5.ToString(CultureInfo.InvariantCulture)));
         }
         #endregion

         #region Digital IO settings
         for (int i = 0; i < 4; i++)
         {
            // Digital I/O channels are queried by 0-based index 0 to 3 and written 1-based as
            // DIGIO1 to DIGIO4, each with a type line and a scale source line.
            sb.Append(string.Format("DIGIO{0}={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_digitalIOSettings.GetIOType(i))));
            sb.Append(string.Format("DIGIO{0}.SCALE={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_digitalIOSettings.GetIOScaleSource(i))));
         }
         #endregion

         #region Setpoint settings
         for (int i = 0; i < 4; i++)
         {
            // Booleans become ON or OFF. Value, BandValue and Hysteresis go through string.Format
            // without the invariant culture.
            sb.Append(string.Format("SP{0}.ENABLE={1}\r\n", i + 1, m_setpointSettingsList[i].Enabled ? "ON" : "OFF"));
            sb.Append(string.Format("SP{0}.KIND={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_setpointSettingsList[i].Kind)));
            sb.Append(string.Format("SP{0}.VALUE={1}\r\n", i + 1, m_setpointSettingsList[i].Value));
            sb.Append(string.Format("SP{0}.DIGOUT={1}\r\n", i + 1, m_setpointSettingsList[i].Digout.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SP{0}.TRIP={1}\r\n", i + 1, EdpEnumAttribute.FromMember(m_setpointSettingsList[i].Trip)));
            sb.Append(string.Format("SP{0}.BNDVAL={1}\r\n", i + 1, m_setpointSettingsList[i].BandValue));
            sb.Append(string.Format("SP{0}.HYSTER={1}\r\n", i + 1, m_setpointSettingsList[i].Hysteresis));
         }
         #endregion

         #region Diagnostic settings
         for (int i = 0; i < 4; i++)
         {
            // Diagnostic set i is written under the SC{i + 1} prefix, for example index 0 as
            // SC1.DIA.ZREF. Noise has only an enable flag per scale here.
            sb.Append(string.Format("SC{0}.DIA.ZREF={1}\r\n", i + 1, m_diagnosticSettingsList[i].ZeroReferenceEnable ? "ON" : "OFF"));
            sb.Append(string.Format("SC{0}.DIA.ZREF.RANGE={1}\r\n", i + 1, m_diagnosticSettingsList[i].ZeroReferenceRange.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.DIA.ZREF.TIME={1}\r\n", i + 1, m_diagnosticSettingsList[i].ZeroReferenceTime.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.DIA.ZREF.THRESH={1}\r\n", i + 1, m_diagnosticSettingsList[i].ZeroReferenceThreshold.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.DIA.UNBAL={1}\r\n", i + 1, m_diagnosticSettingsList[i].CellBalanceEnable ? "ON" : "OFF"));
            sb.Append(string.Format("SC{0}.DIA.UNBAL.RANGE={1}\r\n", i + 1, m_diagnosticSettingsList[i].CellBalanceRange.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.DIA.UNBAL.THRESH={1}\r\n", i + 1, m_diagnosticSettingsList[i].CellBalanceThreshold.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.DIA.DRIFT={1}\r\n", i + 1, m_diagnosticSettingsList[i].CellDriftEnable ? "ON" : "OFF"));
            sb.Append(string.Format("SC{0}.DIA.DRIFT.RANGE={1}\r\n", i + 1, m_diagnosticSettingsList[i].CellDriftRange.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.DIA.DRIFT.THRESH={1}\r\n", i + 1, m_diagnosticSettingsList[i].CellDriftThreshold.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.DIA.DRIFT.TIME={1}\r\n", i + 1, m_diagnosticSettingsList[i].CellDriftTime.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.DIA.NOISE={1}\r\n", i + 1, m_diagnosticSettingsList[i].CellNoiseEnable ? "ON" : "OFF"));
            sb.Append(string.Format("SC{0}.DIA.OVERLOAD={1}\r\n", i + 1, m_diagnosticSettingsList[i].ScaleOverloadThreshold.ToString(CultureInfo.InvariantCulture)));
            sb.Append(string.Format("SC{0}.DIA.UNDERLOAD={1}\r\n", i + 1, m_diagnosticSettingsList[i].ScaleUnderloadThreshold.ToString(CultureInfo.InvariantCulture)));
         }

         // per the manual these settings are global, and not per scale
         sb.Append(string.Format("DIA.NOISE.THRESH={0}\r\n", m_globalSettings.CellNoiseThreshold.ToString(CultureInfo.InvariantCulture)));
         // Noise threshold and time come from the global settings object, so they are written once
         // after the per-scale loop rather than four times.
         sb.Append(string.Format("DIA.NOISE.TIME={0}\r\n", m_globalSettings.CellNoiseTime.ToString(CultureInfo.InvariantCulture)));
         #endregion

         #region iQube Communications
         // These two lines are free text without an equals sign. The COMx and SCn names below are
         // written literally, not filled with a port or scale number.
         sb.Append("The following parameters are determined at the time of download to the iQube2.\r\n");
         sb.Append("They are only shown here for completeness.\r\n");
         sb.Append(string.Format("COMx.BAUD={0}\r\n", m_iqCommunications.BaudRate));
         sb.Append(string.Format("COMx.BITS={0}\r\n", EdpEnumAttribute.FromMember(m_iqCommunications.ParityBits)));
         sb.Append(string.Format("COMx.SBITS={0}\r\n", EdpEnumAttribute.FromMember(m_iqCommunications.StopBits)));
         sb.Append(string.Format("COMx.TERMIN={0}\r\n", EdpEnumAttribute.FromMember(m_iqCommunications.Terminator)));
         sb.Append(string.Format("COMx.ECHO={0}\r\n", EdpEnumAttribute.FromMember(m_iqCommunications.Echo)));
         sb.Append(string.Format("COMx.EOLDLY={0}\r\n", m_iqCommunications.EndOfLineDelay));
         sb.Append(string.Format("COMx.ADDRESS={0}\r\n", m_iqCommunications.Address));
         sb.Append(string.Format("COMx.STRM.PREF={0}\r\n", m_iqCommunications.Prefix));
         sb.Append(string.Format("COMx.STRM.POST={0}\r\n", m_iqCommunications.Postfix));
         sb.Append("SCn.STREAM=COMx\r\n");
         #endregion

         return sb.ToString();
      }
      #region Accessors

      /// <summary>
      /// Accessor method for the Diagnostic Settings list
      /// Get only
      /// </summary>
      public List<DiagnosticSettings> Diagnostics
      {
         // Returns the live list, not a copy, so callers can change entries that Save, IsDirty and
         // ToString then see; removing entries would break the fixed indexes in ToString.
         get { return m_diagnosticSettingsList; }
      }

      /// <summary>
      /// Accessor method for the Digital IO settings
      /// Get only
      /// </summary>
      public DigitalIOSettings DigitalIOSettings
      {
         get { return m_digitalIOSettings; }
      }

      /// <summary>
      /// Accessor method for the Load Cell setting list
      /// Get only
      /// </summary>
      public List<LoadCellSettings> LoadCellSettingsList
      {
         // Same live list that ToString reads at indexes 0 to 15.
         get { return m_loadCellSettingsList; }
      }

      /// <summary>
      /// Accessor method for the Master Slave settings
      /// Get only
      /// </summary>
      public MasterSlaveSettings MasterSlaveSettings
      {
         get { return m_masterSlaveSettings; }
      }

      /// <summary>
      /// Accessor method for the Scale Settings list
      /// Get only
      /// </summary>
      public List<ScaleSettings> ScaleSettings
      {
         // Same live list; ToString needs entries 0 to 4 to exist.
         get { return m_scaleSettingsList; }
      }

      /// <summary>
      /// Accessor method for the Setpoint Settings list
      /// Get only
      /// </summary>
      public List<SetpointSettings> SetpointSettingsList
      {
         // Same live list; ToString reads entries 0 to 3.
         get { return m_setpointSettingsList; }
      }

      /// <summary>
      /// Accessor method for the Ticket settings
      /// </summary>
      public TicketSettings TicketSettings
      {
         get { return m_ticketSettings; }
      }

      /// <summary>
      /// Accessor method for the VIRTUi settings
      /// </summary>
      public VirtuiSettings VirtuiSettings
      {
         get { return m_virtuiSettings; }
      }

      /// <summary>
      /// Accessor for the Global system settings
      /// </summary>
      public GlobalSystemSettings GlobalSettings
      {
         get { return m_globalSettings; }
      }

      /// <summary>
      /// Accessor for the iQube communications settings
      /// </summary>
      public iQubeCommunications iQubeCommunications
      {
         get { return m_iqCommunications; }
      }

      /// <summary>
      /// Returns true if any of the settings are dirty
      /// Get only
      /// </summary>
      public bool IsDirty
      {
         // Each step is dirty || part.IsDirty, so once one dirty part is found the remaining
         // IsDirty getters are not called. The result is true when at least one part reports
         // dirty.
         get
         {
            // if any of the settings are dirty, the whole thing needs to be saved
            bool dirty = false;
            dirty = dirty || m_ticketSettings.IsDirty;
            dirty = dirty || m_digitalIOSettings.IsDirty;
            dirty = dirty || m_virtuiSettings.IsDirty;
            dirty = dirty || m_masterSlaveSettings.IsDirty;
            dirty = dirty || m_globalSettings.IsDirty;
            dirty = dirty || m_iqCommunications.IsDirty;
            foreach (ScaleSettings scale in m_scaleSettingsList)
            {
               dirty = dirty || scale.IsDirty;
            }
            foreach (LoadCellSettings loadcell in m_loadCellSettingsList)
            {
               dirty = dirty || loadcell.IsDirty;
            }
            foreach (SetpointSettings setpoint in m_setpointSettingsList)
            {
               dirty = dirty || setpoint.IsDirty;
            }
            foreach (DiagnosticSettings diagnostic in m_diagnosticSettingsList)
            {
               dirty = dirty || diagnostic.IsDirty;
            }

            return dirty;
         }
      }
      #endregion
      #region Events

      /// <summary>
      /// Raised when the settings have been saved
      /// </summary>
      public event EventHandler SettingsChanged;

      #endregion
   }
}
