/*
 * Holds the settings for reporting detected errors. These are switches for email, database, event
 * log and file logging, plus a connection string, mail server, sender, recipient, subject, log
 * file path and a notification time span. LoadSettings and SaveSettings read and write all eleven
 * values under the "DiagnosticsLogging" section through IPersistSettings, with the base class's
 * Decrypt and Encrypt functors, and LoadDefaults resets them in memory. Loading, saving, resetting
 * and every property access lock the private m_settingsLock through TimedLock, and the constructor
 * loads the stored values at once. Nothing here tracks whether values have changed since the last
 * save.
 */
using System;
using System.Globalization;
using System.Reflection;
using log4net;
using EVTADOR.Settings;
using EVTADOR.Threading;

namespace EVTADOR.VIRTUi.Settings
{
    public class iQubeErrorLoggingSettings : SettingsBase, IiQubeErrorLoggingSettings
    {
        private bool m_databaseLogging;
        private string m_databaseConnectionString = "";
        private bool m_emailLogging;
        private string m_emailFrom = "";
        private string m_emailServer = "";
        private string m_emailTo = "";
        private bool m_eventLogLogging;
        private bool m_fileLogging;
        private string m_fileLog = "";
        /// <summary>
        /// Used when no FileLog key is stored and by LoadDefaults.
        /// </summary>
        private const string FILE_LOG_DEFAULT = @"c:\iqube2_detected_errors.txt";
        /// <summary>
        /// A private lock object, rather than the instance, shared by loading, saving, defaults and
        /// every property. A save therefore cannot interleave with a setter's write.
        /// </summary>
        private object m_settingsLock = new object();
        private string m_subject = "";
        private int m_notificationTimeSpan;
        /// <summary>
        /// Default for the notification time span. The property setter accepts 0 through 600.
        /// </summary>
        private const int NOTIFICATION_TIME_SPAN = 60;

