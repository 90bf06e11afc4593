/*
 * Edits the communications settings in a configuration dialog with one panel per topic: the iQUBE2
 * connection (the Scale* settings), the EDP and printer serial ports, the Windows printer
 * destination flag and the stream format. The constructor stores the settings object and calls its
 * Load. The form's Load event registers the panels as navigation items, then LoadData copies the
 * settings into the controls; security-manager resource checks and an administrator role test
 * decide which controls can be changed. Change handlers on the three port lists warn when two
 * lists point at the same port, and the two Printer Destination boxes are kept opposite to each
 * other. ValidateSettings checks the TCP port and IP address text, and SaveSettings copies every
 * control back and persists the settings object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Net;
using System.Windows.Forms;
using EVTADOR.VIRTUi.Properties;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.Windows.Forms;

namespace EVTADOR.VIRTUi.UI.Configuration
{
    /// <summary>
    ///     Communications Settings GUI.
    /// </summary>
    public class CommunicationsSettingsForm : ConfigurationFormBase, ICommunicationsSettingsForm, IDialog
    {
        #region Fields

        /// <summary>
        /// One logger for the whole type; every method tests IsInfoEnabled before writing its
        /// Entering and Exiting lines, so those calls are skipped when info logging is off.
        /// </summary>
        private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Keys passed to ISecurityManager.IsResourceAllowed in LoadData; each result decides
        /// whether the user can change the EDP, the iQUBE2 or the printer group of controls.
        /// </summary>
        private const string EPD_RESOURCE_ID = "C2";
        private const string IQUBE_RESOURCE_ID = "C1";
        private const string PRINTER_RESOURCE_ID = "C3";
        /// <summary>
        /// Read in LoadData and written property by property in Save, which ends with the object's
        /// own Save call. Its Load runs once, in the constructor, before any control is filled.
        /// </summary>
        private readonly ICommunicationsSettings m_communicationsSettings;
        /// <summary>
        /// Used only in LoadData, for the three resource checks and for the administrator role test
        /// on CurrentPrincipal.
        /// </summary>
        private readonly ISecurityManager m_securityManager;
        /// <summary>
        /// Container that owns the ErrorProvider created in InitializeComponent; Dispose releases
        /// it.
        /// </summary>
        private IContainer components;
        private CaptionedPanel iqubePanel;
        private CaptionedPanel printerPanel;
        private CaptionedPanel edpPanel;
        private ComboBox iQubeParity;
        private ThemedLabel label6;
        private ComboBox iQubeData;
        private ThemedLabel label3;
        private ComboBox iQubeBaud;
        private ThemedLabel label2;
        private ComboBox iQubePort;
        private ThemedLabel label1;
        /// <summary>
        /// Shows the port-clash warnings from the three port handlers and the TCP port and IP
        /// address errors from ValidateSettings; passing an empty string to SetError removes the
        /// icon from that control.
        /// </summary>
        private ErrorProvider errorProvider;
        private ThemedCheckBox printerPrintDest;
        private ComboBox printerBaud;
        private ThemedLabel label4;
        private ThemedLabel label11;
        private ThemedLabel label12;
        private ThemedLabel label13;
        private ComboBox printerBitsParity;
        private ThemedLabel label14;
        private ComboBox printerPort;
        private ThemedLabel label15;
        private ThemedCheckBox printerEcho;
        private ThemedCheckBox edpPrintDest;
        private ComboBox edpBaud;
        private ThemedLabel label5;
        private ThemedLabel label7;
        private ThemedLabel label8;
        private ThemedLabel label9;
        private ComboBox edpBitsParity;
        private ThemedLabel label10;
        private ComboBox edpPort;
        private ThemedLabel label16;
        private ThemedCheckBox edpEcho;
        /// <summary>
        /// Both delay editors are set up by the designer as doubles in the range 0 to 255 with the
        /// input mask nnn.n, and their spin handlers step by 0.1 inside that range.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor printerEolDelay;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor edpEolDelay;
        private ComboBox printerTerminator;
        private ComboBox edpTerminator;
        private CaptionedPanel windowsPanel;
        private ThemedCheckBox windowsPrintDestination;
        private CaptionedPanel streamingPanel;
        private ThemedLabel themedLabel2;
        private ComboBox streamFormat;
        private ComboBox printerStreamSource;
        private ThemedLabel themedLabel3;
        private ComboBox edpStreamSource;
        private ThemedLabel themedLabel4;
        private Panel tcpCommPanel;
        private Label label17;
        private Panel serialCommPanel;
        /// <summary>
        /// Whichever of the three radio buttons is checked decides ScaleCommunicationType in Save;
        /// checking one brings its detail panel to the front.
        /// </summary>
        private RadioButton tcpCommunicationsCheckBox;
        private RadioButton serialCommunicationsCheckBox;
        private TextBox iqubeTCPPort;
        private Label label19;
        private TextBox iqubeIPAddress;
        private Label label18;
        private Label label20;
        private RadioButton fiberOpticCommunicationsCheckBox;
        /// <summary>
        /// When false, the EDP and printer detail controls (bits/parity, baud, echo, terminator,
        /// delay, stream source, print destination) stay disabled, both after LoadData and whenever
        /// a port is picked. Whether the port lists themselves can be changed depends only on the
        /// security checks.
        /// </summary>
        private bool m_setupSwitch = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores setupSwitch in m_setupSwitch for LoadData and the port handlers. No control is
        /// filled here; that happens in LoadData, which runs from the Load event.
        /// </summary>
        public CommunicationsSettingsForm(ICommunicationsSettings communicationsSettings,
            ISecurityManager securityManager, bool setupSwitch)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering CommunicationsSettingsForm");
            }

            try
            {
                // Must come first so the controls exist and the Load, CheckedChanged and
                // SelectedIndexChanged handlers are attached before any value is assigned.
                InitializeComponent();
                FormPosManager.GetInstance().RegisterForm(this);

                m_communicationsSettings = communicationsSettings;
                // Runs before the form's Load event, so LoadData reads freshly loaded values. If
                // it throws, construction fails, and the finally block still writes the exit log
                // line.
                m_communicationsSettings.Load();

                // Get a reference to the security manager
                m_securityManager = securityManager;

                m_setupSwitch = setupSwitch;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting CommunicationsSettingsForm");
                }
            }
        }

        #endregion

        #region ConfigurationFormBase Overloads

        /// <summary>
        /// Hook from ConfigurationFormBase that forwards to Save; the only extra work is the
        /// logging around it.
        /// </summary>
        protected override void SaveSettings()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering SaveSettings");
            }

            try
            {
                Save();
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
        /// Checks only the two TCP/IP text boxes, and only when they are non-empty, so an empty
        /// port or address passes and Save then keeps the stored value. It stops at the first
        /// failure, leaving the error icon on that box and returning false.
        /// </summary>
        protected override bool ValidateSettings()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ValidateSettings");
            }

            try
            {
                int port;
                // The port check runs even when serial or fiber is selected. For example, '70000'
                // parses but fails the range test, and 'abc' fails TryParse; both show the same
                // message. '0' is rejected by the lower bound.
                if (iqubeTCPPort.Text.Length > 0)
                {
                    if (!int.TryParse(iqubeTCPPort.Text, out port))
                    {
                        errorProvider.SetError(iqubeTCPPort, Resources.EnterAValueBetween1And65535);
                        return false;
                    }
                    if (port < 1 || port > 65535)
                    {
                        errorProvider.SetError(iqubeTCPPort, Resources.EnterAValueBetween1And65535);
                        return false;
                    }
                }

                IPAddress ipAddress;
                if (iqubeIPAddress.Text.Length > 0)
                {
                    // Reached only when the port text is empty or valid. IPAddress.TryParse
                    // accepts IPv4 and IPv6 text, including short forms such as '10.1', which
                    // parse to an address.
                    if (!IPAddress.TryParse(iqubeIPAddress.Text, out ipAddress))
                    {
                        errorProvider.SetError(iqubeIPAddress, Resources.EnterAValidIPAddress);
                        return false;
                    }
                }

                // Reached only when both boxes are empty or valid, so any icons left by an earlier
                // failed attempt are cleared here, together.
                errorProvider.SetError(iqubeTCPPort, "");
                errorProvider.SetError(iqubeIPAddress, "");
                return true;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ValidateSettings");
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Adds one 'Communications' category with five items, each bound to one of the designer
        /// panels, and shows the first item once all five are added. LoadData fills the controls
        /// after that.
        /// </summary>
        private void CommSettingsForm_Load(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering CommSettingsForm_Load");
            }

            try
            {
                var commNode = AddCategoryNode("Communications");
                AddConfigurationItemNode(commNode, "iQUBE2 Port", iqubePanel);
                AddConfigurationItemNode(commNode, "Printer Port", printerPanel);
                AddConfigurationItemNode(commNode, "EDP Port", edpPanel);
                AddConfigurationItemNode(commNode, "Windows Printers", windowsPanel);
                AddConfigurationItemNode(commNode, "Stream Format", streamingPanel);

                ShowFirstConfigurationItem();

                LoadData();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting CommSettingsForm_Load");
                }
            }
        }

        /// <summary>
        /// Selects the whole value when the mouse enters, so typing replaces the delay instead of
        /// inserting into it.
        /// </summary>
        private void edpEolDelay_MouseEnter(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering edpEolDelay_MouseEnter");
            }

            try
            {
                edpEolDelay.SelectAll();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting edpEolDelay_MouseEnter");
                }
            }
        }

        /// <summary>
        /// Index 0 is the 'NONE' entry that LoadData adds first. In that case every EDP detail
        /// control is disabled, the stream source is reset to index 0 ('None') and the print
        /// destination is cleared. For any real port, the details are enabled only when
        /// m_setupSwitch is true.
        /// </summary>
        private void EDPPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering EDPPort_SelectedIndexChanged");
            }

            try
            {
                if (edpPort.SelectedIndex == 0)
                {
                    edpBitsParity.Enabled = false;
                    edpBaud.Enabled = false;
                    edpEcho.Enabled = false;
                    edpTerminator.Enabled = false;
                    edpEolDelay.Enabled = false;
                    edpStreamSource.SelectedIndex = 0;
                    edpStreamSource.Enabled = false;
                    // If the box was checked, clearing it raises PrintEDP_CheckedChanged, which
                    // then checks printerPrintDest.
                    edpPrintDest.Checked = false;
                    edpPrintDest.Enabled = false;
                }
                else
                {
                    edpBitsParity.Enabled = m_setupSwitch;
                    edpBaud.Enabled = m_setupSwitch;
                    edpEcho.Enabled = m_setupSwitch;
                    edpTerminator.Enabled = m_setupSwitch;
                    edpEolDelay.Enabled = m_setupSwitch;
                    edpStreamSource.Enabled = m_setupSwitch;
                    edpPrintDest.Enabled = m_setupSwitch;
                }

                // See if we're trying to set up another port to the same as the iQUBE and give out a warning
                if (edpPort.SelectedIndex == iQubePort.SelectedIndex + 1)
                {
                    // Returns after the first warning, so only one message shows even if the port
                    // clashes with both other lists. Each handler sets or clears only its own
                    // list's icon, so this warning stays until this list's selection changes
                    // again.
                    errorProvider.SetError(edpPort,
                        Resources.ThisIsSetToTheSamePortAsTheIQubeThisCanCauseCommunicationsProblemsUponRestart);
                    return;
                }

                // The EDP and printer lists share the same layout, 'NONE' followed by the ports,
                // so equal indexes mean the same entry.
                if (edpPort.SelectedIndex == printerPort.SelectedIndex)
                {
                    errorProvider.SetError(edpPort,
                        Resources.ThisIsSetToTheSamePortAsThePrinterPortThisCanCauseCommunicationsProblemsUponRestart);
                    return;
                }

                errorProvider.SetError(edpPort, "");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting EDPPort_SelectedIndexChanged");
                }
            }
        }


        /// <summary>
        /// Steps the EDP delay by 0.1 per click: PreviousItem adds and NextItem subtracts. From
        /// 2.0, PreviousItem gives 2.1. From 255.0 it gives 255.1, which is above MaxValue 255, so
        /// the value stays at 255.0. Any exception raised while converting or assigning is caught
        /// and ignored, and the editor keeps its value.
        /// </summary>
        private void epdEolDelay_EditorSpinButtonClick(object sender,
            Infragistics.Win.UltraWinEditors.SpinButtonClickEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering epdEolDelay_EditorSpinButtonClick");
            }

            try
            {
                var setTo = Convert.ToDouble(edpEolDelay.Value);
                if (e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.PreviousItem)
                {
                    setTo = setTo + 0.1;
                }
                else if (e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.NextItem)
                {
                    setTo = setTo - 0.1;
                }

                if (setTo <= Convert.ToDouble(edpEolDelay.MaxValue) &&
                    setTo >= Convert.ToDouble(edpEolDelay.MinValue))
                {
                    edpEolDelay.Value = setTo;
                }
            }
            catch
            {
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting epdEolDelay_EditorSpinButtonClick");
                }
            }
        }


        /// <summary>
        /// When the editor rejects typed text, this puts back the last valid value without a beep
        /// and lets focus leave, so the bad entry is dropped instead of trapping the user in the
        /// field.
        /// </summary>
        private void epdEolDelay_ValidationError(object sender,
            Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering epdEolDelay_ValidationError");
            }

            try
            {
                e.Beep = false;
                e.RetainFocus = false;
                edpEolDelay.Value = e.LastValidValue;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting epdEolDelay_ValidationError");
                }
            }
        }

        /// <summary>
        /// Adds 1 to its own index for the same offset as in EDPPort_SelectedIndexChanged. LoadData
        /// sets this list before the EDP and printer lists have a selection. Both are -1 at that
        /// point, and an unmatched iQUBE2 index gives -1 + 1 = 0, so neither check can match then.
        /// </summary>
        private void iQubePort_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering iQubePort_SelectedIndexChanged");
            }

            try
            {
                // See if we're trying to set up another port to the same as the EDP and give out a warning
                if (iQubePort.SelectedIndex + 1 == edpPort.SelectedIndex)
                {
                    errorProvider.SetError(iQubePort,
                        Resources.ThisIsSetToTheSamePortAsTheEDPPortThisCanCauseCommunicationsProblemsUponRestart);
                    return;
                }

                if (iQubePort.SelectedIndex + 1 == printerPort.SelectedIndex)
                {
                    errorProvider.SetError(iQubePort,
                        Resources.ThisIsSetToTheSamePortAsThePrinterPortThisCanCauseCommunicationsProblemsUponRestart);
                    return;
                }

                errorProvider.SetError(iQubePort, "");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting iQubePort_SelectedIndexChanged");
                }
            }
        }

        /// <summary>
        /// Fills every list and then selects the stored values. All items are added before any
        /// SelectedIndex is assigned, and the stream-source lists are filled before the port lists
        /// get a selection. This order matters because assigning a port index runs its handler,
        /// which sets the stream source to index 0 when 'NONE' is picked.
        /// </summary>
        private void LoadData()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering LoadData");
            }

            try
            {
                // The iQUBE2 lists have one entry each, while EDP and printer share the seven baud
                // rates and the three bits/parity pairs. The stream-source lists map index to
                // setting number directly: 0 is 'None', and 1 to 5 are 'Scale #1' to 'Scale #5'.
                string[] iqubeBauds = {"115200"};
                string[] bauds = {"57600", "38400", "19200", "9600", "4800", "2400", "1200"};
                string[] iqubeDataBits = {"8"};
                string[] iqubeParity = {"N - None"};
                string[] bitParity = {"8 - None", "7 - Odd", "7 - Even"};
                string[] streamSources = {"None", "Scale #1", "Scale #2", "Scale #3", "Scale #4", "Scale #5"};


                edpStreamSource.Items.Clear();
                edpStreamSource.Items.AddRange(streamSources);

                printerStreamSource.Items.Clear();
                printerStreamSource.Items.AddRange(streamSources);

                // Get the available ports and a reference to the selected port
                var ports = m_communicationsSettings.GetComPorts();

                // Add the ports to the combo box

                edpPort.Items.Add("NONE");
                // 'NONE' goes in before the ports so that it is always index 0 in both lists,
                // which the port handlers and the offset comparisons rely on.
                printerPort.Items.Add("NONE");
                // A null port list leaves the EDP and printer lists with only 'NONE' and the
                // iQUBE2 list empty, so the port lookups below find nothing. Each name gets a
                // trailing ':', so a stored 'COM1:' cannot prefix-match 'COM10:' in the FindString
                // calls.
                if (ports != null)
                {
                    foreach (var port in ports)
                    {
                        iQubePort.Items.Add(port + ":");
                        edpPort.Items.Add(port + ":");
                        printerPort.Items.Add(port + ":");
                    }
                }

                // Get if this is enabled by the security settings
                var iQubeEnable = m_securityManager.IsResourceAllowed(IQUBE_RESOURCE_ID);

                // Get the values out of the the communications settings and populate the form
                iQubePort.SelectedIndex = iQubePort.FindString(m_communicationsSettings.ScalePort);
                // ScalePort has just been matched with FindString, a case-insensitive prefix
                // search that returns -1 when nothing matches, which leaves no selection. That
                // assignment also ran iQubePort_SelectedIndexChanged.
                iQubePort.Enabled = iQubeEnable;

                iQubeBaud.Items.Clear();
                iQubeBaud.Items.AddRange(iqubeBauds);
                // The iQUBE2 baud list holds only '115200', so any other stored rate finds no
                // match and leaves the box unselected. Save then finds empty Text and stores
                // 19200.
                iQubeBaud.SelectedIndex =
                    iQubeBaud.FindString(m_communicationsSettings.ScaleBaudRate.ToString(CultureInfo.InvariantCulture));
                iQubeBaud.Enabled = iQubeEnable;

                iQubeData.Items.Clear();
                iQubeData.Items.AddRange(iqubeDataBits);
                iQubeData.SelectedIndex =
                    iQubeData.FindString(m_communicationsSettings.ScaleDataBits.ToString(CultureInfo.InvariantCulture));
                iQubeData.Enabled = iQubeEnable;

                iQubeParity.Items.Clear();
                iQubeParity.Items.AddRange(iqubeParity);
                // ScaleParity is used directly as the list index. With a single entry, only 0 or
                // -1 is accepted; any other number makes this assignment throw
                // ArgumentOutOfRangeException.
                iQubeParity.SelectedIndex = m_communicationsSettings.ScaleParity;
                iQubeParity.Enabled = iQubeEnable;

                // Get if this is enabled by the security settings
                var edpEnable = m_securityManager.IsResourceAllowed(EPD_RESOURCE_ID);

                // Get the values out of the the communications settings and populate the form
                edpPort.SelectedIndex = edpPort.FindString(m_communicationsSettings.EdpPort);
                // The EdpPort lookup just before this ran EDPPort_SelectedIndexChanged. The
                // Enabled values that handler set are replaced further down by the m_setupSwitch
                // && edpEnable assignments.
                edpPort.Enabled = edpEnable;

                edpBaud.Items.Clear();
                edpBaud.Items.AddRange(bauds);
                edpBaud.SelectedIndex =
                    edpBaud.FindString(m_communicationsSettings.EdpBaudRate.ToString(CultureInfo.InvariantCulture));

                edpBitsParity.Items.Clear();
                edpBitsParity.Items.AddRange(bitParity);
                // One list holds two settings. With 8 data bits, '8 - None' is selected whatever
                // parity is stored. Any other data-bit count selects '7 - Odd' when parity equals
                // Parity.Odd and '7 - Even' otherwise; for example, 7 bits with Parity.Even
                // selects index 2.
                if (m_communicationsSettings.EdpDataBits == 8)
                {
                    edpBitsParity.SelectedIndex = 0;
                }
                else
                {
                    if (m_communicationsSettings.EdpParity == (int) Parity.Odd)
                    {
                        edpBitsParity.SelectedIndex = 1;
                    }
                    else
                    {
                        edpBitsParity.SelectedIndex = 2;
                    }
                }

                // Populate the EdpTerminator combo
                edpTerminator.BeginUpdate();
                // BeginUpdate and EndUpdate stop the list from redrawing while items are re-added,
                // and the finally ensures EndUpdate runs even if a lookup throws.
                try
                {
                    edpTerminator.Items.Clear();

                    // Adds one item per EndOfLineTerminators value, in enum order, using the text
                    // from EdpEnumDescriptionAttribute.FromMember. The stored terminator is then
                    // found by FindStringExact on the same text, and Save passes the displayed
                    // text to FindEnumValue. The description text is the only link between list
                    // and enum.
                    foreach (EndOfLineTerminators endOfLineTerminator in Enum.GetValues(typeof(EndOfLineTerminators)))
                    {
                        edpTerminator.Items.Add(EdpEnumDescriptionAttribute.FromMember(endOfLineTerminator));
                    }

                    edpTerminator.SelectedIndex =
                        edpTerminator.FindStringExact(
                            EdpEnumDescriptionAttribute.FromMember(m_communicationsSettings.EdpTerminator));
                }
                finally
                {
                    edpTerminator.EndUpdate();
                }

                edpEcho.Checked = m_communicationsSettings.EdpEcho;
                // The editor works in doubles (NumericType.Double), so the stored delay is widened
                // here and Save narrows it back with Convert.ToSingle.
                edpEolDelay.Value = Convert.ToDouble(m_communicationsSettings.EdpEndOfLineDelay);

                // The stored scale number is the list index, so it must be between -1 and 5 for
                // the six-entry list, or the assignment throws.
                edpStreamSource.SelectedIndex = m_communicationsSettings.EdpStreamScale;
                edpPrintDest.Checked = m_communicationsSettings.EdpPrintDestination;

                // Now disable them if need be
                edpBaud.Enabled = m_setupSwitch && edpEnable;
                // These assignments, together with the one just before, replace the Enabled values
                // set by the port handler. After loading, the EDP details follow only
                // m_setupSwitch and the EDP resource check, whatever port is selected.
                edpBitsParity.Enabled = m_setupSwitch && edpEnable;
                edpTerminator.Enabled = m_setupSwitch && edpEnable;
                edpEolDelay.Enabled = m_setupSwitch && edpEnable;
                edpEcho.Enabled = m_setupSwitch && edpEnable;
                edpStreamSource.Enabled = m_setupSwitch && edpEnable;
                edpPrintDest.Enabled = m_setupSwitch && edpEnable;

                // Get if this is enabled by the security settings
                var prnEnable = m_securityManager.IsResourceAllowed(PRINTER_RESOURCE_ID);

                // Get the values out of the the communications settings and populate the form
                printerPort.SelectedIndex = printerPort.FindString(m_communicationsSettings.PrinterPort);
                // Selecting the printer port ran PRNPort_SelectedIndexChanged, with the same
                // 'NONE' handling and port-clash checks as the EDP list.
                printerPort.Enabled = prnEnable;

                printerBaud.Items.Clear();
                printerBaud.Items.AddRange(bauds);
                printerBaud.SelectedIndex =
                    printerBaud.FindString(m_communicationsSettings.PrinterBaudRate.ToString(CultureInfo.InvariantCulture));

                printerBitsParity.Items.Clear();
                printerBitsParity.Items.AddRange(bitParity);
                // Same bits/parity mapping as the EDP list: 8 bits gives index 0, otherwise Odd
                // gives index 1 and anything else gives index 2.
                if (m_communicationsSettings.PrinterDataBits == 8)
                {
                    printerBitsParity.SelectedIndex = 0;
                }
                else
                {
                    if (m_communicationsSettings.PrinterParity == (int) Parity.Odd)
                    {
                        printerBitsParity.SelectedIndex = 1;
                    }
                    else
                    {
                        printerBitsParity.SelectedIndex = 2;
                    }
                }

                // Populate the PrinterTerminator combo
                printerTerminator.BeginUpdate();
                try
                {
                    printerTerminator.Items.Clear();

                    foreach (EndOfLineTerminators endOfLineTerminator in Enum.GetValues(typeof(EndOfLineTerminators)))
                    {
                        printerTerminator.Items.Add(EdpEnumDescriptionAttribute.FromMember(endOfLineTerminator));
                    }

                    printerTerminator.SelectedIndex =
                        printerTerminator.FindStringExact(
                            EdpEnumDescriptionAttribute.FromMember(m_communicationsSettings.PrinterTerminator));
                }
                finally
                {
                    printerTerminator.EndUpdate();
                }

                printerEcho.Checked = m_communicationsSettings.PrinterEcho;
                printerEolDelay.Value = Convert.ToDouble(m_communicationsSettings.PrinterEndOfLineDelay);

                printerStreamSource.SelectedIndex = m_communicationsSettings.PrinterStreamScale;
                // The two Printer Destination boxes are linked through their CheckedChanged
                // handlers, so an assignment to one, here or in a port handler, can flip the
                // other. What ends up on screen depends on the order of these assignments.
                printerPrintDest.Checked = m_communicationsSettings.PrinterPrintDestination;

                // Now disable them if need be
                printerBaud.Enabled = m_setupSwitch && prnEnable;
                // As for the EDP group, these replace the Enabled values set by the printer port
                // handler with m_setupSwitch && prnEnable.
                printerBitsParity.Enabled = m_setupSwitch && prnEnable;
                printerTerminator.Enabled = m_setupSwitch && prnEnable;
                printerEolDelay.Enabled = m_setupSwitch && prnEnable;
                printerEcho.Enabled = m_setupSwitch && prnEnable;
                printerStreamSource.Enabled = m_setupSwitch && prnEnable;
                printerPrintDest.Enabled = m_setupSwitch && prnEnable;

                // Only an administrator can create a windows printer config
                var windowsPrintersEnabled = m_securityManager.CurrentPrincipal.IsInRole(VirtuiRoles.Roles.Administrator.ToString());

                windowsPrintDestination.Checked = m_communicationsSettings.WindowsPrintDestination;
                // Non-administrators see the stored flag but cannot change it.
                windowsPrintDestination.Enabled = windowsPrintersEnabled;

                // User must be in the administrator role to disable or enable a data stream
                var streamAllowed = m_securityManager.CurrentPrincipal.IsInRole(VirtuiRoles.Roles.Administrator.ToString());
                // The same administrator test as for the Windows printer box; non-administrators
                // see the stored format but cannot change it.
                streamFormat.Enabled = streamAllowed;

                // Populate the StreamConfiguration combo
                streamFormat.BeginUpdate();
                try
                {
                    streamFormat.Items.Clear();

                    // Uses the same description-text link as the terminator lists. FindStringExact
                    // needs the stored format's description to equal an item exactly; otherwise
                    // nothing is selected.
                    foreach (StreamFormats streamFormats in Enum.GetValues(typeof(StreamFormats)))
                    {
                        streamFormat.Items.Add(EdpEnumDescriptionAttribute.FromMember(streamFormats));
                    }

                    streamFormat.SelectedIndex =
                        streamFormat.FindStringExact(
                            EdpEnumDescriptionAttribute.FromMember(m_communicationsSettings.StreamFormat));
                }
                finally
                {
                    streamFormat.EndUpdate();
                }

                // Checking a radio button raises its CheckedChanged handler, which brings the
                // matching detail panel to the front. A value outside these three cases checks no
                // button and leaves the designer's panel order in place.
                switch (m_communicationsSettings.ScaleCommunicationType)
                {
                    case ScaleCommunicationTypes.RS232:
                        serialCommunicationsCheckBox.Checked = true;
                        break;

                    case ScaleCommunicationTypes.TCPIP:
                        tcpCommunicationsCheckBox.Checked = true;
                        break;

                    case ScaleCommunicationTypes.FIBER:
                        fiberOpticCommunicationsCheckBox.Checked = true;
                        break;
                }

                // Both boxes are filled whatever the communication type, so ValidateSettings and
                // Save always see the stored address and port. The port is formatted with the
                // current culture to match the current-culture int.Parse in Save.
                iqubeIPAddress.Text = m_communicationsSettings.ScaleIpAddress.ToString();
                iqubeTCPPort.Text = m_communicationsSettings.ScaleTcpPort.ToString(CultureInfo.CurrentCulture);
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting LoadData");
                }
            }
        }

        /// <summary>
        /// Sets the printer box to the opposite of the EDP box. That change raises
        /// PrintPRN_CheckedChanged, which sets the EDP box to the value it already has. Because
        /// CheckedChanged fires only on a real change, the pair stops there instead of looping.
        /// </summary>
        private void PrintEDP_CheckedChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering PrintEDP_CheckedChanged");
            }

            try
            {
                printerPrintDest.Checked = !edpPrintDest.Checked;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting PrintEDP_CheckedChanged");
                }
            }
        }

        /// <summary>
        /// Same 0.1 stepping, range check and ignored exceptions as the EDP delay handler. For
        /// example, NextItem from 0.0 would give -0.1, which is below MinValue 0, so the value
        /// stays at 0.0.
        /// </summary>
        private void printerEolDelay_EditorSpinButtonClick(object sender,
            Infragistics.Win.UltraWinEditors.SpinButtonClickEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering printerEolDelay_EditorSpinButtonClick");
            }

            try
            {
                var setTo = Convert.ToDouble(printerEolDelay.Value);
                if (e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.PreviousItem)
                {
                    setTo = setTo + 0.1;
                }
                else if (e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.NextItem)
                {
                    setTo = setTo - 0.1;
                }

                if (setTo <= Convert.ToDouble(printerEolDelay.MaxValue) &&
                    setTo >= Convert.ToDouble(printerEolDelay.MinValue))
                {
                    printerEolDelay.Value = setTo;
                }
            }
            catch
            {
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting printerEolDelay_EditorSpinButtonClick");
                }
            }
        }


        /// <summary>
        /// Selects the whole value on mouse entry, as for the EDP delay editor.
        /// </summary>
        private void printerEolDelay_MouseEnter(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering printerEolDelay_MouseEnter");
            }

            try
            {
                printerEolDelay.SelectAll();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting printerEolDelay_MouseEnter");
                }
            }
        }


        /// <summary>
        /// Restores the last valid delay without a beep and lets focus move on, as for the EDP
        /// editor.
        /// </summary>
        private void printerEolDelay_ValidationError(object sender,
            Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering printerEolDelay_ValidationError");
            }

            try
            {
                e.Beep = false;
                e.RetainFocus = false;
                printerEolDelay.Value = e.LastValidValue;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting printerEolDelay_ValidationError");
                }
            }
        }

        /// <summary>
        /// Mirror of PrintEDP_CheckedChanged: the EDP box becomes the opposite of the printer box.
        /// The echo back into this handler changes nothing, so it stops after one round.
        /// </summary>
        private void PrintPRN_CheckedChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering PrintPRN_CheckedChanged");
            }

            try
            {
                edpPrintDest.Checked = !printerPrintDest.Checked;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting PrintPRN_CheckedChanged");
                }
            }
        }

        /// <summary>
        /// Mirrors EDPPort_SelectedIndexChanged for the printer group. The printer list also starts
        /// with 'NONE', so the iQUBE2 comparison adds 1, while the EDP comparison uses equal
        /// indexes.
        /// </summary>
        private void PRNPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering PRNPort_SelectedIndexChanged");
            }

            try
            {
                if (printerPort.SelectedIndex == 0)
                {
                    printerBitsParity.Enabled = false;
                    printerBaud.Enabled = false;
                    printerEcho.Enabled = false;
                    printerTerminator.Enabled = false;
                    printerEolDelay.Enabled = false;
                    printerStreamSource.SelectedIndex = 0;
                    printerStreamSource.Enabled = false;
                    printerPrintDest.Checked = false;
                    printerPrintDest.Enabled = false;
                }
                else
                {
                    printerBitsParity.Enabled = m_setupSwitch;
                    printerBaud.Enabled = m_setupSwitch;
                    printerEcho.Enabled = m_setupSwitch;
                    printerTerminator.Enabled = m_setupSwitch;
                    printerEolDelay.Enabled = m_setupSwitch;
                    printerStreamSource.Enabled = m_setupSwitch;
                    printerPrintDest.Enabled = m_setupSwitch;
                }

                // See if we're trying to set up another port to the same as the iQUBE and give out a warning
                if (printerPort.SelectedIndex == iQubePort.SelectedIndex + 1)
                {
                    errorProvider.SetError(printerPort,
                        Resources.ThisIsSetToTheSamePortAsTheIQubeThisCanCauseCommunicationsProblemsUponRestart);
                    return;
                }

                if (printerPort.SelectedIndex == edpPort.SelectedIndex)
                {
                    errorProvider.SetError(printerPort,
                        Resources.ThisIsSetToTheSamePortAsTheEDPPortThisCanCauseCommunicationsProblemsUponRestart);
                    return;
                }

                errorProvider.SetError(printerPort, "");
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting PRNPort_SelectedIndexChanged");
                }
            }
        }

        /// <summary>
        /// Copies every control into the settings object and calls its Save once at the end. An
        /// exception before that point leaves the object partly updated and nothing persisted.
        /// </summary>
        private void Save()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering Save");
            }

            try
            {
                // Text includes the ':' added in LoadData, e.g. 'COM1:', which is the form
                // FindString matches on the next load; it is '' when nothing is selected.
                m_communicationsSettings.ScalePort = iQubePort.Text;
                try
                {
                    // Convert.ToInt32 throws FormatException on empty text, so an unselected baud
                    // list stores the fallback 19200.
                    m_communicationsSettings.ScaleBaudRate = Convert.ToInt32(iQubeBaud.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    m_communicationsSettings.ScaleBaudRate = 19200; //set to default
                }
                catch (OverflowException)
                {
                    m_communicationsSettings.ScaleBaudRate = 19200; // set to default
                }

                try
                {
                    m_communicationsSettings.ScaleDataBits = Convert.ToInt32(iQubeData.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    m_communicationsSettings.ScaleDataBits = 8; // set to default
                }
                catch (OverflowException)
                {
                    m_communicationsSettings.ScaleDataBits = 8; // set to default
                }

                // Stored as the list index, which is -1 when nothing is selected.
                m_communicationsSettings.ScaleParity = iQubeParity.SelectedIndex;
                m_communicationsSettings.EdpPort = edpPort.Text;
                try
                {
                    m_communicationsSettings.EdpBaudRate = Convert.ToInt32(edpBaud.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    m_communicationsSettings.EdpBaudRate = 9600; //set to default
                }
                catch (OverflowException)
                {
                    m_communicationsSettings.EdpBaudRate = 9600; // set to default
                }

                // Index 0 and -1 (no selection) both fall to the default case, which stores 8 data
                // bits and no parity.
                switch (edpBitsParity.SelectedIndex)
                {
                    case 1: //7 Odd
                        m_communicationsSettings.EdpDataBits = 7;
                        m_communicationsSettings.EdpParity = (int) Parity.Odd;
                        break;
                    case 2: //7 Even
                        m_communicationsSettings.EdpDataBits = 7;
                        m_communicationsSettings.EdpParity = (int) Parity.Even;
                        break;
                    default: //8 None
                        m_communicationsSettings.EdpDataBits = 8;
                        m_communicationsSettings.EdpParity = (int) Parity.None;
                        break;
                }
                // Stop bits are always written as one, for EDP and printer alike; no control edits
                // them.
                m_communicationsSettings.EdpStopBits = (int) StopBits.One; //1

                m_communicationsSettings.EdpEcho = edpEcho.Checked;
                // FindEnumValue receives the displayed description built with FromMember in
                // LoadData, and the result is cast back to the enum.
                m_communicationsSettings.EdpTerminator =
                    (EndOfLineTerminators) EdpEnumDescriptionAttribute.FindEnumValue(edpTerminator.Text,
                        typeof(EndOfLineTerminators));
                m_communicationsSettings.EdpEndOfLineDelay = Convert.ToSingle(edpEolDelay.Value);

                // Stored as the list index, so -1 is written when no stream source is selected.
                m_communicationsSettings.EdpStreamScale = edpStreamSource.SelectedIndex;

                m_communicationsSettings.EdpPrintDestination = edpPrintDest.Checked;

                // Like the other port lists, this includes the trailing ':' or is empty with no
                // selection.
                m_communicationsSettings.PrinterPort = printerPort.Text;

                try
                {
                    m_communicationsSettings.PrinterBaudRate = Convert.ToInt32(printerBaud.Text, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    // The printer and EDP baud fallbacks are 9600, unlike the iQUBE2 fallback of
                    // 19200.
                    m_communicationsSettings.PrinterBaudRate = 9600; //set to default
                }
                catch (OverflowException)
                {
                    m_communicationsSettings.PrinterBaudRate = 9600; // set to default
                }

                switch (printerBitsParity.SelectedIndex)
                {
                    case 1: //7 Odd
                        m_communicationsSettings.PrinterDataBits = 7;
                        m_communicationsSettings.PrinterParity = (int) Parity.Odd;
                        break;
                    case 2: //7 Even
                        m_communicationsSettings.PrinterDataBits = 7;
                        m_communicationsSettings.PrinterParity = (int) Parity.Even;
                        break;
                    default: //8 None
                        m_communicationsSettings.PrinterDataBits = 8;
                        m_communicationsSettings.PrinterParity = (int) Parity.None;
                        break;
                }

                m_communicationsSettings.PrinterStopBits = (int) StopBits.One; //1

                m_communicationsSettings.PrinterEcho = printerEcho.Checked;
                m_communicationsSettings.PrinterTerminator =
                    (EndOfLineTerminators) EdpEnumDescriptionAttribute.FindEnumValue(printerTerminator.Text,
                        typeof(EndOfLineTerminators));
                m_communicationsSettings.PrinterEndOfLineDelay = Convert.ToSingle(printerEolDelay.Value);

                m_communicationsSettings.PrinterStreamScale = printerStreamSource.SelectedIndex;

                m_communicationsSettings.PrinterPrintDestination = printerPrintDest.Checked;

                m_communicationsSettings.WindowsPrintDestination = windowsPrintDestination.Checked;

                m_communicationsSettings.StreamFormat =
                    (StreamFormats) EdpEnumDescriptionAttribute.FindEnumValue(streamFormat.Text, typeof(StreamFormats));

                // If no radio button is checked, ScaleCommunicationType keeps the value it was
                // loaded with.
                if (serialCommunicationsCheckBox.Checked)
                {
                    m_communicationsSettings.ScaleCommunicationType = ScaleCommunicationTypes.RS232;
                }
                else if (tcpCommunicationsCheckBox.Checked)
                {
                    m_communicationsSettings.ScaleCommunicationType = ScaleCommunicationTypes.TCPIP;
                }
                else if (fiberOpticCommunicationsCheckBox.Checked)
                {
                    m_communicationsSettings.ScaleCommunicationType = ScaleCommunicationTypes.FIBER;
                }
                // Empty text leaves ScaleTcpPort unchanged. int.Parse throws on any text that
                // ValidateSettings' TryParse rejects and does not repeat the 1 to 65535 range
                // check.
                if (iqubeTCPPort.Text.Length > 0)
                {
                    m_communicationsSettings.ScaleTcpPort =
                        int.Parse(iqubeTCPPort.Text, CultureInfo.CurrentCulture);
                }
                // IPAddress.Parse throws FormatException on text that TryParse rejects; empty text
                // keeps the stored address.
                if (iqubeIPAddress.Text.Length > 0)
                {
                    m_communicationsSettings.ScaleIpAddress = IPAddress.Parse(iqubeIPAddress.Text);
                }

                // Reached only when every conversion above succeeded, so a single failure means
                // nothing is persisted.
                m_communicationsSettings.Save();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting Save");
                }
            }
        }

        /// <summary>
        /// The serial and TCP detail panels overlap inside iqubePanel, so bringing one to the front
        /// hides the other. The handler does not look at Checked, so it also runs when this button
        /// is cleared.
        /// </summary>
        private void serialCommunicationsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering serialCommunicationsCheckBox_CheckedChanged");
            }

            try
            {
                serialCommPanel.BringToFront();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting serialCommunicationsCheckBox_CheckedChanged");
                }
            }
        }

        /// <summary>
        /// Brings the IP address and TCP port panel to the front; like the serial handler, it runs
        /// on both checking and clearing.
        /// </summary>
        private void tcpCommunicationsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering tcpCommunicationsCheckBox_CheckedChanged");
            }

            try
            {
                tcpCommPanel.BringToFront();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting tcpCommunicationsCheckBox_CheckedChanged");
                }
            }
        }

        /// <summary>
        /// Fiber optic uses the serial detail panel, so it brings the same panel to the front as
        /// the RS-232 button.
        /// </summary>
        private void fiberOpticCommunicationsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering fiberOpticCommunicationsCheckBox_CheckedChanged");
            }

            try
            {
                serialCommPanel.BringToFront();
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting fiberOpticCommunicationsCheckBox_CheckedChanged");
                }
            }
        }


        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var ePD_IP_PORT_MASKEditorButton = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            var ePD_IP_PORT_MASKEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            iqubePanel = new CaptionedPanel();
            fiberOpticCommunicationsCheckBox = new RadioButton();
            label17 = new Label();
            serialCommPanel = new Panel();
            label1 = new ThemedLabel();
            iQubeBaud = new ComboBox();
            label6 = new ThemedLabel();
            iQubeData = new ComboBox();
            label2 = new ThemedLabel();
            label3 = new ThemedLabel();
            iQubeParity = new ComboBox();
            iQubePort = new ComboBox();
            tcpCommunicationsCheckBox = new RadioButton();
            tcpCommPanel = new Panel();
            iqubeTCPPort = new TextBox();
            label19 = new Label();
            iqubeIPAddress = new TextBox();
            label18 = new Label();
            serialCommunicationsCheckBox = new RadioButton();
            printerPanel = new CaptionedPanel();
            printerStreamSource = new ComboBox();
            themedLabel3 = new ThemedLabel();
            printerEolDelay = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            printerBaud = new ComboBox();
            printerPrintDest = new ThemedCheckBox();
            label4 = new ThemedLabel();
            label11 = new ThemedLabel();
            label12 = new ThemedLabel();
            printerTerminator = new ComboBox();
            label13 = new ThemedLabel();
            printerBitsParity = new ComboBox();
            label14 = new ThemedLabel();
            printerPort = new ComboBox();
            label15 = new ThemedLabel();
            printerEcho = new ThemedCheckBox();
            edpPanel = new CaptionedPanel();
            edpStreamSource = new ComboBox();
            themedLabel4 = new ThemedLabel();
            edpEolDelay = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            edpBaud = new ComboBox();
            edpPrintDest = new ThemedCheckBox();
            label5 = new ThemedLabel();
            label7 = new ThemedLabel();
            label8 = new ThemedLabel();
            edpTerminator = new ComboBox();
            label9 = new ThemedLabel();
            edpBitsParity = new ComboBox();
            label10 = new ThemedLabel();
            edpPort = new ComboBox();
            label16 = new ThemedLabel();
            edpEcho = new ThemedCheckBox();
            errorProvider = new ErrorProvider(components);
            windowsPanel = new CaptionedPanel();
            windowsPrintDestination = new ThemedCheckBox();
            label20 = new Label();
            streamingPanel = new CaptionedPanel();
            streamFormat = new ComboBox();
            themedLabel2 = new ThemedLabel();
            iqubePanel.SuspendLayout();
            serialCommPanel.SuspendLayout();
            tcpCommPanel.SuspendLayout();
            printerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (printerEolDelay)).BeginInit();
            edpPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (edpEolDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (errorProvider)).BeginInit();
            windowsPanel.SuspendLayout();
            streamingPanel.SuspendLayout();
            SuspendLayout();
            // 
            // iqubePanel
            // 
            iqubePanel.CaptionFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            iqubePanel.CaptionForeColor = Color.White;
            iqubePanel.CaptionText = "Caption";
            iqubePanel.Controls.Add(fiberOpticCommunicationsCheckBox);
            iqubePanel.Controls.Add(label17);
            iqubePanel.Controls.Add(serialCommPanel);
            iqubePanel.Controls.Add(tcpCommunicationsCheckBox);
            iqubePanel.Controls.Add(tcpCommPanel);
            iqubePanel.Controls.Add(serialCommunicationsCheckBox);
            iqubePanel.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            iqubePanel.EnableGradient = true;
            iqubePanel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            iqubePanel.LeftColor = SystemColors.Window;
            iqubePanel.Location = new Point(176, 435);
            iqubePanel.Name = "iqubePanel";
            iqubePanel.Padding = new Padding(1);
            iqubePanel.RightColor = SystemColors.Control;
            iqubePanel.Size = new Size(344, 243);
            iqubePanel.TabIndex = 6;
            // 
            // fiberOpticCommunicationsCheckBox
            // 
            fiberOpticCommunicationsCheckBox.AutoSize = true;
            fiberOpticCommunicationsCheckBox.Location = new Point(124, 72);
            fiberOpticCommunicationsCheckBox.Name = "fiberOpticCommunicationsCheckBox";
            fiberOpticCommunicationsCheckBox.Size = new Size(114, 17);
            fiberOpticCommunicationsCheckBox.TabIndex = 2;
            fiberOpticCommunicationsCheckBox.TabStop = true;
            fiberOpticCommunicationsCheckBox.Text = "Serial (Fiber Optic)";
            fiberOpticCommunicationsCheckBox.UseVisualStyleBackColor = true;
            fiberOpticCommunicationsCheckBox.CheckedChanged += fiberOpticCommunicationsCheckBox_CheckedChanged;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new Point(25, 43);
            label17.Name = "label17";
            label17.Size = new Size(214, 13);
            label17.TabIndex = 0;
            label17.Text = "Select the desired communications method.";
            // 
            // serialCommPanel
            // 
            serialCommPanel.Controls.Add(label1);
            serialCommPanel.Controls.Add(iQubeBaud);
            serialCommPanel.Controls.Add(label6);
            serialCommPanel.Controls.Add(iQubeData);
            serialCommPanel.Controls.Add(label2);
            serialCommPanel.Controls.Add(label3);
            serialCommPanel.Controls.Add(iQubeParity);
            serialCommPanel.Controls.Add(iQubePort);
            serialCommPanel.Location = new Point(4, 114);
            serialCommPanel.Name = "serialCommPanel";
            serialCommPanel.Size = new Size(336, 125);
            serialCommPanel.TabIndex = 11;
            // 
            // label1
            // 
            label1.BackColor = Color.Transparent;
            label1.Location = new Point(6, 0);
            label1.Name = "label1";
            label1.Size = new Size(128, 16);
            label1.TabIndex = 0;
            label1.Text = "PC Port";
            // 
            // iQubeBaud
            // 
            iQubeBaud.DropDownStyle = ComboBoxStyle.DropDownList;
            iQubeBaud.ItemHeight = 13;
            iQubeBaud.Location = new Point(174, 19);
            iQubeBaud.Name = "iQubeBaud";
            iQubeBaud.Size = new Size(128, 21);
            iQubeBaud.TabIndex = 5;
            // 
            // label6
            // 
            label6.BackColor = Color.Transparent;
            label6.Location = new Point(174, 48);
            label6.Name = "label6";
            label6.Size = new Size(128, 16);
            label6.TabIndex = 6;
            label6.Text = "Parity";
            // 
            // iQubeData
            // 
            iQubeData.DropDownStyle = ComboBoxStyle.DropDownList;
            iQubeData.ItemHeight = 13;
            iQubeData.Location = new Point(6, 67);
            iQubeData.Name = "iQubeData";
            iQubeData.Size = new Size(128, 21);
            iQubeData.TabIndex = 3;
            // 
            // label2
            // 
            label2.BackColor = Color.Transparent;
            label2.Location = new Point(174, 0);
            label2.Name = "label2";
            label2.Size = new Size(128, 16);
            label2.TabIndex = 4;
            label2.Text = "Baud Rate";
            // 
            // label3
            // 
            label3.BackColor = Color.Transparent;
            label3.Location = new Point(6, 48);
            label3.Name = "label3";
            label3.Size = new Size(128, 16);
            label3.TabIndex = 2;
            label3.Text = "Data Bits";
            // 
            // iQubeParity
            // 
            iQubeParity.DropDownStyle = ComboBoxStyle.DropDownList;
            iQubeParity.ItemHeight = 13;
            iQubeParity.Location = new Point(174, 67);
            iQubeParity.Name = "iQubeParity";
            iQubeParity.Size = new Size(128, 21);
            iQubeParity.TabIndex = 7;
            // 
            // iQubePort
            // 
            iQubePort.DropDownStyle = ComboBoxStyle.DropDownList;
            iQubePort.ItemHeight = 13;
            iQubePort.Location = new Point(6, 19);
            iQubePort.Name = "iQubePort";
            iQubePort.Size = new Size(128, 21);
            iQubePort.TabIndex = 1;
            iQubePort.SelectedIndexChanged += iQubePort_SelectedIndexChanged;
            // 
            // tcpCommunicationsCheckBox
            // 
            tcpCommunicationsCheckBox.AutoSize = true;
            tcpCommunicationsCheckBox.Location = new Point(248, 72);
            tcpCommunicationsCheckBox.Name = "tcpCommunicationsCheckBox";
            tcpCommunicationsCheckBox.Size = new Size(58, 17);
            tcpCommunicationsCheckBox.TabIndex = 3;
            tcpCommunicationsCheckBox.TabStop = true;
            tcpCommunicationsCheckBox.Text = "TCP/IP";
            tcpCommunicationsCheckBox.UseVisualStyleBackColor = true;
            tcpCommunicationsCheckBox.CheckedChanged += tcpCommunicationsCheckBox_CheckedChanged;
            // 
            // tcpCommPanel
            // 
            tcpCommPanel.Controls.Add(iqubeTCPPort);
            tcpCommPanel.Controls.Add(label19);
            tcpCommPanel.Controls.Add(iqubeIPAddress);
            tcpCommPanel.Controls.Add(label18);
            tcpCommPanel.Location = new Point(4, 111);
            tcpCommPanel.Name = "tcpCommPanel";
            tcpCommPanel.Size = new Size(336, 128);
            tcpCommPanel.TabIndex = 12;
            // 
            // iqubeTCPPort
            // 
            iqubeTCPPort.Location = new Point(16, 88);
            iqubeTCPPort.Name = "iqubeTCPPort";
            iqubeTCPPort.Size = new Size(173, 21);
            iqubeTCPPort.TabIndex = 3;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(14, 72);
            label19.Name = "label19";
            label19.Size = new Size(49, 13);
            label19.TabIndex = 2;
            label19.Text = "TCP Port";
            // 
            // iqubeIPAddress
            // 
            iqubeIPAddress.Location = new Point(15, 34);
            iqubeIPAddress.Name = "iqubeIPAddress";
            iqubeIPAddress.Size = new Size(173, 21);
            iqubeIPAddress.TabIndex = 1;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(13, 18);
            label18.Name = "label18";
            label18.Size = new Size(90, 13);
            label18.TabIndex = 0;
            label18.Text = "iQube IP Address";
            // 
            // serialCommunicationsCheckBox
            // 
            serialCommunicationsCheckBox.AutoSize = true;
            serialCommunicationsCheckBox.Location = new Point(21, 72);
            serialCommunicationsCheckBox.Name = "serialCommunicationsCheckBox";
            serialCommunicationsCheckBox.Size = new Size(97, 17);
            serialCommunicationsCheckBox.TabIndex = 1;
            serialCommunicationsCheckBox.TabStop = true;
            serialCommunicationsCheckBox.Text = "Serial (RS-232)";
            serialCommunicationsCheckBox.UseVisualStyleBackColor = true;
            serialCommunicationsCheckBox.CheckedChanged += serialCommunicationsCheckBox_CheckedChanged;
            // 
            // printerPanel
            // 
            printerPanel.CaptionFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            printerPanel.CaptionForeColor = Color.White;
            printerPanel.CaptionText = "Caption";
            printerPanel.Controls.Add(printerStreamSource);
            printerPanel.Controls.Add(themedLabel3);
            printerPanel.Controls.Add(printerEolDelay);
            printerPanel.Controls.Add(printerBaud);
            printerPanel.Controls.Add(printerPrintDest);
            printerPanel.Controls.Add(label4);
            printerPanel.Controls.Add(label11);
            printerPanel.Controls.Add(label12);
            printerPanel.Controls.Add(printerTerminator);
            printerPanel.Controls.Add(label13);
            printerPanel.Controls.Add(printerBitsParity);
            printerPanel.Controls.Add(label14);
            printerPanel.Controls.Add(printerPort);
            printerPanel.Controls.Add(label15);
            printerPanel.Controls.Add(printerEcho);
            printerPanel.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            printerPanel.EnableGradient = true;
            printerPanel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            printerPanel.LeftColor = SystemColors.Window;
            printerPanel.Location = new Point(570, 440);
            printerPanel.Name = "printerPanel";
            printerPanel.Padding = new Padding(1);
            printerPanel.RightColor = SystemColors.Control;
            printerPanel.Size = new Size(352, 240);
            printerPanel.TabIndex = 7;
            // 
            // printerStreamSource
            // 
            printerStreamSource.DropDownStyle = ComboBoxStyle.DropDownList;
            printerStreamSource.ItemHeight = 13;
            printerStreamSource.Location = new Point(184, 158);
            printerStreamSource.Name = "printerStreamSource";
            printerStreamSource.Size = new Size(128, 21);
            printerStreamSource.TabIndex = 15;
            // 
            // themedLabel3
            // 
            themedLabel3.BackColor = Color.Transparent;
            themedLabel3.Location = new Point(184, 139);
            themedLabel3.Name = "themedLabel3";
            themedLabel3.Size = new Size(128, 16);
            themedLabel3.TabIndex = 14;
            themedLabel3.Text = "Stream Source";
            // 
            // printerEolDelay
            // 
            printerEolDelay.AlwaysInEditMode = true;
            printerEolDelay.ButtonsRight.Add(ePD_IP_PORT_MASKEditorButton);
            printerEolDelay.FormatString = "###.#";
            printerEolDelay.Location = new Point(16, 160);
            printerEolDelay.MaskInput = "nnn.n";
            printerEolDelay.MaxValue = (object) 255;
            printerEolDelay.MinValue = (object) 0;
            printerEolDelay.Name = "printerEolDelay";
            printerEolDelay.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            printerEolDelay.PromptChar = ' ';
            printerEolDelay.Size = new Size(56, 22);
            printerEolDelay.TabIndex = 5;
            printerEolDelay.ValidationError += printerEolDelay_ValidationError;
            printerEolDelay.EditorSpinButtonClick += printerEolDelay_EditorSpinButtonClick;
            printerEolDelay.MouseEnter += printerEolDelay_MouseEnter;
            // 
            // printerBaud
            // 
            printerBaud.DropDownStyle = ComboBoxStyle.DropDownList;
            printerBaud.Location = new Point(184, 64);
            printerBaud.Name = "printerBaud";
            printerBaud.Size = new Size(128, 21);
            printerBaud.TabIndex = 8;
            // 
            // printerPrintDest
            // 
            printerPrintDest.BackColor = Color.Transparent;
            printerPrintDest.Location = new Point(183, 200);
            printerPrintDest.Name = "printerPrintDest";
            printerPrintDest.Size = new Size(128, 16);
            printerPrintDest.TabIndex = 13;
            printerPrintDest.Text = "Printer Destination";
            printerPrintDest.UseVisualStyleBackColor = false;
            printerPrintDest.CheckedChanged += PrintPRN_CheckedChanged;
            // 
            // label4
            // 
            label4.BackColor = Color.Transparent;
            label4.Location = new Point(184, 45);
            label4.Name = "label4";
            label4.Size = new Size(128, 16);
            label4.TabIndex = 7;
            label4.Text = "Baud Rate";
            // 
            // label11
            // 
            label11.BackColor = Color.Transparent;
            label11.Location = new Point(80, 163);
            label11.Name = "label11";
            label11.Size = new Size(56, 16);
            label11.TabIndex = 6;
            label11.Text = "Seconds";
            // 
            // label12
            // 
            label12.BackColor = Color.Transparent;
            label12.Location = new Point(16, 141);
            label12.Name = "label12";
            label12.Size = new Size(97, 16);
            label12.TabIndex = 4;
            label12.Text = "End of Line Delay";
            // 
            // printerTerminator
            // 
            printerTerminator.DropDownStyle = ComboBoxStyle.DropDownList;
            printerTerminator.ItemHeight = 13;
            printerTerminator.Location = new Point(184, 112);
            printerTerminator.Name = "printerTerminator";
            printerTerminator.Size = new Size(128, 21);
            printerTerminator.TabIndex = 10;
            // 
            // label13
            // 
            label13.BackColor = Color.Transparent;
            label13.Location = new Point(183, 93);
            label13.Name = "label13";
            label13.Size = new Size(128, 16);
            label13.TabIndex = 9;
            label13.Text = "Termination Character";
            // 
            // printerBitsParity
            // 
            printerBitsParity.DropDownStyle = ComboBoxStyle.DropDownList;
            printerBitsParity.ItemHeight = 13;
            printerBitsParity.Location = new Point(16, 112);
            printerBitsParity.Name = "printerBitsParity";
            printerBitsParity.Size = new Size(128, 21);
            printerBitsParity.TabIndex = 3;
            // 
            // label14
            // 
            label14.BackColor = Color.Transparent;
            label14.Location = new Point(16, 93);
            label14.Name = "label14";
            label14.Size = new Size(128, 16);
            label14.TabIndex = 2;
            label14.Text = "Bits/Parity";
            // 
            // printerPort
            // 
            printerPort.DropDownStyle = ComboBoxStyle.DropDownList;
            printerPort.ItemHeight = 13;
            printerPort.Location = new Point(16, 64);
            printerPort.Name = "printerPort";
            printerPort.Size = new Size(128, 21);
            printerPort.TabIndex = 1;
            printerPort.SelectedIndexChanged += PRNPort_SelectedIndexChanged;
            // 
            // label15
            // 
            label15.BackColor = Color.Transparent;
            label15.Location = new Point(16, 45);
            label15.Name = "label15";
            label15.Size = new Size(128, 16);
            label15.TabIndex = 0;
            label15.Text = "PC Port";
            // 
            // printerEcho
            // 
            printerEcho.BackColor = Color.Transparent;
            printerEcho.Location = new Point(16, 200);
            printerEcho.Name = "printerEcho";
            printerEcho.Size = new Size(128, 16);
            printerEcho.TabIndex = 11;
            printerEcho.Text = "Echo Characters";
            printerEcho.UseVisualStyleBackColor = false;
            // 
            // edpPanel
            // 
            edpPanel.CaptionFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            edpPanel.CaptionForeColor = Color.White;
            edpPanel.CaptionText = "Caption";
            edpPanel.Controls.Add(edpStreamSource);
            edpPanel.Controls.Add(themedLabel4);
            edpPanel.Controls.Add(edpEolDelay);
            edpPanel.Controls.Add(edpBaud);
            edpPanel.Controls.Add(edpPrintDest);
            edpPanel.Controls.Add(label5);
            edpPanel.Controls.Add(label7);
            edpPanel.Controls.Add(label8);
            edpPanel.Controls.Add(edpTerminator);
            edpPanel.Controls.Add(label9);
            edpPanel.Controls.Add(edpBitsParity);
            edpPanel.Controls.Add(label10);
            edpPanel.Controls.Add(edpPort);
            edpPanel.Controls.Add(label16);
            edpPanel.Controls.Add(edpEcho);
            edpPanel.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            edpPanel.EnableGradient = true;
            edpPanel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            edpPanel.LeftColor = SystemColors.Window;
            edpPanel.Location = new Point(825, 277);
            edpPanel.Name = "edpPanel";
            edpPanel.Padding = new Padding(1);
            edpPanel.RightColor = SystemColors.Control;
            edpPanel.Size = new Size(169, 144);
            edpPanel.TabIndex = 8;
            // 
            // edpStreamSource
            // 
            edpStreamSource.DropDownStyle = ComboBoxStyle.DropDownList;
            edpStreamSource.ItemHeight = 13;
            edpStreamSource.Location = new Point(184, 158);
            edpStreamSource.Name = "edpStreamSource";
            edpStreamSource.Size = new Size(128, 21);
            edpStreamSource.TabIndex = 17;
            // 
            // themedLabel4
            // 
            themedLabel4.BackColor = Color.Transparent;
            themedLabel4.Location = new Point(184, 139);
            themedLabel4.Name = "themedLabel4";
            themedLabel4.Size = new Size(128, 16);
            themedLabel4.TabIndex = 16;
            themedLabel4.Text = "Stream Source";
            // 
            // edpEolDelay
            // 
            edpEolDelay.AlwaysInEditMode = true;
            edpEolDelay.ButtonsRight.Add(ePD_IP_PORT_MASKEditorButton1);
            edpEolDelay.FormatString = "###.#";
            edpEolDelay.Location = new Point(16, 160);
            edpEolDelay.MaskInput = "nnn.n";
            edpEolDelay.MaxValue = (object) 255;
            edpEolDelay.MinValue = (object) 0;
            edpEolDelay.Name = "edpEolDelay";
            edpEolDelay.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            edpEolDelay.PromptChar = ' ';
            edpEolDelay.Size = new Size(56, 22);
            edpEolDelay.TabIndex = 5;
            edpEolDelay.ValidationError += epdEolDelay_ValidationError;
            edpEolDelay.EditorSpinButtonClick += epdEolDelay_EditorSpinButtonClick;
            edpEolDelay.MouseEnter += edpEolDelay_MouseEnter;
            // 
            // edpBaud
            // 
            edpBaud.AccessibleDescription = "";
            edpBaud.DropDownStyle = ComboBoxStyle.DropDownList;
            edpBaud.Location = new Point(184, 64);
            edpBaud.Name = "edpBaud";
            edpBaud.Size = new Size(128, 21);
            edpBaud.TabIndex = 8;
            // 
            // edpPrintDest
            // 
            edpPrintDest.BackColor = Color.Transparent;
            edpPrintDest.Location = new Point(184, 200);
            edpPrintDest.Name = "edpPrintDest";
            edpPrintDest.Size = new Size(128, 16);
            edpPrintDest.TabIndex = 13;
            edpPrintDest.Text = "Printer Destination";
            edpPrintDest.UseVisualStyleBackColor = false;
            edpPrintDest.CheckedChanged += PrintEDP_CheckedChanged;
            // 
            // label5
            // 
            label5.BackColor = Color.Transparent;
            label5.Location = new Point(184, 45);
            label5.Name = "label5";
            label5.Size = new Size(128, 16);
            label5.TabIndex = 7;
            label5.Text = "Baud Rate";
            // 
            // label7
            // 
            label7.BackColor = Color.Transparent;
            label7.Location = new Point(80, 163);
            label7.Name = "label7";
            label7.Size = new Size(56, 16);
            label7.TabIndex = 6;
            label7.Text = "Seconds";
            // 
            // label8
            // 
            label8.BackColor = Color.Transparent;
            label8.Location = new Point(16, 144);
            label8.Name = "label8";
            label8.Size = new Size(120, 16);
            label8.TabIndex = 4;
            label8.Text = "End of Line Delay";
            // 
            // edpTerminator
            // 
            edpTerminator.DropDownStyle = ComboBoxStyle.DropDownList;
            edpTerminator.ItemHeight = 13;
            edpTerminator.Location = new Point(184, 112);
            edpTerminator.Name = "edpTerminator";
            edpTerminator.Size = new Size(128, 21);
            edpTerminator.TabIndex = 10;
            // 
            // label9
            // 
            label9.BackColor = Color.Transparent;
            label9.Location = new Point(184, 93);
            label9.Name = "label9";
            label9.Size = new Size(128, 16);
            label9.TabIndex = 9;
            label9.Text = "Termination Character";
            // 
            // edpBitsParity
            // 
            edpBitsParity.DropDownStyle = ComboBoxStyle.DropDownList;
            edpBitsParity.ItemHeight = 13;
            edpBitsParity.Location = new Point(16, 112);
            edpBitsParity.Name = "edpBitsParity";
            edpBitsParity.Size = new Size(128, 21);
            edpBitsParity.TabIndex = 3;
            // 
            // label10
            // 
            label10.BackColor = Color.Transparent;
            label10.Location = new Point(16, 93);
            label10.Name = "label10";
            label10.Size = new Size(128, 16);
            label10.TabIndex = 2;
            label10.Text = "Bits/Parity";
            // 
            // edpPort
            // 
            edpPort.DropDownStyle = ComboBoxStyle.DropDownList;
            edpPort.ItemHeight = 13;
            edpPort.Location = new Point(16, 64);
            edpPort.Name = "edpPort";
            edpPort.Size = new Size(128, 21);
            edpPort.TabIndex = 1;
            edpPort.SelectedIndexChanged += EDPPort_SelectedIndexChanged;
            // 
            // label16
            // 
            label16.BackColor = Color.Transparent;
            label16.Location = new Point(16, 45);
            label16.Name = "label16";
            label16.Size = new Size(128, 16);
            label16.TabIndex = 0;
            label16.Text = "PC Port";
            // 
            // edpEcho
            // 
            edpEcho.BackColor = Color.Transparent;
            edpEcho.Location = new Point(16, 200);
            edpEcho.Name = "edpEcho";
            edpEcho.Size = new Size(128, 16);
            edpEcho.TabIndex = 11;
            edpEcho.Text = "Echo Characters";
            edpEcho.UseVisualStyleBackColor = false;
            // 
            // errorProvider
            // 
            errorProvider.ContainerControl = this;
            // 
            // windowsPanel
            // 
            windowsPanel.CaptionFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            windowsPanel.CaptionForeColor = Color.White;
            windowsPanel.CaptionText = "Caption";
            windowsPanel.Controls.Add(windowsPrintDestination);
            windowsPanel.Controls.Add(label20);
            windowsPanel.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            windowsPanel.EnableGradient = true;
            windowsPanel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            windowsPanel.LeftColor = SystemColors.Window;
            windowsPanel.Location = new Point(680, 472);
            windowsPanel.Name = "windowsPanel";
            windowsPanel.Padding = new Padding(1);
            windowsPanel.RightColor = SystemColors.Control;
            windowsPanel.Size = new Size(344, 248);
            windowsPanel.TabIndex = 9;
            // 
            // windowsPrintDestination
            // 
            windowsPrintDestination.BackColor = Color.Transparent;
            windowsPrintDestination.Location = new Point(16, 48);
            windowsPrintDestination.Name = "windowsPrintDestination";
            windowsPrintDestination.Size = new Size(128, 16);
            windowsPrintDestination.TabIndex = 14;
            windowsPrintDestination.Text = "Printer Destination";
            windowsPrintDestination.UseVisualStyleBackColor = false;
            // 
            // label20
            // 
            label20.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right);
            label20.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            label20.Location = new Point(44, 85);
            label20.Name = "label20";
            label20.Size = new Size(270, 106);
            label20.TabIndex = 15;
            label20.Text =
                "NOTE: The destination windows printer is configured in the VIRTUi2 client application.";
            // 
            // streamingPanel
            // 
            streamingPanel.CaptionFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            streamingPanel.CaptionForeColor = Color.White;
            streamingPanel.CaptionText = "Caption";
            streamingPanel.Controls.Add(streamFormat);
            streamingPanel.Controls.Add(themedLabel2);
            streamingPanel.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            streamingPanel.EnableGradient = true;
            streamingPanel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
            streamingPanel.LeftColor = SystemColors.Window;
            streamingPanel.Location = new Point(594, 12);
            streamingPanel.Name = "streamingPanel";
            streamingPanel.Padding = new Padding(1);
            streamingPanel.RightColor = SystemColors.Control;
            streamingPanel.Size = new Size(328, 200);
            streamingPanel.TabIndex = 10;
            // 
            // streamFormat
            // 
            streamFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            streamFormat.Location = new Point(16, 64);
            streamFormat.Name = "streamFormat";
            streamFormat.Size = new Size(296, 21);
            streamFormat.TabIndex = 4;
            // 
            // themedLabel2
            // 
            themedLabel2.BackColor = Color.Transparent;
            themedLabel2.Location = new Point(16, 48);
            themedLabel2.Name = "themedLabel2";
            themedLabel2.Size = new Size(128, 16);
            themedLabel2.TabIndex = 3;
            themedLabel2.Text = "Stream Format";
            // 
            // CommunicationsSettingsForm
            // 
            AutoScaleBaseSize = new Size(5, 14);
            ClientSize = new Size(576, 362);
            Controls.Add(edpPanel);
            Controls.Add(streamingPanel);
            Controls.Add(windowsPanel);
            Controls.Add(printerPanel);
            Controls.Add(iqubePanel);
            Name = "CommunicationsSettingsForm";
            Text = "Communications Settings";
            Load += CommSettingsForm_Load;
            Controls.SetChildIndex(iqubePanel, 0);
            Controls.SetChildIndex(printerPanel, 0);
            Controls.SetChildIndex(defaultPanel, 0);
            Controls.SetChildIndex(windowsPanel, 0);
            Controls.SetChildIndex(streamingPanel, 0);
            Controls.SetChildIndex(edpPanel, 0);
            iqubePanel.ResumeLayout(false);
            iqubePanel.PerformLayout();
            serialCommPanel.ResumeLayout(false);
            tcpCommPanel.ResumeLayout(false);
            tcpCommPanel.PerformLayout();
            printerPanel.ResumeLayout(false);
            printerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (printerEolDelay)).EndInit();
            edpPanel.ResumeLayout(false);
            edpPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (edpEolDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (errorProvider)).EndInit();
            windowsPanel.ResumeLayout(false);
            streamingPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases components, which owns the ErrorProvider. The base
            // Dispose runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IDialog Members

        /// <summary>
        /// The explicit IDialog members forward each call to the Form member of the same name, so
        /// callers holding only IDialog get the normal modal and modeless behaviour.
        /// </summary>
        DialogResult IDialog.ShowDialog(IWin32Window parent)
        {
            return ShowDialog(parent);
        }

        bool IDialog.Visible
        {
            get { return Visible; }
            set { Visible = value; }
        }

        void IDialog.Close()
        {
            Close();
        }

        void IDialog.Hide()
        {
            Hide();
        }

        void IDialog.Show()
        {
            Show();
        }

        #endregion
    }
}
