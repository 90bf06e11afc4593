/*
 * Names the front panel keys as bit flags that combine into one value.
 */
using System;
using System.Windows.Forms;
using EVTADOR.VIRTUi.Scale;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.UI
{
    /// <summary>
    /// Each value is a distinct power of two, so ZeroKey | TareKey is 5 and a mask or HasFlag picks
    /// out one key.
    /// </summary>
    [Flags]
    public enum FrontPanelKeys
    {
        None = 0,
        ZeroKey = 1,
        GrossNetKey = 2,
        TareKey = 4,
        UnitsKey = 8,
        PrintKey = 16
    }
}
