/*
 * Exposes a command handler over DDE. Every connection topic is accepted. Each text-format request
 * passes its item name to the handler as a command and returns the reply as null-terminated ASCII.
 * Requests in any other format, and requests whose handler throws, are answered with NotProcessed.
 */
using NDde;

namespace EVTADOR.VIRTUi
{
    public class VirtuiDdeServer : DdeServer
    {
        // types
        // events
        // static member variables
        // constants
        private const int CF_TEXT = 1;
        // readonly
        private readonly static log4net.ILog m_logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ICommandHandler m_commandHandler;
        // member variables
        // objects
        // constructors
        public VirtuiDdeServer(ICommandHandler commandHandler, string service, NDde.DdeContext context) : base (service, context)
        {
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering VirtuiDdeServer");
            }
            try
            {
                if (commandHandler == null)
                {
                    // The constructor rejects a null handler, so the null check in OnRequest never
                    // falls through after successful construction.
                    throw new System.ArgumentNullException("commandHandler can not be null.");
                }
                m_commandHandler = commandHandler;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting VirtuiDdeServer");
                }
            }
        }
        // properties - used for Getting/Setting instance member variable values
        // methods
        protected override bool OnBeforeConnect(string topic)
        {
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering OnBeforeConnect");
            }
            try
            {
                // Every topic is accepted, and no topic list is checked.
                return true;
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting OnBeforeConnect");
                }
            }
        }

        protected override DdeServer.RequestResult OnRequest(NDde.DdeServer.Conversation conversation, string item, int format)
        {
            if (m_logger.IsInfoEnabled) {
                m_logger.Info("Entering OnRequest");
            }
            try
            {
                if (format == CF_TEXT)
                {
                    // This default reply is used only if no handler is set.
                    string returnText = "??\r\n";
                    try
                    {
                        if (m_commandHandler != null)
                        {
                            returnText = m_commandHandler.ExecuteCommand(item);
                        }
                        // CF_TEXT data is null-terminated, so a NUL is appended. For example, the
                        // reply "OK" becomes the bytes 4F 4B 00. ASCII encoding turns any
                        // non-ASCII character into '?'.
                        return new RequestResult(System.Text.Encoding.ASCII.GetBytes(returnText + "\x00"));
                    }
                    catch (System.Exception e)
                    {
                        // Handler exceptions are logged and reported to the DDE client as
                        // NotProcessed instead of escaping into the DDE library.
                        m_logger.Error("", e);
                        return RequestResult.NotProcessed;
                    }
                }
                else
                {
                    return RequestResult.NotProcessed;
                }
            }
            finally
            {
                if (m_logger.IsInfoEnabled) {
                    m_logger.Info("Exiting OnRequest");
                }
            }
        }
    }
}
