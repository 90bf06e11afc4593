/*
 * Creates IIndicatorCommunications instances, either with a StreamWriter named commLogStream or
 * with no arguments.
 */
using System.IO;

namespace EVTADOR.VIRTUi.Communications
{
    public interface ICommunicationsFactory
    {
        IIndicatorCommunications GetCommunications(StreamWriter commLogStream);

        IIndicatorCommunications GetCommunications();
    }
}
