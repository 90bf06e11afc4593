/*
 * Declares calibration due-date settings: the next date, the days to adjust, auto-adjust and
 * notification flags, an AdjustDueDate action and a change event.
 */
using EVTADOR.Settings;
using System;

namespace EVTADOR.VIRTUi.Settings
{
    public interface ICalibrationSettings : ISettings
    {
        event EventHandler SettingsChanged;

        void AdjustDueDate();

        bool AutoAdjustDueDate { get; set; }

        int DaysToAdjust { get; set; }

        bool DisplayCalibrationNotification { get; set; }

        DateTime NextCalibrationDate { get; set; }
    }
}
