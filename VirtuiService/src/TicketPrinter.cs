/*
 * Prints a scale's ticket on a background thread and sends it to each enabled destination.
 * PrintTicket raises BeginPrintTicket and checks the scale's snapshot: it must not be overloaded,
 * and it must be stable unless the regulatory agency allows printing in motion. If the checks
 * pass, it starts an STA background thread that runs BackgroundPrintOperation; otherwise it raises
 * EndPrintTicket itself. The background step formats the ticket using a placeholder terminator and
 * appends an emulation warning when needed. For the EDP and printer destinations it swaps the
 * placeholder for that destination's terminator, and it resolves each destination's controller
 * from the kernel. m_scaleControllerLock guards m_scaleController, which is shared by both
 * threads.
 */
using System;
using System.Threading;
using EVTADOR.VIRTUi;
using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.VIRTUi.Formatters;
using Castle.MicroKernel;

namespace EVTADOR.VIRTUi
{
    public class TicketPrinter : ITicketPrinter
    {
        // types
        // events
        public event EventHandler BeginPrintTicket;
        public event EventHandler EndPrintTicket;
        // static member variables
        // constants
        // readonly
        private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ICommunicationsSettings m_commSettings;
        private readonly IKernel m_kernel;
        private readonly ISettingsManager m_settingsManager;
        private readonly ITicketFormatter m_ticketFormatter;
        /// <summary>
        /// The warning is built with the same #NL# placeholder, so each destination's terminator
        /// replaces it along with the rest of the ticket.
        /// </summary>
        private const string EMULATION_WARNING = "#NL#### Cell Emulation In Use ####NL#### Not Legal For Trade ####NL#";
        /// <summary>
        /// The formatter writes this marker wherever a line ends, and BackgroundPrintOperation
        /// replaces it for each destination.
        /// </summary>
        private const string TERMINATOR_PLACEHOLDER = "#NL#";
        // member variables
        private object m_scaleControllerLock = new object();
        // objects
        private Thread m_printThread = null;
        private IScaleController m_scaleController = null;
        // constructors
        public TicketPrinter(IKernel kernel, 
            ISettingsManager settingsManager, 
            ICommunicationsSettings commSettings, 
            ITicketFormatter ticketFormatter)
        {
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering TicketPrinter");
            }
            try
            {
                // The single-string ArgumentNullException constructor treats its text as the
                // parameter name, not as the message.
                if (kernel == null)
                {
                    throw new ArgumentNullException("kernel can not be null.");
                }
                if (settingsManager == null)
                {
                    throw new ArgumentNullException("settingsManager can not be null.");
                }
                if (commSettings == null)
                {
                    throw new ArgumentNullException("commSettings can not be null.");
                }
                if (ticketFormatter == null)
                {
                    throw new ArgumentNullException("ticketFormatter can not be null.");
                }
                m_kernel = kernel;
                m_settingsManager = settingsManager;
                m_commSettings = commSettings;
                m_ticketFormatter = ticketFormatter;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting TicketPrinter");
                }
            }
        }
        // properties - used for Getting/Setting instance member variable values
        // methods
        protected void OnBeginPrintTicket(EventArgs e)
        {
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering OnBeginPrintTicket");
            }
            try
            {
                if (this.BeginPrintTicket != null)
                {
                    this.BeginPrintTicket(this, e);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting OnBeginPrintTicket");
                }
            }
        }
        protected virtual void OnEndPrintTicket(EventArgs e)
        {
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering OnEndPrintTicket");
            }
            try
            {
                if (this.EndPrintTicket != null)
                {
                    this.EndPrintTicket(this, e);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting OnEndPrintTicket");
                }
            }
        }
        private void BackgroundPrintOperation()
        {
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering BackgroundPrintOperation");
            }
            try
            {
                // This lock is taken again inside the lock already held by the thread body started
                // in PrintTicket.
                using (Threading.TimedLock.Lock(m_scaleControllerLock))
                {
                    // Formatting happens before the guarded dispatch below, so an exception here
                    // skips the finally that raises EndPrintTicket.
                    string ticketText = m_ticketFormatter.GetFormattedTicket(m_scaleController, TERMINATOR_PLACEHOLDER);
                    // m_scaleController is non-null here because PrintTicket only starts the
                    // thread with a non-null scale.
                    if (m_scaleController.Snapshot.IsEmulated)
                    {
                        ticketText += EMULATION_WARNING;
                    }
                    string markedText = ticketText;
                    try
                    {
                        if (m_commSettings.EdpPrintDestination)
                        {
                            // Replace rewrites ticketText itself; the printer step below starts
                            // again from markedText so it sends its own terminators.
                            ticketText = ticketText.Replace(TERMINATOR_PLACEHOLDER, SettingsManager.GetTerminatorString(m_commSettings.EdpTerminator));
                            IEdpController edpController = m_kernel.Resolve<IEdpController>();
                            edpController.PrintTicket(ticketText);
                        }
                        if (m_commSettings.PrinterPrintDestination)
                        {
                            ticketText = markedText.Replace(TERMINATOR_PLACEHOLDER, SettingsManager.GetTerminatorString(m_commSettings.PrinterTerminator));
                            IPrinterController printerController = m_kernel.Resolve<IPrinterController>();
                            printerController.PrintTicket(ticketText);
                        }
                        // The Windows notifier receives whatever ticketText holds last. That is
                        // the printer-terminated text if the printer destination is enabled, else
                        // the EDP-terminated text, else the text still containing #NL# markers.
                        if (m_commSettings.WindowsPrintDestination)
                        {
                            IWindowsPrinterNotifier windowsPritinerNotifier = m_kernel.Resolve<IWindowsPrinterNotifier>();
                            windowsPritinerNotifier.PrintTicket(ticketText);
                        }
                    }
                    catch (Exception e)
                    {
                        m_logger.Error(e);
                    }
                    finally
                    {
                        // Raised on the print thread when a thread was started; a refused print
                        // raises the end event from PrintTicket instead.
                        OnEndPrintTicket(EventArgs.Empty);
                    }
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting BackgroundPrintOperation");
                }
            }
        }
        public void PrintTicket(IScaleController scale)
        {
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering PrintTicket");
            }
            try
            {
                OnBeginPrintTicket(EventArgs.Empty);
                bool printStarted = false;
                if (scale != null)
                {
                    using (Threading.TimedLock.Lock(m_scaleControllerLock))
                    {
                        m_scaleController = scale;
                        WeightSnapshot snapshot = m_scaleController.Snapshot;
                        if (snapshot.IsOverload == false)
                        {
                            // ScaleNumber is 1-based, so scale 1 reads ScaleSettings[0].
                            YesNo printInMotion = RegulatoryHelper.PrintInMotion(m_settingsManager.ScaleSettings[m_scaleController.ScaleNumber - 1].RegulatoryAgency);
                            // Worked case: a stable reading prints. An unstable reading prints
                            // only when the agency answers YesNo.Yes. Otherwise no thread starts,
                            // and EndPrintTicket is raised at the end of this method.
                            if (snapshot.IsStable || (printInMotion == YesNo.Yes))
                            {
                                // The thread reassigns the field from the captured scale because a
                                // later PrintTicket call may have overwritten m_scaleController
                                // before this thread acquires the lock.
                                m_printThread = new Thread(() =>
                                {
                                    using (Threading.TimedLock.Lock(m_scaleControllerLock))
                                    {
                                        m_scaleController = scale;
                                        BackgroundPrintOperation();
                                    }
                                });
                                m_printThread.SetApartmentState(ApartmentState.STA);
                                // As a background thread, it does not keep the process alive when
                                // the process exits.
                                m_printThread.IsBackground = true;
                                m_printThread.Start();
                                printStarted = true;
                            }
                        }
                    }
                }
                // This covers a null scale, an overloaded reading and a refused unstable reading.
                // In each case the end event is raised synchronously on the caller's thread.
                if (!printStarted)
                {
                    OnEndPrintTicket(EventArgs.Empty);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting PrintTicket");
                }
            }
        }
    }
}
