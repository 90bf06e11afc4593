/*
 * Holds the next calibration date, whether and by how many days it is adjusted, whether a
 * notification shows, an AdjustDueDate method and a SettingsChanged event.
 */
using System;
using EVTADOR.Settings;

namespace EVTADOR.VIRTUi.Settings
{
    /// <summary>
    /// Defines an ICalibrationSettings interface.
    /// </summary>
    public interface ICalibrationSettings : ISettings
    {
        #region Events

        event EventHandler SettingsChanged;

        #endregion Events

        #region Methods

        void AdjustDueDate();

        #endregion Methods

        #region Properties

        bool AutoAdjustDueDate { get; set; }

        /// <summary>
        /// A plain int; the interface sets no range on it.
        /// </summary>
        int DaysToAdjust { get; set; }

        bool DisplayCalibrationNotification { get; set; }

        DateTime NextCalibrationDate { get; set; }

        #endregion Properties
    }
}
