/*
 * Holds settings for three channels: an Edp port and a printer port with matching serial, echo,
 * terminator, delay, destination and stream-scale fields, and a scale link with serial fields, an
 * IP address, a TCP port and a ScaleCommunicationType. GetComPorts returns port names as strings,
 * and two events signal changes to functions or to settings.
 */
using System;
using System.Net;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
    public interface ICommunicationsSettings : ISettings
    {
        #region Events
        event EventHandler CommFunctionsChanged;
        event EventHandler CommSettingsChanged;
        #endregion Events

        #region Methods

        string[] GetComPorts();

        #endregion Methods

        #region Properties

        int EdpBaudRate { get; set; }

        int EdpDataBits { get; set; }

        bool EdpEcho { get; set; }

        /// <summary>
        /// A float; the interface does not fix its unit.
        /// </summary>
        float EdpEndOfLineDelay { get; set; }

        /// <summary>
        /// Parity and stop bits are plain ints here, not enums, so the type does not limit their
        /// values.
        /// </summary>
        int EdpParity { get; set; }

        string EdpPort { get; set; }

        bool EdpPrintDestination { get; set; }

        int EdpStopBits { get; set; }

        int EdpStreamScale { get; set; }

        /// <summary>
        /// Uses the same enum type IEdpCommunications exposes as Terminator.
        /// </summary>
        EndOfLineTerminators EdpTerminator { get; set; }

        int PrinterBaudRate { get; set; }

        int PrinterDataBits { get; set; }

        bool PrinterEcho { get; set; }

        float PrinterEndOfLineDelay { get; set; }

        int PrinterParity { get; set; }

        string PrinterPort { get; set; }

        bool PrinterPrintDestination { get; set; }

        int PrinterStopBits { get; set; }

        int PrinterStreamScale { get; set; }

        EndOfLineTerminators PrinterTerminator { get; set; }

        int ScaleBaudRate { get; set; }

        ScaleCommunicationTypes ScaleCommunicationType { get; set; }

        int ScaleDataBits { get; set; }

        IPAddress ScaleIpAddress { get; set; }

        int ScaleParity { get; set; }

        string ScalePort { get; set; }

        int ScaleStopBits { get; set; }

        bool ScaleStream { get; set; }

        /// <summary>
        /// Held as int, so the type allows values outside the 0 to 65535 TCP port range.
        /// </summary>
        int ScaleTcpPort { get; set; }

        StreamFormats StreamFormat { get; set; }

        bool WindowsPrintDestination { get; set; }

        #endregion Properties
    }
}
