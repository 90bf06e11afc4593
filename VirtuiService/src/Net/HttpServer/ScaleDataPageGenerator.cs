/*
 * Returns a compact text status for every enabled scale, after running any one-shot scale actions
 * named in the query string. Process first checks zeroScale, toggleUnits, toggleMode and
 * tareScale, in that order. Each is a one-based scale number from 1 to 5 that selects an entry of
 * m_indicator.ScaleControllers, so one request can trigger several actions. It then walks the
 * controllers and writes one pipe-delimited record per enabled scale that has a snapshot.
 * Exceptions from the actions are swallowed, so the status text is still returned.
 */
using log4net;
using System;
using System.Net;
using System.Globalization;
using System.Text;
using EVTADOR.VIRTUi.Scale;

namespace EVTADOR.VIRTUi.Net.HttpServer
{
    public class ScaleDataPageGenerator : IPageGenerator
    {
        #region Private Members

        // Get handle to logger context class

        private static readonly ILog m_logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // Pointer to Indicator object
        private readonly IIndicator m_indicator;

        /// <summary>
        /// Read only for its query string in Process.
        /// </summary>
        private HttpListenerRequest m_request;

        #endregion

        #region Public Methods

        /// <summary>
        /// Repository constructor
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="request"></param>
        public ScaleDataPageGenerator(IIndicator indicator, HttpListenerRequest request)
        {
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info("Entering ScaleDataPageGenerator");
            }

            try
            {
                // The indicator is supplied by the caller, not resolved from a container.
                m_indicator = indicator;

                m_request = request;
            }
            finally
            {
                if (m_logger.IsInfoEnabled)
                {
                    m_logger.Info("Exiting ScaleDataPageGenerator");
                }
            }
        }

        public string Process()
        {
            StringBuilder stringBuilder = new StringBuilder();

            int zeroScale;

            // A missing or non-integer value skips the action, and so does a value outside 1 to 5.
            // Example: zeroScale=2 zeroes ScaleControllers[1].
            if (int.TryParse(Request.QueryString["zeroScale"], NumberStyles.Integer, CultureInfo.CurrentCulture, out zeroScale))
            {
                if ((zeroScale > 0) && (zeroScale <= 5))
                {
                    try
                    {
                        // Any exception from the call is discarded, so later actions and the
                        // status output still run.
                        m_indicator.ScaleControllers[zeroScale - 1].ZeroScale();
                    }
                    catch (Exception)
                    {

                    }
                }
            }


            int toggleUnits;

            // Same 1 to 5 rule; for example, toggleUnits=1 calls ToggleUnits on
            // ScaleControllers[0].
            if (int.TryParse(Request.QueryString["toggleUnits"], NumberStyles.Integer, CultureInfo.CurrentCulture, out toggleUnits))
            {
                if ((toggleUnits > 0) && (toggleUnits <= 5))
                {
                    try
                    {
                        m_indicator.ScaleControllers[toggleUnits - 1].ToggleUnits();
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            int toggleMode;

            if (int.TryParse(Request.QueryString["toggleMode"], NumberStyles.Integer, CultureInfo.CurrentCulture, out toggleMode))
            {
                if ((toggleMode > 0) && (toggleMode <= 5))
                {
                    try
                    {
                        m_indicator.ScaleControllers[toggleMode - 1].ToggleWeighMode();
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            
            int tareScale;

            // Taring runs after zeroing and the toggles, so a request naming both zeroScale and
            // tareScale for a scale zeroes it before taring.
            if (int.TryParse(Request.QueryString["tareScale"], NumberStyles.Integer, CultureInfo.CurrentCulture, out tareScale))
            {
                if ((tareScale > 0) && (tareScale <= 5))
                {
                    try
                    {
                        m_indicator.ScaleControllers[tareScale - 1].Tare();
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            // Disabled scales and scales without a snapshot are left out, so the result is an
            // empty string when none qualify.
            foreach (IScaleController scaleController in m_indicator.ScaleControllers)
            {
                if (scaleController.Enabled)
                {
                    if (scaleController.Snapshot != null)
                    {
                        // Read once, so every field below comes from one snapshot object.
                        WeightSnapshot snapshot = scaleController.Snapshot;

                        // Record layout:
                        // ScaleNumber|DisplayWeight|TareDisplayWeight|PrintableUnitsString|WeighMode|IsStable|IsOverload|IsInvalid|IsEmulated|IsCenterOfZero|DiagnosticState|,
                        // with a pipe after each of the eleven fields.
                        stringBuilder.Append(scaleController.ScaleNumber);
                        stringBuilder.Append("|");
                        stringBuilder.Append(snapshot.DisplayWeight);
                        stringBuilder.Append("|");
                        stringBuilder.Append(snapshot.TareDisplayWeight);
                        stringBuilder.Append("|");
                        stringBuilder.Append(snapshot.PrintableUnitsString);
                        stringBuilder.Append("|");
                        stringBuilder.Append(snapshot.WeighMode);
                        stringBuilder.Append("|");
                        // Boolean fields append as True or False.
                        stringBuilder.Append(snapshot.IsStable);
                        stringBuilder.Append("|");
                        stringBuilder.Append(snapshot.IsOverload);
                        stringBuilder.Append("|");
                        stringBuilder.Append(snapshot.IsInvalid);
                        stringBuilder.Append("|");
                        stringBuilder.Append(snapshot.IsEmulated);
                        stringBuilder.Append("|");
                        stringBuilder.Append(snapshot.IsCenterOfZero);
                        stringBuilder.Append("|");
                        stringBuilder.Append(snapshot.DiagnosticState);
                        stringBuilder.Append("|");
                        // The semicolon ends each record, so records join directly, as in
                        // "…|;…|;".
                        stringBuilder.Append(";");
                    }
                }
            }

            return stringBuilder.ToString();
        }

        #endregion

        #region Private Properties

        private HttpListenerRequest Request
        {
            get
            {
                return m_request;
            }
        }

        #endregion
    }
}
