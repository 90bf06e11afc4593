/*
 * Picks the stream formatter from the configured stream format by resolving a named component from
 * the Castle kernel. The kernel is stored at construction, and settings and formatter are both
 * looked up on every GetFormatter call, so the choice follows whatever settings the container
 * supplies at that moment.
 */
using System.Reflection;
using Castle.MicroKernel;
using log4net;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Formatters
{
    /// <summary>
    ///     Resolves the IStreamFormatter that matches the configured stream format
    ///     when GetFormatter() is called.
    /// </summary>
    public class StreamFormatterRepository : IStreamFormatterRepository
    {
        /// <summary>
        /// Container used for every lookup; the repository holds no other state.
        /// </summary>
        readonly IKernel m_kernel;

        public StreamFormatterRepository(IKernel kernel)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering StreamFormatter");
            }

            try
            {
                m_kernel = kernel;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting StreamFormatter");
                }
            }
        }

        public IStreamFormatter GetFormatter()
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering GetFormatter");
            }

            try
            {
                // Settings are resolved on every call rather than once in the constructor.
                var commSettings = m_kernel.Resolve<ICommunicationsSettings>();

                IStreamFormatter formatter = null;

                // Any format other than GalbeTroExtended, including unknown ones, gets the standard
                // formatter; the diagnostic formatter is never returned here.
                if (commSettings.StreamFormat == StreamFormats.GalbeTroExtended)
                {
                    // Resolved by component name; the "as" cast yields null when the resolved
                    // object is not an IStreamFormatter.
                    formatter = m_kernel.Resolve("GalbeTroExtendedStreamFormatter", typeof(IStreamFormatter)) as
                        IStreamFormatter;
                }
                else
                {
                    formatter = m_kernel.Resolve("GalbeTroStreamFormatter", typeof(IStreamFormatter)) as IStreamFormatter;
                }

                // The result can be null only through the failed cast above.
                return formatter;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting GetFormatter");
                }
            }
        }

        static readonly ILog m_logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    }
}
