/*
 * Declares a disposable text link to an indicator. It can be opened and closed, sends commands
 * with a per-character delay, and reads replies either until one of several terminators or for a
 * fixed wait. Sending and Receiving events fire around that traffic. The short overloads take only
 * the command, so delay, timeout and retry values come from the implementation.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace EVTADOR.VIRTUi.Communications
{
    public interface IIndicatorCommunications : IDisposable
    {
        string PrepareOutgoingCommand(string command);

        void Open();

        void Close();

        event SendingEventHandler Sending;

        event ReceivingEventHandler Receiving;

        string SendData(string data, int characterDelay);

        bool SendImmediateCommand(string command);

        bool SendImmediateCommand(string command, int characterDelay, TimeSpan responseTimeout, int maxRetryCount);

        string GetNonTerminatedData(string command);

        /// <summary>
        /// Unlike GetTerminatedData, this overload takes an echo-removal flag and a wait delay
        /// instead of a response timeout and a terminator list.
        /// </summary>
        string GetNonTerminatedData(string command, int characterDelay, bool removeEcho, TimeSpan waitDelay);

        string GetTerminatedData(string command);

        string GetTerminatedData(string command, int characterDelay, TimeSpan responseTimeout, List<string> terminators);

        bool IsOpen { get; }

        bool IsStreaming { get; }

        Encoding Encoding { get; set; }

        bool IsInSetupMode { get; }
    }
}
