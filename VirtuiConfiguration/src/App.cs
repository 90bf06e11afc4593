/*
 * Runs the configuration utility. Main checks full trust, verifies four assemblies by strong-name
 * signature and public key token, wires the global exception handlers and allows one instance,
 * then constructs App. The constructor does the rest in a fixed order: it builds the Windsor
 * container, shows the splash screen, connects the audit trail, starts the calibration monitor and
 * sends STOPCOMM to the local service on COMMNETPORT. It then runs MainForm, and on exit Cleanup
 * sends STARTCOMM to the service. SendCommand and SendData carry both service commands over a
 * localhost TCP connection as code page 1252 text.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;

using Castle.Core;
using Castle.Core.Resource;
using Castle.Windsor;
using Castle.Windsor.Configuration.Interpreters;

using AuditTrail;

using log4net;

using EVTADOR.Win32;
using EVTADOR.Windows.Forms;
using EVTADOR.VIRTUi.UI;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.Support;
using EVTADOR.Threading;
using EVTADOR.Windows.Forms.Security;
using EVTADOR.Security;

using EVTADOR.VIRTUi.Properties;

using SplashForm = EVTADOR.Windows.Forms.SplashForm;

#endregion Using Directives

namespace EVTADOR.VIRTUi
{
    #region App Class

    /// <summary>
    /// Provides application logic for the Virtui Configuration 
    /// utility.
    /// </summary>
    public class App
    {

        #region Private Fields

        /// <summary>
        /// Only the initial capacity of SendCommand's reply buffer; longer replies still grow it.
        /// </summary>
        private const int MAXBUFFERSIZE = 10000;
        /// <summary>
        /// Local TCP port that StopService and StartService both connect to.
        /// </summary>
        private const int COMMNETPORT = 20355;

        private static readonly ILog m_logger = LogManager.GetLogger(
            MethodInfo.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set to true only when a STOPCOMM reply contains "OK"; nothing here resets it to false.
        /// </summary>
        private static bool m_serviceStoppedSuccessfully;
        /// <summary>
        /// Stays null when the AuditTrail setting is off; if the setting is on and the connection
        /// fails, the process exits instead.
        /// </summary>
        private static IAuditTrail m_auditTrail = null;
        /// <summary>
        /// Static so the constructor, the calibration event handler and the Resolve calls all use
        /// one container.
        /// </summary>
        private static IWindsorContainer m_container;
        private INextCalibrationMonitor m_nextCalibration;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        public App()
        {
            // Must come first, because InitializeNextCalibrationMonitor and Application.Run both
            // resolve from m_container.
            InitializeContainer();

            InitializeSplashScreen();
            InitializeAuditTrail();
            this.InitializeNextCalibrationMonitor();

            SplashScreenController.SetStatusMessage(
                Resources.LoadingMainModule);

            SplashScreenController.SetStatusMessage(
                Resources.ShuttingDownTheVirtuiService);

            // The service is asked to stop before the main form opens; Cleanup restarts it after
            // the form closes.
            StopService();

            SplashScreenController.SetStatusMessage(
                Resources.LoadingLicensingModule);

            try
            {
                // Blocks until MainForm closes. MainForm is registered as a singleton, so this is
                // the only instance.
                Application.Run(m_container.Resolve<MainForm>());
            }
            finally
            {
                // Cleanup runs on every exit path; an exception thrown by Application.Run
                // still goes to the handler in Main afterwards.
                Cleanup();
            }
            // The process ends here on a normal close. The constructor never returns to Main, so
            // the code after new App() in Main is reached only through an exception.
            Environment.Exit(0);
        }

        #endregion Public Constructors

        #region Properties

        /// <summary>
        /// Gets the audit trail.
        /// </summary>
        /// <value>The audit trail.</value>
        public static IAuditTrail AuditTrail
        {
            get { return m_auditTrail; }
        }

        /// <summary>
        /// Determines whether service stopped successfully
        /// </summary>
        public static bool ServiceStoppedSuccessfully
        {
            get { return m_serviceStoppedSuccessfully; }
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// Cleanup resources on shutdown.
        /// </summary>
        private static void Cleanup()
        {
            // Always sends STARTCOMM, even if StopService did not stop the service.
            StartService();
        }

        /// <summary>
        /// Accepts object because AppDomain reports a non-Exception object as its ExceptionObject.
        /// </summary>
        private static void HandleUnhandledException(object o)
        {
            try
            {
                Exception e = o as Exception;
                if (e != null)
                {
                    // The resource format gets "\r" as argument {0}, then the exception message
                    // and the stack trace.
                    string message = string.Format(CultureInfo.InstalledUICulture,
                                                   Resources.AnErrorHasOccurred,
                                        			"\r",
                        							e.Message,
                        							e.StackTrace);
                    m_logger.Error(message, e);

                    // Abort ends the process with code 1. Retry and Ignore both just return, so
                    // the application keeps running after the faulting call.
                    if (MessageBox.Show(message,
                        Resources.ApplicationError,
                        MessageBoxButtons.AbortRetryIgnore,
                        MessageBoxIcon.Error) == DialogResult.Abort)
                    {
                        Environment.Exit(1);
                    }
                }
                else
                {
                    // A thrown object that is not an Exception is only written to the console, and
                    // the process then exits with code 1.
                    Console.WriteLine(String.Format("Exception = {0}", o.GetType()));
                    Console.WriteLine(String.Format("FullText = {0}", o));
                    Environment.Exit(1);
                }
            }
            catch (Exception s)
            {
                // very bad things happened so bail out...
                try
                {
                    // Reached if showing or logging the first error throws. The finally block
                    // makes sure the process exits with code 1 even if this box or the log call
                    // fails too.
                    MessageBox.Show(Resources.AnErrorOccurredInTheApplicationTheApplicationWillNowBeTerminated,
                        Resources.FatalError,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    m_logger.Fatal(String.Empty, s);
                }
                finally
                {
                    Environment.Exit(1);
                }
            }
        }

        private static void InitializeAuditTrail()
        {
            // With the setting off, m_auditTrail stays null and no remoting is configured.
            if (Properties.Settings.Default.AuditTrail)
            {
                SplashScreenController.SetStatusMessage(
                    "Initializing Audit Trail...");

                try
                {
                    // Reads the remoting settings from the application's own config file; false
                    // turns off the config file's security checking.
                    RemotingConfiguration.Configure(
                        AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);

                    m_auditTrail = (IAuditTrail)RemotingHelper.CreateProxy(typeof(IAuditTrail));
                    if (m_auditTrail != null)
                    {
                        // Ping proves that the remote service answers. Any failure in configuring,
                        // creating the proxy or pinging lands in the catch below and closes the
                        // application.
                        m_auditTrail.Ping();
                    }
                }
                catch (Exception e)
                {
                    m_auditTrail = null;
                    m_logger.Error(e);

                    MessageBox.Show(Resources.UnableToCommunicateWithAuditTrailServiceClosingApplication,
                        Application.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    // Exit code 1 after the message; startup goes no further.
                    Environment.Exit(1);
                }

                // A failed integrity check only warns. The application keeps running with the
                // audit trail connected.
                if (m_auditTrail != null &&
                    m_auditTrail.ValidateAuditTrail().IsValid == false)
                {
                    MessageBox.Show(Resources.WARNINGTheAuditTrailHasBeenModifiedOutsideOfTheApplication,
                                    Application.ProductName,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }

            }
        }

        /// <summary>
        /// The container first reads the "castle" section of the application config file, then gets
        /// the registrations below in code.
        /// </summary>
        private static void InitializeContainer()
        {
            m_container = new WindsorContainer(
                new XmlInterpreter(new ConfigResource("castle")));

            // The security manager, the XML logon classes and MainForm get one shared instance
            // each, while every resolve of a transient form gets a new form.
            m_container.AddComponentWithLifestyle<ISecurityManager, SecurityManager>(LifestyleType.Singleton);

            m_container.AddComponentWithLifestyle<ILogonForm, LogonForm>(LifestyleType.Transient);
            m_container.AddComponentWithLifestyle<IAuditTrailViewerForm, AuditTrailViewerForm>(LifestyleType.Transient);
            m_container.AddComponentWithLifestyle<XMLLogon, XMLLogon>(LifestyleType.Singleton);
            m_container.AddComponentWithLifestyle<XMLLogonUserManager, XMLLogonUserManager>(LifestyleType.Singleton);
            m_container.AddComponentWithLifestyle<IEditPermissionForm, EditPermissionForm>(LifestyleType.Transient);
            m_container.AddComponentWithLifestyle<IPermissionsManagerForm, PermissionsManagerForm>(LifestyleType.Transient);
            m_container.AddComponentWithLifestyle<MainForm, MainForm>(LifestyleType.Singleton);
        }

        /// <summary>
        /// INextCalibrationMonitor and ICalibrationSettings are resolved but not registered in
        /// InitializeContainer, so the container must already know them from its configuration.
        /// </summary>
        private void InitializeNextCalibrationMonitor()
        {
            if (m_logger.IsInfoEnabled) m_logger.Info("Entering InitializeNextCalibrationMonitor");
            try
            {
                m_nextCalibration = m_container.Resolve<INextCalibrationMonitor>();
                // The handler resolves ICalibrationSettings each time the event fires, so the
                // dialog shows the date current at that moment, not the date at startup.
                m_nextCalibration.CalibrationDue += delegate(object sender, CalibrationDueEventArgs e)
                {
                    using (var f = new CalibrationNotificationForm(
                        m_container.Resolve<ICalibrationSettings>().NextCalibrationDate,
                        m_nextCalibration))
                    {
                        // Modal: the handler returns only after the user closes the notification,
                        // and using disposes the form afterwards.
                        f.ShowDialog();
                    }
                };
                // Started only after the handler is attached, so an event raised by Start itself
                // is not missed.
                m_nextCalibration.Start();
            }
            finally
            {
                // Logged in finally so the exit line appears even when resolving or starting
                // throws; the exception still travels up through the constructor to Main.
                if (m_logger.IsInfoEnabled) m_logger.Info("Exiting InitializeNextCalibrationMonitor");
            }
        }

        private static void InitializeSplashScreen()
        {
            // Zero or a negative value shows no splash. Larger values are capped, so a setting of
            // 25 gives 10 and 3 stays 3.
            int duration = Properties.Settings.Default.SplashTime;
            if (duration > 0)
            {
                if (duration > 10)
                {
                    duration = 10; //max 10 seconds
                }

                SplashScreenController.Show(
                    new SplashForm
                    {
                        StatusLocation = new Rectangle(new Point(32, 296), new Size(320, 24)),
                        Copyright = Resources.Copyright2008GalbeTroWeighingSystems,
                        CopyrightColor = Color.WhiteSmoke,
                        CopyrightLocation =
                            new Rectangle(new Point(290, 8), new Size(320, 24)),
                        BackgroundImage = Resources.splash
                    }, duration);
            }
        }

        /// <summary>
        /// Receives exceptions that escape Windows Forms event handlers on the UI thread.
        /// </summary>
        private static void OnGuiUnhandedException(object sender, ThreadExceptionEventArgs e)
        {
            HandleUnhandledException(e.Exception);
        }

        /// <summary>
        /// Catches exceptions from any thread in the domain. A ThreadAbortException is ignored
        /// because aborting a thread raises it on purpose.
        /// </summary>
        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (!(e.ExceptionObject is ThreadAbortException))
            {
                HandleUnhandledException(e.ExceptionObject);
            }
        }

        /// <summary>
        /// Returns true when a reply contains "OK\r" and false on an error reply, a stream failure
        /// or exhausted retries. Example: with a timeout of 2000 and 5 retries, the command is sent
        /// up to 5 times, and each send waits until 2000 ticks pass with no new data.
        /// </summary>
        private static bool SendCommand(TcpClient client, string Command, 
            int ResponseTimeout, int MaxRetryCount)
        {
            int RetryCount = 0;

            // Replies accumulate here across every retry, so a late "OK" to an earlier send still
            // counts as success.
            StringBuilder sb = new StringBuilder(MAXBUFFERSIZE);

            Byte[] bytes = new Byte[client.ReceiveBufferSize];
            NetworkStream stream = null;

            try
            {
                stream = client.GetStream();
            }
            catch (Exception)
            {
                // A client that is not connected cannot give a stream, so the call counts as
                // failed.
                return false;
            }

            while (RetryCount < MaxRetryCount)
            {
                SendData(stream, Command);
                // Start of the quiet-time window. It restarts on each received chunk, so the
                // timeout limits silence rather than total time.
                int it = Winmm.TimeGetTime();
                do
                {
                    if (stream.DataAvailable == true)
                    {
                        Int32 bytesRead;
                        try
                        {
                            bytesRead = stream.Read(bytes, 0, client.ReceiveBufferSize);
                        }
                        catch (Exception)
                        {
                            return false;
                        }

                        // Decoded as Windows-1252 to match SendData. The whole buffer is cleared
                        // before the next read.
                        string ResponseString = Encoding.GetEncoding(
                            1252).
                            GetString(bytes, 0, bytesRead);
                        sb.Append(ResponseString);
                        Array.Clear(bytes, 0, client.ReceiveBufferSize);
                        it = Winmm.TimeGetTime();
                    }

                    if (sb.Length > 0)
                    {
                        string s = sb.ToString();

                        // Success is tested before the error markers, so a buffer holding both
                        // "OK\r" and an error reply returns true.
                        if (s.IndexOf("OK\r", 0) != -1) //sucess
                        {
                            return true;
                        }
                        else if ((s.IndexOf("??\r", 0) != -1) ||
                                 (s.IndexOf("? Unknown Command\r", 0) != -1) ||
                                 (s.IndexOf("? Bad Parameter\r", 0) != -1))
                        {
                            return false;
                        }
                    }

                    // Pauses 1 between polls of DataAvailable.
                    WaitDelay.WaitViaDoEvents(1);
                }
                while (unchecked(Winmm.TimeGetTime() - it) <= ResponseTimeout);

                RetryCount++;
            }
            return false;
        }

        /// <summary>
        /// Encodes the text as Windows-1252, decodes it back to chars and writes them through a
        /// StreamWriter using the same encoding. Every exception is swallowed, so after a failed
        /// send SendCommand just waits out its timeout.
        /// </summary>
        private static void SendData(Stream stream, string outData)
        {
            try
            {
                Encoding encoder = Encoding.GetEncoding(1252);

                StreamWriter sw = new StreamWriter(stream, encoder);
                Byte[] b = encoder.GetBytes(outData);
                char[] s = encoder.GetChars(b);
                sw.Write(s);
                // Flush pushes the buffered text onto the network stream at once; the writer is
                // not disposed, so the stream stays open for the reply.
                sw.Flush();
            }
            catch (Exception)
            { }
        }

        private static void StartService()
        {
            try
            {
                // Loops over each listed port with its own connection.
                int[] ports = new int[] { COMMNETPORT }; // add more ports as needed
                for (int i = 0; i < ports.Length; i++)
                {
                    using (TcpClient client = new TcpClient())
                    {
                        try
                        {
                            // A refused connection throws SocketException, which skips to the next
                            // port; the finally block still runs first.
                            client.Connect("localhost", ports[i]);
                            WaitDelay.WaitViaDoEvents(250);
                            // Gets a longer timeout (8000) than STOPCOMM (2000) and ends with
                            // "\r\n" instead of "\r". Its result is not checked.
                            SendCommand(client, "STARTCOMM\r\n", 8000, 5);
                        }
                        catch (SocketException)
                        {
                            continue;
                        }
                        finally
                        {
                            client.GetStream().Close();
                            client.Close();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any other failure, including one raised from the finally block, is only logged,
                // so shutdown goes on.
                m_logger.Error(e);
            }
        }

        /// <summary>
        /// Returns true only when both the public key token matches the expected bytes and
        /// StrongNameSignatureVerificationEx returns true. The out flag's value does not change the
        /// outcome; every other combination returns false.
        /// </summary>
        private static bool VerifyAssembly(string assembly)
        {
            
            //Check with full verification
            bool IsAssemblyStrongNameValid;
            bool IsVerificationSkipped = true;
            // Passing true for fForceVerification asks the runtime to check the signature even
            // when the machine is set to skip verification for that assembly.
            IsAssemblyStrongNameValid = (NativeMethods.StrongNameSignatureVerificationEx(
                                        assembly, true, ref IsVerificationSkipped));

            //assembly must have been signed with the correct key for verification
            byte[] correctTokenHardCoded = { 0xc7, 0x86, 0x54, 0xcb, 0x1c, 0x6c, 0xba, 0xd6 };

            // CheckToken loads the file into the current domain. A missing or non-.NET file
            // returns false, while a null path throws.
            bool ValidKeyToken = CheckToken(assembly, correctTokenHardCoded);

            if (ValidKeyToken & IsAssemblyStrongNameValid & IsVerificationSkipped)
            {
                return true;
            }

            if (ValidKeyToken & IsAssemblyStrongNameValid & !IsVerificationSkipped)
            {
                return true;
            }

            if (ValidKeyToken & !IsAssemblyStrongNameValid)
            {   
                return false;
            }

            return false;
        }

        #endregion Private Methods

        #region Passive Service
        /// <summary>
        /// Called from the constructor before the main form runs. It tries each port in turn and
        /// records success in m_serviceStoppedSuccessfully.
        /// </summary>
        internal static void StopService()
        {
            try
            {
                int[] ports = new int[] { COMMNETPORT }; // add more ports as needed
                for (int i = 0; i < ports.Length; i++)
                {
                    using (TcpClient client = new TcpClient())
                    {
                        try
                        {
                            client.Connect("localhost", ports[i]);
                            // Waits 250 after connecting before sending the command.
                            WaitDelay.GetInstance().Wait(250);
                            // Up to 5 sends, each allowed 2000 ticks of silence, before the stop
                            // counts as failed.
                            if (SendCommand(client, "STOPCOMM\r", 2000, 5))
                            {
                                m_serviceStoppedSuccessfully |= true;
                            }
                            else
                            {
                                m_serviceStoppedSuccessfully
                                    |= m_serviceStoppedSuccessfully;
                            }
                        }
                        catch (SocketException)
                        {
                            // A refused connection skips to the next port and leaves the flag
                            // unchanged.
                            continue;
                        }
                        finally
                        {
                            client.GetStream().Close();
                            client.Close();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any other exception is only logged, and startup continues whether or not the
                // service stopped.
                m_logger.Error(e);
            }
        }

        /// <summary>
        /// Checks the token.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="expectedToken">The expected token.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">When <paramref name="expectedToken"/> is <see langword="null"/>.</exception>
        /// <exception cref="FileNotFoundException">When a specified file is not found.</exception>
        /// <exception cref="BadImageFormatException">When the file is an invalid application file.</exception>
        public static bool CheckToken(string assembly, byte[] expectedToken)
        {
            // Null arguments throw rather than return false, unlike a missing or malformed file.
            if (assembly == null)
            {
                throw new ArgumentNullException("assembly");
            }

            if (expectedToken == null)
            {
                throw new ArgumentNullException("expectedToken");
            }


            try
            {
                // LoadFrom loads the assembly into the current AppDomain, and it stays loaded for
                // the rest of the process.
                var loadedAssembly = System.Reflection.Assembly.LoadFrom(assembly);
                var name = loadedAssembly.GetName();
                var token = name.GetPublicKeyToken();

                // A token of any other length fails before the bytes are compared, for example the
                // empty token of an unsigned assembly against the expected 8 bytes.
                if (token.Length != expectedToken.Length)
                {
                    return false;
                }

                // Byte-by-byte comparison that returns at the first mismatch.
                for (int i = 0; i < token.Length; i++)
                {
                    if (token[i] != expectedToken[i])
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (BadImageFormatException)
            {
                return false;
            }
        }

        #endregion Passive Service

        #region Nested type: NativeMethods

        /// <summary>
        /// P/Invoke declaration of the strong-name verification export of mscoree.dll.
        /// </summary>
        private class NativeMethods
        {
            #region Methods

            /// <summary>
            /// The return value tells whether the signature verified; pfWasVerified is an extra out
            /// flag that VerifyAssembly accepts either way.
            /// </summary>
            [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
            public static extern bool StrongNameSignatureVerificationEx(
                            string wszFilePath,
                            bool fForceVerification,
                            ref bool pfWasVerified);

            #endregion Methods
        }

        #endregion Nested type: NativeMethods

        #region Application EntryPoint

        /// <summary>
        /// The main method for the application.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Logging is configured first so that every failure path below can log.
            log4net.Config.XmlConfigurator.Configure();

            try
            {
                //ensures that the executing assembly has unrestricted
                //permissions, and if they do not, the application refuses to launch
                {
                    // Demanding an unrestricted permission set throws SecurityException under
                    // partial trust, which jumps to the catch at the bottom.
                    var securityPermission = new PermissionSet(
                        PermissionState.Unrestricted);
                    securityPermission.Demand();
                }

                // Must run before any window is created, or Windows Forms throws.
                Application.SetCompatibleTextRenderingDefault(false);

                //enable new xp visual styles
                Application.EnableVisualStyles();

                //verify the Virtui configuration assembly is valid, abort otherwise
                if (VerifyAssembly(Path.Combine(
                                      Application.StartupPath,
                                      "VirtuiConfiguration.exe")) == false)
                {
                    // Each failed check logs, shows a message and exits with code 1, so no later
                    // step runs.
                    m_logger.Fatal("Invalid Virtui Configuration Assembly, closing application");

                    MessageBox.Show(Resources.AnInvalidEVTADORSupportAssemblyHasBeenDetectedClosingApplication,
                        Resources.InvalidEVTADORSupportAssembly,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    Environment.Exit(1);
                }

                //verify the support assembly is valid, abort otherwise
                if (VerifyAssembly(Path.Combine(
                                      Application.StartupPath,
                                      "EVTADOR.dll")) == false)
                {
                    m_logger.Fatal("Invalid EVTADOR Support Assembly, closing application");

                    MessageBox.Show(Resources.AnInvalidEVTADORSupportAssemblyHasBeenDetectedClosingApplication,
                        Resources.InvalidEVTADORSupportAssembly,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    Environment.Exit(1);
                }

                //verify the serial assembly is valid, abort otherwise
                if (VerifyAssembly(Path.Combine(
                                      Application.StartupPath,
                                      "EVTADOR.Serial.dll")) == false)
                {
                    m_logger.Fatal("Invalid EVTADOR Serial Assembly, closing application");

                    MessageBox.Show(Resources.AnInvalidEVTADORSerialAssemblyHasBeenDetectedClosingApplication,
                        Resources.InvalidEVTADORSerialAssembly,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    Environment.Exit(1);
                }

                //verify the audit trail assembly is valid, abort otherwise
                if (VerifyAssembly(Path.Combine(
                                      Application.StartupPath,
                                      "AuditTrail.dll")) == false)
                {
                    m_logger.Fatal("Invalid Audit Trail Assembly, closing application");

                    MessageBox.Show(Resources.AnInvalidAuditTrailAssemblyHasBeenDetectedClosingApplication,
                        Resources.InvalidAuditTrailAssembly,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    Environment.Exit(1);
                }

                // Handlers are attached only after all four assemblies have passed verification.
                Thread.CurrentThread.Name = "Main UI Thread";

                //wire-up the event handlers
                Application.ThreadException +=
                    OnGuiUnhandedException;
                AppDomain.CurrentDomain.
                    UnhandledException +=
                    OnUnhandledException;

                // A second instance returns here without showing anything. Disposing inst at the
                // end of the block releases the single-instance hold.
                using (SingleInstance inst = new SingleInstance())
                {
                    if (inst.FirstInstance == false)
                    {
                        return;
                    }

                    try
                    {
                        // The constructor runs the whole application and ends the process itself,
                        // so only exceptions come back here.
                        new App();
                    }
                    catch (Exception e)
                    {
                        // Startup exceptions go through the same Abort/Retry/Ignore prompt; after
                        // Retry or Ignore, Main returns and the process ends.
                        HandleUnhandledException(e);
                    }
                }
            }
            catch (SecurityException)
            {
                // If the message box cannot be shown either, the notice goes to the console, and
                // the process exits with code 1 in both cases.
                try
                {
                    MessageBox.Show(Resources.ThisApplicationRequiresFullTrustSecurityPermissionsToExecute,
                        Resources.SecurityError,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                catch
                {
                    Console.WriteLine(Resources.ThisApplicationRequiresFullTrustSecurityPermissionsToExecute);
                }
                Environment.Exit(1);
            }
        }

        #endregion Application EntryPoint
    }

    #endregion App Class

}
