/*
 * A dialog that adds one settable Message string to IDialog.
 */
using System;

namespace EVTADOR.VIRTUi.UI.Configuration
{
    public interface IUploadProgress : IDialog
    {
        String Message { get; set; }
    }
}
