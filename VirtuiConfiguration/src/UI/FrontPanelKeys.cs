/*
 * Single-bit flags that combine with |; for example, ZeroKey|TareKey is 5.
 */
using System;

namespace EVTADOR.VIRTUi.UI
{
    [Flags]
    public enum FrontPanelKeys
    {
        None=0,
        ZeroKey=1,
        GrossNetKey=2,
        TareKey=4,
        UnitsKey=8,
        PrintKey=16
    }
}