        /// <summary>
        /// The application logger.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Construct a new instance of iQubeErrorLoggingSettings.
        /// </summary>
        /// <param name="persistSettings"></param>
        public iQubeErrorLoggingSettings(IPersistSettings persistSettings)
            : base(persistSettings)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering iQubeErrorLoggingSettings");
            }
            try
            {
                Load();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting iQubeErrorLoggingSettings");
                }
            }
        }

        /// <summary>
        /// Load saved settings using the supplied persistSettings object.
        /// </summary>
        /// <param name="persistSettings"></param>
        /// <returns></returns>
        protected override bool LoadSettings(IPersistSettings persistSettings)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering LoadSettings");
            }
            try
            {
                SettingsDecryptFunctor settingsDecryptFunctor = Decrypt;
                using (TimedLock.Lock(m_settingsLock))
                {
                    try
                    {
                        // Each missing key falls back to the same value LoadDefaults uses: file
                        // logging on, the other three switches off, strings empty except FileLog,
                        // and 60 for the time span.
                        m_emailLogging = Boolean.Parse(persistSettings.GetSetting("DiagnosticsLogging", "Email", false.ToString(CultureInfo.InvariantCulture), settingsDecryptFunctor));
                        m_databaseLogging = Boolean.Parse(persistSettings.GetSetting("DiagnosticsLogging", "Database", false.ToString(CultureInfo.InvariantCulture), settingsDecryptFunctor));
                        m_eventLogLogging = Boolean.Parse(persistSettings.GetSetting("DiagnosticsLogging", "EventLog", false.ToString(CultureInfo.InvariantCulture), settingsDecryptFunctor));
                        m_fileLogging = Boolean.Parse(persistSettings.GetSetting("DiagnosticsLogging", "File", true.ToString(CultureInfo.InvariantCulture), settingsDecryptFunctor));
                        m_databaseConnectionString = persistSettings.GetSetting("DiagnosticsLogging", "DatabaseConnection", "", settingsDecryptFunctor);
                        m_emailServer = persistSettings.GetSetting("DiagnosticsLogging", "EmailServer", "", settingsDecryptFunctor);
                        m_emailFrom = persistSettings.GetSetting("DiagnosticsLogging", "EmailFrom", "", settingsDecryptFunctor);
                        m_emailTo = persistSettings.GetSetting("DiagnosticsLogging", "EmailTo", "", settingsDecryptFunctor);
                        m_fileLog = persistSettings.GetSetting("DiagnosticsLogging", "FileLog", FILE_LOG_DEFAULT, settingsDecryptFunctor);
                        m_subject = persistSettings.GetSetting("DiagnosticsLogging", "Subject", "", settingsDecryptFunctor);
                        // The key is "m_notificationTimeSpan", matching SaveSettings. The parsed
                        // number is written to the field directly, so the 0 to 600 check in the
                        // property setter does not apply to stored values.
                        m_notificationTimeSpan = Int32.Parse(persistSettings.GetSetting(
                            "DiagnosticsLogging",
                            "m_notificationTimeSpan", NOTIFICATION_TIME_SPAN.ToString(),
                            settingsDecryptFunctor),
                            CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        // Any exception, such as a stored "yes" that Boolean.Parse rejects,
                        // returns false without logging. Fields read before the failing key keep
                        // their loaded values, and the rest keep what they held.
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

        /// <summary>
        /// Save the settings.
        /// </summary>
        /// <param name="persistSettings"></param>
        /// <returns></returns>
        protected override bool SaveSettings(IPersistSettings persistSettings)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SaveSettings");
            }
            try
            {
                SettingsEncryptFunctor settingsEncryptFunctor = Encrypt;
                using (TimedLock.Lock(m_settingsLock))
                {
                    try
                    {
                        // Mirrors the keys in LoadSettings and formats values with the invariant
                        // culture, so booleans become "True" or "False" and numbers parse back on
                        // any machine.
                        persistSettings.SaveSetting("DiagnosticsLogging", "Email", m_emailLogging.ToString(CultureInfo.InvariantCulture), settingsEncryptFunctor);
                        persistSettings.SaveSetting("DiagnosticsLogging", "Database", m_databaseLogging.ToString(CultureInfo.InvariantCulture), settingsEncryptFunctor);
                        persistSettings.SaveSetting("DiagnosticsLogging", "EventLog", m_eventLogLogging.ToString(CultureInfo.InvariantCulture), settingsEncryptFunctor);
                        persistSettings.SaveSetting("DiagnosticsLogging", "File", m_fileLogging.ToString(CultureInfo.InvariantCulture), settingsEncryptFunctor);
                        persistSettings.SaveSetting("DiagnosticsLogging", "DatabaseConnection", m_databaseConnectionString, settingsEncryptFunctor);
                        persistSettings.SaveSetting("DiagnosticsLogging", "EmailServer", m_emailServer, settingsEncryptFunctor);
                        persistSettings.SaveSetting("DiagnosticsLogging", "EmailFrom", m_emailFrom, settingsEncryptFunctor);
                        persistSettings.SaveSetting("DiagnosticsLogging", "EmailTo", m_emailTo, settingsEncryptFunctor);
                        persistSettings.SaveSetting("DiagnosticsLogging", "FileLog", m_fileLog, settingsEncryptFunctor);
                        persistSettings.SaveSetting("DiagnosticsLogging", "Subject", m_subject, settingsEncryptFunctor);
                        persistSettings.SaveSetting("DiagnosticsLogging", "m_notificationTimeSpan", m_notificationTimeSpan.ToString(CultureInfo.InvariantCulture), settingsEncryptFunctor);
                    }
                    catch
                    {
                        // An exception returns false without logging. Keys written before the
                        // failure stay written.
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

        /// <summary>
        /// Load defaults into settings
        /// </summary>
        public override void LoadDefaults()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering LoadDefaults");
            }
            try
            {
                using (TimedLock.Lock(m_settingsLock))
                {
                    // Only the in-memory values change; nothing is persisted until SaveSettings
                    // runs.
                    m_emailLogging = false;
                    m_databaseLogging = false;
                    m_eventLogLogging = false;
                    m_fileLogging = true;
                    m_databaseConnectionString = "";
                    m_emailServer = "";
                    m_emailTo = "";
                    m_emailFrom = "";
                    m_fileLog = FILE_LOG_DEFAULT;
                    m_subject = "";
                    m_notificationTimeSpan = NOTIFICATION_TIME_SPAN;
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

        public string DatabaseConnectionString
        {
            get
            {
                // This and the following simple properties lock m_settingsLock for a single read
                // or write. They accept any value without validation.
                using (TimedLock.Lock(m_settingsLock)) return m_databaseConnectionString;
            }
            set
            {
                using (TimedLock.Lock(m_settingsLock)) m_databaseConnectionString = value;
            }
        }

        public bool DatabaseLogging
        {
            get
            {
                using (TimedLock.Lock(m_settingsLock)) return m_databaseLogging;
            }
            set
            {
                using (TimedLock.Lock(m_settingsLock)) m_databaseLogging = value;
            }
        }

        public string EmailFrom
        {
            get
            {
                using (TimedLock.Lock(m_settingsLock)) return m_emailFrom;
            }
            set
            {
                using (TimedLock.Lock(m_settingsLock)) m_emailFrom = value;
            }
        }

        public bool EmailLogging
        {
            get
            {
                using (TimedLock.Lock(m_settingsLock)) return m_emailLogging;
            }
            set
            {
                using (TimedLock.Lock(m_settingsLock)) m_emailLogging = value;
            }
        }

        public string EmailServer
        {
            get
            {
                using (TimedLock.Lock(m_settingsLock)) return m_emailServer;
            }
            set
            {
                using (TimedLock.Lock(m_settingsLock)) m_emailServer = value;
            }
        }

        public string EmailTo
        {
            get
            {
                using (TimedLock.Lock(m_settingsLock)) return m_emailTo;
            }
            set
            {
                using (TimedLock.Lock(m_settingsLock)) m_emailTo = value;
            }
        }

        public bool EventLogLogging
        {
            get
            {
                using (TimedLock.Lock(m_settingsLock)) return m_eventLogLogging;
            }
            set
            {
                using (TimedLock.Lock(m_settingsLock)) m_eventLogLogging = value;
            }
        }

        public string FileLog
        {
            get
            {
                using (TimedLock.Lock(m_settingsLock)) return m_fileLog;
            }
            set
            {
                using (TimedLock.Lock(m_settingsLock)) m_fileLog = value;
            }
        }

        public bool FileLogging
        {
            get
            {
                using (TimedLock.Lock(m_settingsLock)) return m_fileLogging;
            }
            set
            {
                using (TimedLock.Lock(m_settingsLock)) m_fileLogging = value;
            }
        }

        public string Subject
        {
            get
            {
                using (TimedLock.Lock(m_settingsLock)) return m_subject;
            }
            set
            {
                using (TimedLock.Lock(m_settingsLock)) m_subject = value;
            }
        }

        public int NotificationTimeSpan
        {
            get
            {
                using (TimedLock.Lock(m_settingsLock)) return m_notificationTimeSpan;
            }
            set
            {
                // The range is checked before the lock is taken. A value below 0 or above 600 (10
                // * 60) throws ValueOutOfRangeException and leaves the stored value unchanged, so
                // 0 and 600 are accepted and 601 is rejected.
                if (value < 0)
                {
                    throw new ValueOutOfRangeException("Value must be greater than zero.");
                }
                if (value > 10 * 60)
                {
                    throw new ValueOutOfRangeException("Value must be 600 or less.");
                }
                using (TimedLock.Lock(m_settingsLock))
                {
                    if (m_notificationTimeSpan != value)
                    {
                        m_notificationTimeSpan = value;
                    }
                }
            }
        }
    }
}
