/*
 * Declares link settings for three channels. The Edp and printer ports have matching members for
 * baud, data bits, parity, stop bits, echo, end-of-line delay, terminator, print destination and
 * stream scale. The scale link has its own serial fields plus network fields. GetComPorts returns
 * port names as a string array, and two separate events signal function changes and settings
 * changes.
 */
using EVTADOR.Settings;
using System;
using System.Net;

namespace EVTADOR.VIRTUi.Settings
{
    public interface ICommunicationsSettings : ISettings
    {
        event EventHandler CommFunctionsChanged;

        event EventHandler CommSettingsChanged;

        string[] GetComPorts();

        int EdpBaudRate { get; set; }

        int EdpDataBits { get; set; }

        bool EdpEcho { get; set; }

        float EdpEndOfLineDelay { get; set; }

        /// <summary>
        /// Parity and stop bits are held as ints here rather than as the iQubeParity and
        /// iQubeStopBits enums.
        /// </summary>
        int EdpParity { get; set; }

        string EdpPort { get; set; }

        bool EdpPrintDestination { get; set; }

        int EdpStopBits { get; set; }

        int EdpStreamScale { get; set; }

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

        /// <summary>
        /// The scale link keeps both serial fields and network fields (ScaleIpAddress,
        /// ScaleTcpPort) alongside ScaleCommunicationType.
        /// </summary>
        ScaleCommunicationTypes ScaleCommunicationType { get; set; }

        int ScaleDataBits { get; set; }

        IPAddress ScaleIpAddress { get; set; }

        int ScaleParity { get; set; }

        string ScalePort { get; set; }

        int ScaleStopBits { get; set; }

        bool ScaleStream { get; set; }

        int ScaleTcpPort { get; set; }

        StreamFormats StreamFormat { get; set; }

        bool WindowsPrintDestination { get; set; }
    }
}
