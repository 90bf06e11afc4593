/*
 * Holds the communication parameters for a scale, an EDP channel and a printer channel, plus a
 * Windows print destination flag and a stream format, and moves them between memory and an
 * IPersistSettings store. The constructor triggers the base Load, and the LoadSettings override
 * reads every value with a compiled-in default. SaveSettings writes the same sections and keys
 * back, so a save followed by a load gives the same values. Getters, setters, load, save and
 * LoadDefaults all take the one SettingsLock. Setters mark one of two dirty flags, and the
 * matching events are raised only after a save succeeds, after which the flags are cleared.
 */
namespace EVTADOR.VIRTUi.Settings
{
  using System;
  using System.Globalization;
  using System.Net;
  using EVTADOR.Settings;
  using EVTADOR.Threading;

  // Store communications settings in iQube settings file.
  // The naming convention is based on the original sharedprinter and i3 settings keys.
  // The side effect of using the same naming convention is that it makes it easier to
  // reuse the code and stay up to date with the past as well as present applications.
  /// <summary>
  /// This class loads and saves the communications settings.
  /// </summary>
  public class CommunicationsSettings : SettingsBase, ICommunicationsSettings
  {
    #region Constants

    // Modify these as needed.
    private const int EDP_BAUD = 9600;
    /// <summary>
    /// These EDP defaults are used both when an "EDPSettings" key is missing in LoadSettings and by
    /// LoadDefaults, so changing one changes both paths.
    /// </summary>
    private const int EDP_DATABITS = 8;
    private const bool EDP_ECHO = true;
    private const EndOfLineTerminators EDP_EOL = EndOfLineTerminators.CRLF;
    private const float EDP_EOLDELAY = 0.0f;
    private const int EDP_PARITY = 0;
    private const string EDP_PORT = "NONE";
    private const bool EDP_PRINT_DEST = false;
    private const int EDP_STOPBITS = 1;

    /// <summary>
    /// The EDP and printer StreamScale defaults are ints, while the scale's IQUBE_STREAM default
    /// below is a bool. Each is parsed with the matching type in LoadSettings.
    /// </summary>
    private const int EDP_STREAM = 0;
    /// <summary>
    /// These scale defaults are stored under the "iQubeSettings" section. The default parity of 0
    /// equals PARITY_NONE.
    /// </summary>
    private const int IQUBE_BAUD = 115200;
    private const int IQUBE_DATABITS = 8;
    private const int IQUBE_PARITY = 0;
    private const string IQUBE_PORT = "COM1:";
    private const int IQUBE_STOPBITS = 1;
    private const bool IQUBE_STREAM = true;
    /// <summary>
    /// Even parity.
    /// </summary>
    public const int PARITY_EVEN = 0x02;
    /// <summary>
    /// No parity.
    /// </summary>
    public const int PARITY_NONE = 0x00;
    /// <summary>
    /// Odd parity.
    /// </summary>
    public const int PARITY_ODD = 0x01;
    /// <summary>
    /// These printer defaults back the "PRNSettings" keys in the same two ways as the EDP defaults
    /// above.
    /// </summary>
    private const int PRN_BAUD = 9600;
    private const int PRN_DATABITS = 8;
    private const bool PRN_ECHO = false;
    private const EndOfLineTerminators PRN_EOL = EndOfLineTerminators.CRLF;
    private const float PRN_EOLDELAY = 0.0f;
    private const int PRN_PARITY = 0;
    private const string PRN_PORT = "NONE";
    private const bool PRN_PRINT_DEST = false;
    private const int PRN_STOPBITS = 1;
    private const int PRN_STREAM = 0;

    /// <summary>
    /// These network defaults are only stored and exposed. Neither their setters nor LoadDefaults
    /// mark a change flag.
    /// </summary>
    private const ScaleCommunicationTypes SCALE_COMMUNICATIONS_TYPE = ScaleCommunicationTypes.RS232;
    /// <summary>
    /// IPAddress cannot be a const, so this is a readonly instance field that is parsed once per
    /// object. LoadDefaults assigns this same instance to m_scaleIpAddress.
    /// </summary>
    private readonly IPAddress SCALE_IP_ADDRESS = IPAddress.Parse("127.0.0.1");
    private const int SCALE_TCP_PORT = 10001;
    /// <summary>
    /// This is the default for the "StreamFormat" key. It replaces the field initializer of
    /// m_streamFormat whenever a load succeeds or LoadDefaults runs.
    /// </summary>
    private const StreamFormats STREAM_FORMAT = StreamFormats.GalbeTroExtended;

