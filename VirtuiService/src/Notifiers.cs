/*
 * Turns ticket text into an event. PrintTicket wraps the text in a WindowsPrinterNotifierEventArgs
 * and raises PrintNotify through OnPrintNotify, which leaves all handling to subscribers. Both
 * methods log entry and exit at info level, and the exit is logged in a finally block so it
 * appears even when a handler throws.
 */
using System;

namespace EVTADOR.VIRTUi
{
    public class WindowsPrinterNotifier : IWindowsPrinterNotifier, IWindowsPrinterController
    {
        private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public event EventHandler<WindowsPrinterNotifierEventArgs> PrintNotify;
        protected virtual void OnPrintNotify(WindowsPrinterNotifierEventArgs e)
        {
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering OnPrintNotify");
            }
            try
            {
                // With no subscribers the ticket goes nowhere. An exception thrown by a handler
                // propagates back to whoever called PrintTicket.
                if (PrintNotify != null)
                {
                    PrintNotify(this, e);
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting OnPrintNotify");
                }
            }
        }
        #region IWindowsPrinterNotifier Members
        public void PrintTicket(string ticketText)
        {
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering PrintTicket");
            }
            try
            {
                OnPrintNotify(new WindowsPrinterNotifierEventArgs(ticketText));
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting PrintTicket");
                }
            }
        }
        #endregion
    }

	public class WindowsPrinterNotifierEventArgs : EventArgs
	{
		private string m_ticketText;

		/// <summary>
		/// Stores the text exactly as given, including null, and exposes it read-only.
		/// </summary>
		public WindowsPrinterNotifierEventArgs(string ticketText)
		{
            m_ticketText = ticketText;
		}
		public string TicketText
		{
            get { return m_ticketText; }
		}
	}
}
