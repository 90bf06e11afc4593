namespace EVTADOR.VIRTUi.Net.HttpServer
{
    /// <summary>
    /// Defines an html page generator.
    /// </summary>
    public interface IPageGenerator
    {
        /// <summary>
        /// Process the current page into html representation.
        /// </summary>
        /// <returns>the html representation of the current page.</returns>
        string Process();
    }
}