    private const bool WINDOWS_PRINT_DEST = true;

    #endregion

    #region Fields

    /// <summary>
    /// The logger is keyed by the declaring type through reflection. It only records the exceptions
    /// that make LoadSettings or SaveSettings return false.
    /// </summary>
    private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger
      (System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// This lock guards every m_ field. Load, save, LoadDefaults and each property accessor wrap
    /// their work in TimedLock.Lock on it.
    /// </summary>
    private object SettingsLock = new object();

    /// <summary>
    /// The functions flag is set by changes to print destinations, stream scales, ScaleStream,
    /// StreamFormat and WindowsPrintDestination. The settings flag is set by changes to port, baud,
    /// data, parity, stop, echo, terminator and end-of-line delay. Loading and LoadDefaults leave
    /// both flags untouched.
    /// </summary>
    private bool m_commFunctionsChanged = false; // Did comm functions change?
    private bool m_commSettingsChanged = false;  // Did comm settings change?

    /// <summary>
    /// These EDP values map one to one onto the "EDPSettings" keys Port, Baud, Data, Parity, Stop,
    /// Echo, EOLDelay, StreamScale, PrintDest and EOL.
    /// </summary>
    private int m_EDPbaud = 0;
    private int m_EDPdata = 0;
    private bool m_EDPEcho = false;
    private float m_EDPEOLDelay = 0.0f;
    private int m_EDPparity = 0;
    private string m_EDPport = null;
    private bool m_EDPPrint = false;
    private int m_EDPstop = 0;
    private int m_edpStreamScale = 0;
    private EndOfLineTerminators m_EDPTerminator = EndOfLineTerminators.CRLF;

    /// <summary>
    /// m_iqubeStream is the scale's stream mode. It is stored as "iQubeSettings"/"iQubeStream" and
    /// exposed as ScaleStream.
    /// </summary>
    private bool m_iqubeStream = false;
    private bool m_printerPrintDestination = false;
    private int m_printerStreamScale = 0;
    private int m_PRNbaud = 0;
    private int m_PRNdata = 0;
    private bool m_PRNEcho = false;
    private float m_PRNEOLDelay = 0.0f;
    private int m_PRNparity = 0;
    private string m_PRNport = null;
    private int m_PRNstop = 0;
    private EndOfLineTerminators m_PRNTerminator = EndOfLineTerminators.CRLF;

    /// <summary>
    /// These scale values come from the "iQubeSettings" section, including the TCP port and IP
    /// address used for the network communication type.
    /// </summary>
    private int m_scaleBaudRate = 0;
    private ScaleCommunicationTypes m_scaleCommunicationType = ScaleCommunicationTypes.RS232;
    private int m_scaleDataBits = 0;
    private IPAddress m_scaleIpAddress = null;
    private int m_scaleParity = 0;
    private string m_scalePort = null;
    private int m_scaleStopBits = 0;
    private int m_scaleTcpPort = 0;
    private StreamFormats m_streamFormat = StreamFormats.GalbeTro;
    private bool m_windowsPrintDestination = false;

    #endregion

    #region Events

    /// <summary>
    /// Occurs when the communications functions have changed.
    /// </summary>
    /// <remarks>If one or more of the functions are No-Exist, then
    /// the settings will be re-evaluated.</remarks>
    public event EventHandler CommFunctionsChanged;

    /// <summary>
    /// Occurs when the communications settings have changed.
    /// </summary>
    public event EventHandler CommSettingsChanged;

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Default constructor. Initializes the settings by getting the
    /// persistence mechanism.
    /// </summary>
    public CommunicationsSettings(IPersistSettings persistSettings)
      : base(persistSettings)
    {
      // Load the settings.
      base.Load();
    }

    #endregion

    /// <summary>
    /// When overridden in a derived class, loads the settings on the
    /// persistence mechanism.
    /// </summary>
    /// <param name="persistSettings">
    /// The persistence mechanism.
    /// </param>
    /// <returns>
    /// <b>true</b> if the new settings were loaded successfully, <b>false</b> if not.
    /// </returns>
    protected override bool LoadSettings(EVTADOR.Settings.IPersistSettings persistSettings)
    {
      // The whole read runs under the lock, so properties cannot observe or change fields while a
      // load is partway through.
      using (TimedLock.Lock(SettingsLock))
      {
        // The first value that fails to parse throws and ends the pass. Fields assigned before it
        // keep their new values and later fields keep their old ones. For example, a bad "Baud"
        // leaves the type, TCP port, address and port updated but the data bits unchanged.
        try
        {
          // Every read except StreamFormat passes this functor wrapping the base Decrypt method,
          // matching the encrypt functor used when saving.
          SettingsDecryptFunctor decryptFunctor = new SettingsDecryptFunctor(Decrypt);
          // iQube communications settings.
          m_scaleCommunicationType =
            (ScaleCommunicationTypes)Enum.Parse(typeof(ScaleCommunicationTypes),
              persistSettings.GetSetting("iQubeSettings", "ScaleCommType",
                ScaleCommunicationTypes.RS232.ToString(), decryptFunctor));

          // Each numeric default is formatted and parsed back with the invariant culture, so a
          // missing key round-trips cleanly: 10001 becomes "10001" and then 10001 again. The
          // ScaleCommType parse just above has no ignoreCase argument, so the stored name must
          // match the enum member's case.
          m_scaleTcpPort = int.Parse(
            persistSettings.GetSetting("iQubeSettings", "ScaleTcpPort",
              SCALE_TCP_PORT.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);

          // The address text is parsed with IPAddress.Parse. A malformed stored address throws and
          // aborts the load with a false result.
          m_scaleIpAddress = IPAddress.Parse(persistSettings.GetSetting("iQubeSettings", "ScaleIpAddress",
            SCALE_IP_ADDRESS.ToString(), decryptFunctor));

          // The port is kept as the raw stored string, with no parsing or check against the ports
          // GetComPorts finds.
          m_scalePort = persistSettings.GetSetting("iQubeSettings", "Port", IQUBE_PORT, decryptFunctor);
          m_scaleBaudRate = int.Parse(
            persistSettings.GetSetting("iQubeSettings", "Baud",
              IQUBE_BAUD.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          m_scaleDataBits = int.Parse(
            persistSettings.GetSetting("iQubeSettings", "Data",
              IQUBE_DATABITS.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          // Parity is read as a plain int whose meaning follows the PARITY_ constants: 0 none, 1
          // odd, 2 even.
          m_scaleParity = int.Parse(
            persistSettings.GetSetting("iQubeSettings", "Parity",
              IQUBE_PARITY.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          m_scaleStopBits = int.Parse(
            persistSettings.GetSetting("iQubeSettings", "Stop",
              IQUBE_STOPBITS.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          // bool.Parse ignores case, so "True", "true" and "TRUE" all load as true. bool.ToString
          // writes "True".
          m_iqubeStream = bool.Parse(
            persistSettings.GetSetting("iQubeSettings", "iQubeStream",
              IQUBE_STREAM.ToString(CultureInfo.InvariantCulture), decryptFunctor));

          // EDP communications settings.
          m_EDPport = persistSettings.GetSetting("EDPSettings", "Port", EDP_PORT, decryptFunctor);
          m_EDPbaud = int.Parse(
            persistSettings.GetSetting("EDPSettings", "Baud",
              EDP_BAUD.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          m_EDPdata = int.Parse(
            persistSettings.GetSetting("EDPSettings", "Data",
              EDP_DATABITS.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          m_EDPparity = int.Parse(
            persistSettings.GetSetting("EDPSettings", "Parity",
              EDP_PARITY.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          m_EDPstop = int.Parse(
            persistSettings.GetSetting("EDPSettings", "Stop",
              EDP_STOPBITS.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          m_EDPEcho = bool.Parse(
            persistSettings.GetSetting("EDPSettings", "Echo",
              EDP_ECHO.ToString(CultureInfo.InvariantCulture), decryptFunctor));
          // The terminator name is parsed with ignoreCase set to true, so "crlf" and "CRLF" both
          // load as CRLF.
          m_EDPTerminator = (EndOfLineTerminators)Enum.Parse(typeof(EndOfLineTerminators),
            persistSettings.GetSetting("EDPSettings", "EOL",
              EDP_EOL.ToString(), decryptFunctor), true);
          // Parsing the float with the invariant culture means "0.5" always uses a period as the
          // decimal separator, whatever the machine's culture.
          m_EDPEOLDelay = float.Parse(
            persistSettings.GetSetting("EDPSettings", "EOLDelay",
              EDP_EOLDELAY.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          // StreamScale is parsed without a culture argument, so it uses the current culture,
          // unlike the other integers here.
          m_edpStreamScale = int.Parse(
            persistSettings.GetSetting("EDPSettings", "StreamScale",
              EDP_STREAM.ToString(CultureInfo.InvariantCulture), decryptFunctor));
          m_EDPPrint = bool.Parse(
            persistSettings.GetSetting("EDPSettings", "PrintDest",
              EDP_PRINT_DEST.ToString(CultureInfo.InvariantCulture), decryptFunctor));

          // Printer communications settings.
          m_PRNport = persistSettings.GetSetting("PRNSettings", "Port", PRN_PORT, decryptFunctor);
          m_PRNbaud = int.Parse(
            persistSettings.GetSetting("PRNSettings", "Baud",
              PRN_BAUD.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          m_PRNdata = int.Parse(
            persistSettings.GetSetting("PRNSettings", "Data",
              PRN_DATABITS.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          m_PRNparity = int.Parse(
            persistSettings.GetSetting("PRNSettings", "Parity",
              PRN_PARITY.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          m_PRNstop = int.Parse(
            persistSettings.GetSetting("PRNSettings", "Stop",
              PRN_STOPBITS.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          m_PRNEcho = bool.Parse(
            persistSettings.GetSetting("PRNSettings", "Echo",
              PRN_ECHO.ToString(CultureInfo.InvariantCulture), decryptFunctor));
          // The printer terminator is also parsed ignoring case.
          m_PRNTerminator = (EndOfLineTerminators)Enum.Parse(typeof(EndOfLineTerminators),
            persistSettings.GetSetting("PRNSettings", "EOL",
              PRN_EOL.ToString(), decryptFunctor), true);
          m_PRNEOLDelay = float.Parse(
            persistSettings.GetSetting("PRNSettings", "EOLDelay",
              PRN_EOLDELAY.ToString(CultureInfo.InvariantCulture), decryptFunctor),
            CultureInfo.InvariantCulture);
          // This value is also parsed with the current culture.
          m_printerStreamScale =
            int.Parse(persistSettings.GetSetting("PRNSettings", "StreamScale", PRN_STREAM.ToString(CultureInfo.InvariantCulture), decryptFunctor));
          m_printerPrintDestination = bool.Parse(
            persistSettings.GetSetting("PRNSettings", "PrintDest",
              PRN_PRINT_DEST.ToString(CultureInfo.InvariantCulture), decryptFunctor));

          // Windows Printer communications settings.
          m_windowsPrintDestination = bool.Parse(
            persistSettings.GetSetting("WINSettings", "PrintDest",
              WINDOWS_PRINT_DEST.ToString(CultureInfo.InvariantCulture), decryptFunctor));

          // StreamFormat uses the three-argument GetSetting without a decrypt functor, and
          // "StreamFormat" as both section and key. The enum name is matched case-sensitively.
          m_streamFormat = (StreamFormats)Enum.Parse(typeof(StreamFormats),
            persistSettings.GetSetting("StreamFormat", "StreamFormat",
              STREAM_FORMAT.ToString()));
        }
        catch (Exception e)
        {
          // The exception is logged and then swallowed, so callers only see the false result.
          m_logger.Error(e);
          return false;
        }
      }

      // This point is reached only when every read and parse above succeeded.
      return true;
    }

    /// <summary>
    /// Fire the Communications Functions Changed event.
    /// </summary>
    /// <param name="e">
    /// Per-instance event data.
    /// </param>
    protected void OnCommFunctionsChanged(EventArgs e)
    {
      // The null check skips raising the event when nobody has subscribed. Handlers run
      // synchronously on the thread that called SaveSettings.
      if (CommFunctionsChanged != null)
      {
        CommFunctionsChanged(this, e);
      }
    }

    /// <summary>
    /// Fire the Communications Settings Changed event.
    /// </summary>
    /// <param name="e">
    /// Per-instance event data.
    /// </param>
    protected virtual void OnCommSettingsChanged(EventArgs e)
    {
      // Unlike OnCommFunctionsChanged, this raiser is virtual, so a derived class can override how
      // the settings event is raised.
      if (CommSettingsChanged != null)
      {
        CommSettingsChanged(this, e);
      }
    }

    /// <summary>
    /// When overridden in a derived class, saves the settings to the persistence mechanism. 
    /// </summary>
    /// <param name="persistSettings">
    /// The persistence mechanism.
    /// </param>
    /// <returns>
    /// <b>true</b> if the new settings were saved successfully, <b>false</b> if not.
    /// </returns>
    protected override bool SaveSettings(EVTADOR.Settings.IPersistSettings persistSettings)
    {
      // Writing under the lock keeps a concurrent setter from changing a value while the set is
      // being written out.
      using (TimedLock.Lock(SettingsLock))
      {
        try
        {
          // The encrypt functor pairs with the decrypt functor in LoadSettings. The section and
          // key names below must stay identical to those reads, or a saved value will not load
          // back.
          SettingsEncryptFunctor encryptFunctor = new SettingsEncryptFunctor(Encrypt);
          // iQube communications settings.
          persistSettings.SaveSetting("iQubeSettings", "ScaleCommType", m_scaleCommunicationType.ToString(), encryptFunctor);
          persistSettings.SaveSetting("iQubeSettings", "ScaleTcpPort", m_scaleTcpPort.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          // A null m_scaleIpAddress, which the ScaleIpAddress setter accepts, makes ToString throw
          // here. The catch then turns that into a false return.
          persistSettings.SaveSetting("iQubeSettings", "ScaleIpAddress", m_scaleIpAddress.ToString(), encryptFunctor);
          // Port strings are saved unchanged.
          persistSettings.SaveSetting("iQubeSettings", "Port", m_scalePort, encryptFunctor);
          persistSettings.SaveSetting("iQubeSettings", "Baud", m_scaleBaudRate.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("iQubeSettings", "Data", m_scaleDataBits.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("iQubeSettings", "Parity", m_scaleParity.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("iQubeSettings", "Stop", m_scaleStopBits.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          // The stream flag is written as "True" or "False", which bool.Parse reads back.
          persistSettings.SaveSetting("iQubeSettings", "iQubeStream",
                    m_iqubeStream.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          // EDP communications settings.
          persistSettings.SaveSetting("EDPSettings", "Port", m_EDPport, encryptFunctor);
          persistSettings.SaveSetting("EDPSettings", "Baud", m_EDPbaud.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("EDPSettings", "Data", m_EDPdata.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("EDPSettings", "Parity", m_EDPparity.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("EDPSettings", "Stop", m_EDPstop.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("EDPSettings", "Echo", m_EDPEcho.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("EDPSettings", "EOL", m_EDPTerminator.ToString(), encryptFunctor);
          // The delay is written with the invariant culture, matching the invariant float.Parse in
          // LoadSettings.
          persistSettings.SaveSetting("EDPSettings", "EOLDelay", m_EDPEOLDelay.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("EDPSettings", "StreamScale", m_edpStreamScale.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("EDPSettings", "PrintDest", m_EDPPrint.ToString(CultureInfo.InvariantCulture), encryptFunctor);

          // Printer communications settings.
          persistSettings.SaveSetting("PRNSettings", "Port", m_PRNport, encryptFunctor);
          persistSettings.SaveSetting("PRNSettings", "Baud", m_PRNbaud.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("PRNSettings", "Data", m_PRNdata.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("PRNSettings", "Parity", m_PRNparity.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("PRNSettings", "Stop", m_PRNstop.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("PRNSettings", "Echo", m_PRNEcho.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          // The terminator is saved by enum name, which the case-insensitive load parses back.
          persistSettings.SaveSetting("PRNSettings", "EOL", m_PRNTerminator.ToString(), encryptFunctor);
          persistSettings.SaveSetting("PRNSettings", "EOLDelay", m_PRNEOLDelay.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("PRNSettings", "StreamScale", m_printerStreamScale.ToString(CultureInfo.InvariantCulture), encryptFunctor);
          persistSettings.SaveSetting("PRNSettings", "PrintDest", m_printerPrintDestination.ToString(CultureInfo.InvariantCulture), encryptFunctor);

          // Windows Printer communications settings.
          persistSettings.SaveSetting("WINSettings", "PrintDest",
            m_windowsPrintDestination.ToString(CultureInfo.InvariantCulture), encryptFunctor);

          // StreamFormat is written without the encrypt functor, matching the unencrypted read.
          persistSettings.SaveSetting("StreamFormat", "StreamFormat",
            m_streamFormat.ToString());
        }
        catch (Exception e)
        {
          // On failure the events are not raised and the dirty flags stay set, so a later
          // successful save still announces those changes.
          m_logger.Error(e);
          // A false return skips FireChangedEvents, because the method ends here before that call.
          return false;
        }
      }
      // Fire the changed events.
      FireChangedEvents();
      // This point is reached only after every key was written and the pending change events were
      // raised.
      return true;
    }

    /// <summary>
    /// This runs after the lock is released. The settings event goes first, then the functions
    /// event. Each flag is cleared only after its handlers return. Because this call sits outside
    /// SaveSettings' try block, an exception from a handler propagates to the caller and leaves its
    /// flag set.
    /// </summary>
    private void FireChangedEvents()
    {
      // fire out the changed events in the hopes of getting a resfresh.
      if (m_commSettingsChanged)
      {
        OnCommSettingsChanged(EventArgs.Empty);
        m_commSettingsChanged = false;
      }
      if (m_commFunctionsChanged)
      {
        OnCommFunctionsChanged(EventArgs.Empty);
        m_commFunctionsChanged = false;
      }
    }

    /// <summary>
    /// Returns all of the com ports on the machine.
    /// </summary>
    /// <returns>
    /// Returns null if there are no com ports
    /// </returns>
    public string[] GetComPorts()
    {
      // The method lists the serial devices recorded under HKLM\HARDWARE\DEVICEMAP\SERIALCOMM.
      // Each registry value's data is one port name, returned in the order GetValueNames gives.
      Microsoft.Win32.RegistryKey portRegistry;
      try
      {
        // OpenSubKey returns null when the key is absent. The next line then throws, and the catch
        // returns null.
        portRegistry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM");
        string[] valuenames = portRegistry.GetValueNames();
        // When the key exists but has no values, the result is an empty array rather than null.
        string[] ports = new string[valuenames.Length];
        int n = 0;
        foreach (string valuename in valuenames)
        {
          // The cast assumes string data. A value of another type throws and makes the whole
          // method return null.
          string port = (string)portRegistry.GetValue(valuename);
          ports[n++] = port;
        }
        return ports;
      }
      catch
      {
        // Any failure, such as access being denied or the key being missing, yields null instead
        // of a partial list.
        return null;
      }
    }

    /// <summary>
    /// Loads the Default values assigned in the class.
    /// </summary>
    public override void LoadDefaults()
    {
      // This resets every field to its constant under the lock. It neither persists anything nor
      // marks either dirty flag, so no events follow unless something is later changed and saved.
      using (TimedLock.Lock(SettingsLock))
      {
        // This shares the readonly SCALE_IP_ADDRESS instance rather than creating a new one.
        m_scaleIpAddress = SCALE_IP_ADDRESS;
        m_scaleTcpPort = SCALE_TCP_PORT;
        m_scaleCommunicationType = SCALE_COMMUNICATIONS_TYPE;
        m_scalePort = IQUBE_PORT;
        m_scaleBaudRate = IQUBE_BAUD;
        m_scaleStopBits = IQUBE_STOPBITS;
        m_scaleDataBits = IQUBE_DATABITS;
        m_scaleParity = IQUBE_PARITY;
        // The scale stream default is true, unlike the EDP and printer stream scales, which
        // default to 0.
        m_iqubeStream = IQUBE_STREAM;

        // The EDP port default "NONE" is used as is.
        m_EDPport = EDP_PORT;
        m_EDPbaud = EDP_BAUD;
        m_EDPstop = EDP_STOPBITS;
        m_EDPdata = EDP_DATABITS;
        m_EDPparity = EDP_PARITY;
        m_EDPEcho = EDP_ECHO;
        m_EDPTerminator = EDP_EOL;
        m_EDPEOLDelay = EDP_EOLDELAY;
        m_edpStreamScale = EDP_STREAM;
        m_EDPPrint = EDP_PRINT_DEST;

        // The printer port default is likewise "NONE".
        m_PRNport = PRN_PORT;
        m_PRNbaud = PRN_BAUD;
        m_PRNstop = PRN_STOPBITS;
        m_PRNdata = PRN_DATABITS;
        m_PRNparity = PRN_PARITY;
        m_PRNEcho = PRN_ECHO;
        m_PRNTerminator = PRN_EOL;
        m_PRNEOLDelay = PRN_EOLDELAY;
        m_printerStreamScale = PRN_STREAM;
        m_printerPrintDestination = PRN_PRINT_DEST;

        // The Windows print destination defaults to true, while the EDP and printer print
        // destinations default to false.
        m_windowsPrintDestination = WINDOWS_PRINT_DEST;
        m_streamFormat = STREAM_FORMAT;
      }
    }

    #region ICommunicationsSettings Members

    /// <summary>
    /// Gets/sets the serial port baud rate for the EDP.
    /// </summary>
    public int EdpBaudRate
    {
      get
      {
        // Reads take the same lock, so a getter waits until any load, save or LoadDefaults pass in
        // progress has finished.
        using (TimedLock.Lock(SettingsLock))
        {
          return m_EDPbaud;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          // Comparing before assigning means that setting the current value, such as 9600 when it
          // is already 9600, leaves the settings flag false and raises no event on the next save.
          if (m_EDPbaud != value)
          {
            m_EDPbaud = value;
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the number of serial port data bits for the EDP.
    /// </summary>
    public int EdpDataBits
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_EDPdata;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_EDPdata != value)
          {
            m_EDPdata = value;
            // A change to the data bits marks the settings flag, like the other serial framing
            // values.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the local echo state for the EDP.
    /// </summary>
    public bool EdpEcho
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_EDPEcho;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_EDPEcho != value)
          {
            m_EDPEcho = value;
            // Echo counts as a communication setting, not a function.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Get/Set the delay for the end of line for the EDP.
    /// </summary>
    public float EdpEndOfLineDelay
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_EDPEOLDelay;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          // This setter has no equality check, so any assignment, even of the same delay, marks
          // the settings flag and raises CommSettingsChanged on the next successful save.
          m_EDPEOLDelay = value;
          m_commSettingsChanged = true;
        }
      }
    }

    /// <summary>
    /// Gets/sets the serial port parity for the EDP.
    /// </summary>
    public int EdpParity
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_EDPparity;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          // Parity is stored without range checking against the PARITY_ constants.
          if (m_EDPparity != value)
          {
            m_EDPparity = value;
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the EDP COM port for the EDP.
    /// </summary>
    public string EdpPort
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_EDPport;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          // String != compares by value and is case-sensitive, so "com2" replacing "COM2" counts
          // as a change, while an equal string does not.
          if (m_EDPport != value)
          {
            m_EDPport = value;
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the print destination for the EDP.
    /// </summary>
    public bool EdpPrintDestination
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_EDPPrint;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_EDPPrint != value)
          {
            m_EDPPrint = value;
            // Print destination changes mark the functions flag, so they raise
            // CommFunctionsChanged instead of CommSettingsChanged.
            m_commFunctionsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the number of stop bits for the EDP.
    /// </summary>
    public int EdpStopBits
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_EDPstop;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_EDPstop != value)
          {
            m_EDPstop = value;
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the stream scale for the EDP.
    /// </summary>
    public int EdpStreamScale
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_edpStreamScale;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_edpStreamScale != value)
          {
            m_edpStreamScale = value;
            // Stream scale changes are also treated as function changes.
            m_commFunctionsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the EDP desired end-of-line characters.
    /// </summary>
    public EndOfLineTerminators EdpTerminator
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_EDPTerminator;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_EDPTerminator != value)
          {
            m_EDPTerminator = value;
            // Enum values compare by value, so re-setting the same terminator is ignored.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the serial port baud rate for the printer.
    /// </summary>
    public int PrinterBaudRate
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_PRNbaud;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_PRNbaud != value)
          {
            m_PRNbaud = value;
            // Printer values follow the same compare-then-mark pattern as the EDP properties.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the number of serial port data bits for the printer.
    /// </summary>
    public int PrinterDataBits
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_PRNdata;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_PRNdata != value)
          {
            m_PRNdata = value;
            // Printer data bit changes mark the settings flag.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the local echo state for the printer.
    /// </summary>
    public bool PrinterEcho
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_PRNEcho;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_PRNEcho != value)
          {
            m_PRNEcho = value;
            // Printer echo changes mark the settings flag.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Get/Set the delay for the end of line for the printer.
    /// </summary>
    public float PrinterEndOfLineDelay
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_PRNEOLDelay;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          // As with the EDP delay, there is no equality check, so every assignment marks the
          // settings flag.
          m_PRNEOLDelay = value;
          m_commSettingsChanged = true;
        }
      }
    }

    /// <summary>
    /// Gets/sets the serial port parity for the printer.
    /// </summary>
    public int PrinterParity
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_PRNparity;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_PRNparity != value)
          {
            m_PRNparity = value;
            // Printer parity is stored without range checking.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the printer COM port for the printer.
    /// </summary>
    public string PrinterPort
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_PRNport;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_PRNport != value)
          {
            // The same value-based, case-sensitive string comparison applies to the printer port.
            m_PRNport = value;
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the print destination for the printer.
    /// </summary>
    public bool PrinterPrintDestination
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_printerPrintDestination;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_printerPrintDestination != value)
          {
            m_printerPrintDestination = value;
            // The printer print destination marks the functions flag.
            m_commFunctionsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the number of stop bits for the printer.
    /// </summary>
    public int PrinterStopBits
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_PRNstop;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_PRNstop != value)
          {
            m_PRNstop = value;
            // Printer stop bit changes mark the settings flag.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the stream scale for the printer.
    /// </summary>
    public int PrinterStreamScale
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_printerStreamScale;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_printerStreamScale != value)
          {
            m_printerStreamScale = value;
            // The printer stream scale marks the functions flag.
            m_commFunctionsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the printer desired end-of-line characters.
    /// </summary>
    public EndOfLineTerminators PrinterTerminator
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_PRNTerminator;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_PRNTerminator != value)
          {
            m_PRNTerminator = value;
            // Printer terminator changes mark the settings flag.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the serial port baud rate for the scale.
    /// </summary>
    public int ScaleBaudRate
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_scaleBaudRate;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_scaleBaudRate != value)
          {
            m_scaleBaudRate = value;
            // Scale serial framing changes mark the settings flag, the same as EDP and printer
            // changes.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the primary scale communication type.
    /// </summary>
    public ScaleCommunicationTypes ScaleCommunicationType
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_scaleCommunicationType;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_scaleCommunicationType != value)
          {
            // No dirty flag is set here, so a change of communication type is persisted on save
            // but raises neither event.
            m_scaleCommunicationType = value;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the number of serial port data bits for the scale.
    /// </summary>
    public int ScaleDataBits
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_scaleDataBits;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_scaleDataBits != value)
          {
            m_scaleDataBits = value;
            // Scale data bit changes mark the settings flag.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the scale IP address.
    /// </summary>
    public IPAddress ScaleIpAddress
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_scaleIpAddress;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          // IPAddress does not overload !=, so this compares references. A new instance holding
          // the same address is stored again, and no flag is set either way.
          if (m_scaleIpAddress != value)
          {
            m_scaleIpAddress = value;
          }
        }
      }
    }


    /// <summary>
    /// Gets/sets the serial port parity for the scale.
    /// </summary>
    public int ScaleParity
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_scaleParity;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_scaleParity != value)
          {
            m_scaleParity = value;
            // Scale parity changes mark the settings flag.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the COM port for the scale.
    /// </summary>
    public string ScalePort
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_scalePort;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_scalePort != value)
          {
            m_scalePort = value;
            // Scale port changes mark the settings flag.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the number of stop bits for the scale.
    /// </summary>
    public int ScaleStopBits
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_scaleStopBits;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_scaleStopBits != value)
          {
            m_scaleStopBits = value;
            // Scale stop bit changes mark the settings flag.
            m_commSettingsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the state of the scale stream mode.
    /// </summary>
    public bool ScaleStream
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_iqubeStream;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_iqubeStream != value)
          {
            m_iqubeStream = value;
            // The stream mode is stored in m_iqubeStream and counts as a function change.
            m_commFunctionsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the scale TCP port.
    /// </summary>
    public int ScaleTcpPort
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_scaleTcpPort;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_scaleTcpPort != value)
          {
            // As with the communication type and IP address, a TCP port change raises no event.
            m_scaleTcpPort = value;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the stream scale for the iQube.
    /// </summary>
    public StreamFormats StreamFormat
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_streamFormat;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_streamFormat != value)
          {
            m_streamFormat = value;
            // Stream format changes mark the functions flag, so subscribers re-evaluate on the
            // next successful save.
            m_commFunctionsChanged = true;
          }
        }
      }
    }

    /// <summary>
    /// Gets/sets the windows print destination.
    /// </summary>
    public bool WindowsPrintDestination
    {
      get
      {
        using (TimedLock.Lock(SettingsLock))
        {
          return m_windowsPrintDestination;
        }
      }
      set
      {
        using (TimedLock.Lock(SettingsLock))
        {
          if (m_windowsPrintDestination != value)
          {
            m_windowsPrintDestination = value;
            // The Windows print destination also marks the functions flag rather than the settings
            // flag.
            m_commFunctionsChanged = true;
          }
        }
      }
    }
    #endregion
  }
}
