/*
 * Turns the frames an iQube manager receives into weight snapshots for one numbered scale, and
 * forwards scale commands to that manager. The constructor subscribes to the manager's weight and
 * communication-error events. Each received frame is matched against a pattern keyed on the scale
 * number and decoded into a WeightSnapshot. The snapshot is checked against the stored peak
 * weight, cached under a lock and then published through WeightAvailable. Communication errors
 * mark the cached snapshot invalid before being re-raised, and Dispose removes both subscriptions;
 * every units command is followed by a capacity request.
 */
#region Using Directives

using System;
using System.Text.RegularExpressions;
using System.Reflection;

using log4net;

using EVTADOR.VIRTUi.Settings;


#endregion

namespace EVTADOR.VIRTUi.Scale
{
    /// <summary>
    /// Scale Controller component.
    /// This class encapsulates the interface to 1 scale.
    /// </summary>
    
    [Castle.Core.Transient()]
    public class ScaleController : IDisposable, IScaleController
    {
        #region Logging

        /// <summary>
        /// One logger for the whole type; most methods log entry and exit at Info level inside a
        /// finally block, so the exit line is written even when the call throws.
        /// </summary>
        private static readonly ILog m_logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Logging

        #region Fields

        /// <summary>
        /// Latest decoded reading, null until the first frame matching this scale's pattern; it is
        /// read, replaced and flagged invalid only while SnapshotLock is held.
        /// </summary>
        private WeightSnapshot m_cachedSnapshot;

        /// <summary>
        /// Guards m_capacity only; the CapacityChanged event is raised after this lock is released.
        /// </summary>
        private object m_capacityLock = new object();
        private string m_capacity;

        /// <summary>
        /// Set by Dispose(bool), so a second Dispose does nothing more.
        /// </summary>
        private bool m_disposed;

        private readonly IiQubeManager m_iqubeManager;

        /// <summary>
        /// Lock shared by GetCachedSnapshot, SetCachedSnapshot and Invalidate, so the cache
        /// reference and its IsInvalid flag are read and changed by one caller at a time.
        /// </summary>
        private object SnapshotLock = new object();

        private string m_name;

        private readonly IPeakWeightSettings m_peakWeight;

        /// <summary>
        /// One-based scale number: it indexes ScaleSettings as scaleNumber - 1, prefixes the frame
        /// pattern in ParseWeight and is passed with every command request.
        /// </summary>
        private readonly int m_scaleNumber;

        private readonly ISettingsManager m_settingsManager;

        /// <summary>
        /// True when the scale has anything assigned; set in the constructor and again by
        /// Reinitialize, never from incoming frames.
        /// </summary>
        private bool m_enabled;

        #endregion Fields

        #region EventDelegates

        /// <summary>
        /// A capacity changed event
        /// </summary>
        public event EventHandler CapacityChanged;

        /// <summary>
        /// An event used to notify of communication errors.
        /// </summary>
        public event EventHandler<CommunicationsErrorEventArgs> CommunicationsError;

        /// <summary>
        /// A weight available event
        /// </summary>
        public event EventHandler<WeightAvailableEventArgs> WeightAvailable;

        #endregion EventDelegates

        #region Constructors

        /// <summary>
        /// Creates a new ScaleController instance.
        /// </summary>
        /// <param name="peakWeightSettings">
        /// An <see cref="IPeakWeightSettings"/> holding the peak weights.
        /// </param>
        /// <param name="iqubeManager">
        /// An <see cref="IiQubeManager"/> to talk to for the iQube.
        /// </param>
        /// <param name="settingsManager">
        /// An <see cref="ISettingsManager"/> containing the scale's settings.
        /// </param>
        /// <param name="scaleNumber">The scale number.</param>
        public ScaleController(IPeakWeightSettings peakWeightSettings,
                               IiQubeManager iqubeManager,
                               ISettingsManager settingsManager,
                               int scaleNumber) {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering ScaleController");}
            try{
                m_scaleNumber = scaleNumber;
                m_peakWeight = peakWeightSettings;
                m_iqubeManager = iqubeManager;
                // Subscribed before the rest of the setup, so a frame may be parsed while the
                // constructor is still running; ParseWeight needs only the scale number and peak
                // settings, which are both assigned above.
                m_iqubeManager.WeightReceived += iQube_WeightReceived;
                // Capacity starts as an empty string, not null, until a value is set through the
                // Capacity property.
                m_capacity = "";
                m_settingsManager = settingsManager;
                // Settings are zero-based while scale numbers start at 1, so scale 1 reads entry
                // 0.
                m_name = m_settingsManager.ScaleSettings[scaleNumber - 1].Name;
                int x = 0;
                // Scale 5 is enabled by its AssignedScales list and every other scale by its
                // AssignedCells list; scale 2 with three assigned cells gives x = 3 and Enabled
                // true, while none gives false. Reinitialize repeats this rule and must stay in
                // step with it.
                if (m_scaleNumber == 5)
                    x = m_settingsManager.ScaleSettings[m_scaleNumber - 1].AssignedScales.Count;
                else
                    x = m_settingsManager.ScaleSettings[m_scaleNumber - 1].AssignedCells.Count;
                m_enabled = x > 0;

                // Attached last; Dispose(true) detaches it together with the weight handler.
                m_iqubeManager.CommunicationsError += iQube_CommunicationsError;
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting ScaleController");}
            }
        }

        #endregion Constructors

        #region Destructor

        /// <summary>
        /// Destructor
        /// </summary>
        ~ScaleController()
        {
            // The finalizer passes false, so the manager's events are not touched and only the
            // disposed flag is set.
            Dispose(false);
        }

        #endregion Destructor

        #region Delegates

        /// <summary>
        /// Delegate to invoke ParseWeight
        /// </summary>
        /// <param name="streamFrame">the scale reading</param>
        private delegate void ParseWeighInvoker(string streamFrame);

        #endregion Delegates

        #region Accessors

        /// <summary>
        /// The gets/sets the capacity units.
        /// </summary>
        public string Capacity
        {
            get
            {
                // TimedLock.Lock returns a disposable, so the using statement holds the lock just
                // for the read.
                using (EVTADOR.Threading.TimedLock.Lock(m_capacityLock))
                    return m_capacity;
            }
            set
            {
                using (EVTADOR.Threading.TimedLock.Lock(m_capacityLock))
                    m_capacity = value;
                // Raised outside the lock and on every set, even when the value is unchanged, so
                // handlers can read Capacity back.
                OnCapacityChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns if the scale is enabled (there are items assigned to it)
        /// </summary>
        public bool Enabled{
            get { return m_enabled; }
        }

        /// <summary>
        /// Returns the iQube manager object.
        /// </summary>
        public IiQubeManager iQube
        {
            get { return m_iqubeManager; }
        }

        /// <summary>
        /// The name of the scale
        /// </summary>
        public string Name{
            get { return m_name; }
        }

        /// <summary>
        /// Returns the peak weight settings object.
        /// </summary>
        public IPeakWeightSettings PeakWeight
        {
            get { return m_peakWeight; }
        }

        /// <summary>
        /// Returns the scale number.
        /// </summary>
        public int ScaleNumber
        {
            get { return m_scaleNumber; }
        }

        /// <summary>
        /// Gets the current weight snapshot.
        /// </summary>
        public WeightSnapshot Snapshot
        {
            // Returns the very object held in the cache, or null before any frame for this scale
            // has been parsed; a later Invalidate sets IsInvalid on that object in place.
            get { return GetCachedSnapshot(); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Clears the consective number.
        /// </summary>
        public void ClearConsecutiveNumber()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering ClearConsecutiveNumber");}
            try{
                // Like the other command methods this only forwards a request with the scale
                // number; this class changes its cached snapshot only when a later frame is
                // parsed.
                m_iqubeManager.Command.RequestScaleClearConsecutiveNumber(m_scaleNumber);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting ClearConsecutiveNumber");}
            }
        }

        /// <summary>
        /// Clears the tare.
        /// </summary>
        public void ClearTare()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering ClearTare");}
            try{
                m_iqubeManager.Command.RequestScaleTareClear(m_scaleNumber);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting ClearTare");}
            }
        }

        /// <summary>
        /// Disposes this object.
        /// </summary>
        public void Dispose()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering Dispose");}
            try{
                // Passes true so that Dispose(bool) detaches the event handlers and suppresses
                // finalization.
                Dispose(true);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting Dispose");}
            }
        }

        /// <summary>
        /// Invalidates the cached weight snapshot.
        /// </summary>
        public void Invalidate()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering Invalidate");}
            try{
                using (EVTADOR.Threading.TimedLock.Lock(SnapshotLock))
                {
                        // With no snapshot cached there is nothing to mark. Otherwise the flag is
                        // set on the cached object itself, so anyone already holding it from
                        // Snapshot or WeightAvailable sees the change.
                        if (m_cachedSnapshot != null)
                            m_cachedSnapshot.IsInvalid = true;
                }
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting Invalidate");}
            }
        }

        /// <summary>
        /// Reinitializes the scale.
        /// </summary>
        public void Reinitialize()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering Reinitialize");}
            try{
                // Rereads the name and enabled state after settings change; event subscriptions
                // and the cached snapshot are left as they are.
                m_name = m_settingsManager.ScaleSettings[m_scaleNumber - 1].Name;
                int x = 0;
                if (m_scaleNumber == 5)
                    x = m_settingsManager.ScaleSettings[m_scaleNumber - 1].AssignedScales.Count;
                else
                    x = m_settingsManager.ScaleSettings[m_scaleNumber - 1].AssignedCells.Count;

                m_enabled = x > 0;
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting Reinitialize");}
            }
        }

        /// <summary>
        /// Puts the scale in the Gross mode.
        /// </summary>
        public void SetGrossMode()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering SetGrossMode");}
            try{
                m_iqubeManager.Command.RequestScaleGrossMode(m_scaleNumber);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting SetGrossMode");}
            }
        }

        /// <summary>
        /// Puts the scale in the Net mode.
        /// </summary>
        public void SetNetMode()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering SetNetMode");}
            try{
                m_iqubeManager.Command.RequestScaleNetMode(m_scaleNumber);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting SetNetMode");}
            }
        }

        /// <inheritdoc />
        public void SetPrimaryUnits()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering SetPrimaryUnits");}
            try{
                // The capacity request follows the units change here, in SetSecondaryUnits and in
                // ToggleUnits, so capacity is asked for only after the units have been switched.
                m_iqubeManager.Command.RequestScaleSetPrimaryUnits(m_scaleNumber);
                m_iqubeManager.Command.RequestScaleCapacity(m_scaleNumber);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting SetPrimaryUnits");}
            }
        }

        /// <inheritdoc />
        public void SetSecondaryUnits()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering SetSecondaryUnits");}
            try{
                m_iqubeManager.Command.RequestScaleSetSecondaryUnits(m_scaleNumber);
                m_iqubeManager.Command.RequestScaleCapacity(m_scaleNumber);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting SetSecondaryUnits");}
            }
        }

        /// <summary>
        /// Tares the scale.
        /// </summary>
        /// <param name="tareValue">The value to set to</param>
        public void Tare(float tareValue)
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering Tare");}
            try{
                // Sends an explicit tare value; the parameterless overload below sends
                // RequestScaleTare with no value.
                m_iqubeManager.Command.RequestScaleSetTare(m_scaleNumber, tareValue);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting Tare");}
            }
        }

        /// <summary>
        /// Tares the scale.
        /// </summary>
        public void Tare()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering Tare");}
            try{
                m_iqubeManager.Command.RequestScaleTare(m_scaleNumber);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting Tare");}
            }
        }

        /// <inheritdoc />
        public void ToggleUnits()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering ToggleUnits");}
            try{
                m_iqubeManager.Command.RequestScaleToggleUnits(m_scaleNumber);
                m_iqubeManager.Command.RequestScaleCapacity(m_scaleNumber);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting ToggleUnits");}
            }
        }

        /// <summary>
        /// Toggles the gross and net mode of the scale.
        /// </summary>
        public void ToggleWeighMode()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering ToggleWeighMode");}
            try{
                m_iqubeManager.Command.RequestScaleGrossNetToggle(m_scaleNumber);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting ToggleWeighMode");}
            }
        }

        /// <summary>
        /// Zeros the scale.
        /// </summary>
        public void ZeroScale()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering ZeroScale");}
            try{
                m_iqubeManager.Command.RequestScaleZero(m_scaleNumber);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting ZeroScale");}
            }
        }

        /// <summary>
        /// Releases the resources of this object.
        /// </summary>
        /// <param name="disposing">true when called from Dispose, false from the finalizer.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering Dispose");}
            try{
                // Returns at once on any call after the first.
                if (m_disposed)
                    return;

                if (disposing)
                {
                    // Detaching both handlers stops further frames and error notices reaching this
                    // instance; Invalidate then flags the last snapshot so holders of it see
                    // IsInvalid set.
                    m_iqubeManager.WeightReceived -= iQube_WeightReceived;
                    m_iqubeManager.CommunicationsError -= iQube_CommunicationsError;
                    Invalidate();
                    // Reached only on the explicit path, since with disposing false the finalizer
                    // is already running.
                    GC.SuppressFinalize(this);
                }
                m_disposed = true;
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting Dispose");}
            }
        }

        /// <summary>
        /// Raises the CapacityChanged event.
        /// </summary>
        /// <param name="ea">event arguments</param>
        protected virtual void OnCapacityChanged(EventArgs ea)
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering OnCapacityChanged");}
            try{
                // Invoked directly on the caller's thread, unlike WeightAvailable.
                if (CapacityChanged != null)
                    CapacityChanged(this, ea);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting OnCapacityChanged");}
            }
        }

        /// <summary>
        /// Raises the CommunicationsError event.
        /// </summary>
        /// <param name="e">The event args.</param>
        protected virtual void OnCommunicationsError(CommunicationsErrorEventArgs e)
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering OnCommunicationsError");}
            try{
                if (CommunicationsError != null)
                    CommunicationsError(this, e);
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting OnCommunicationsError");}
            }
        }

        /// <summary>
        /// Raises the WeightAvailable event.
        /// </summary>
        /// <param name="e">The event args holding the snapshot.</param>
        protected virtual void OnWeightAvailable(WeightAvailableEventArgs e)
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering OnWeightAvailable");}
            try{
                if (WeightAvailable != null)
                    EVTADOR.Threading.EventsHelper.FireAsync(WeightAvailable, new object[] { this, e });
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting OnWeightAvailable");}
            }
        }

        private void iQube_WeightReceived(object sender, WeightReceivedEventArgs e)
        {
            // Every frame from the manager is parsed on the thread that raised WeightReceived; a
            // frame with no match for this scale leaves the cache untouched.
            ParseWeight(e.StreamFrame);
        }

        private void iQube_CommunicationsError(object sender, CommunicationsErrorEventArgs e)
        {
            // Invalidate runs before the event, so a handler reading Snapshot already sees
            // IsInvalid set. The forwarded args carry only the original message, with this
            // controller as sender.
            Invalidate();
            OnCommunicationsError(new CommunicationsErrorEventArgs(e.Message));
        }

        /// <summary>
        /// Retrieves the cached weight snapshot.
        /// </summary>
        /// <returns>the weight snapshot.</returns>
        private WeightSnapshot GetCachedSnapshot()
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering GetCachedSnapshot");}
            try{
                // The lock is held only for the read of the reference, not while the caller uses
                // the snapshot.
                using (EVTADOR.Threading.TimedLock.Lock(SnapshotLock))
                    return m_cachedSnapshot;
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting GetCachedSnapshot");}
            }
        }

        /// <summary>
        /// Parses the stream frame and populates a weight snapshot object.
        /// </summary>
        /// <param name="streamFrame">the input stream</param>
        private void ParseWeight(string streamFrame)
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering ParseWeight");}
            try{
                // After the scale number the pattern wants one sign character, then two
                // 7-character fields of spaces, digits, dots, commas, carets or right brackets,
                // then any units character, a mode letter g, n, G or N, and two more characters:
                // 20 characters in all for a one-digit scale number.
                string pattern = m_scaleNumber.ToString() + "[ -\\^\\]][ \\.\\,\\d\\^\\]]{7}[ \\.\\,\\d\\^\\]]{7}.[gnGN]..";
            
                // Regex.Match takes the first match anywhere in the frame, so text before it is
                // skipped and at most one reading per frame is used; with no match nothing is
                // cached or raised.
                Match m = Regex.Match(streamFrame, pattern);
                if (m.Success)
                {
                    WeightSnapshot snapshot = new WeightSnapshot();
                    string weightReading = m.Value;
                    // The offsets below assume the scale number takes one character: index 1 is
                    // the sign, 2 to 8 the display digits, 9 to 15 the tare, 16 the units, 17 the
                    // mode, 18 the weigh state and 19 the diagnostic character.
                    string displayReading = weightReading.Substring(1, 8);
                    // The tare field is the 7 characters right after the display field and, unlike
                    // it, has no sign position.
                    string tareReading = weightReading.Substring(9, 7);
                    string unitsString = weightReading.Substring(16, 1);
                    string weighModeString = weightReading.Substring(17, 1);
                    string weighState = weightReading.Substring(18, 1);
                    string diagnosticState = weightReading.Substring(19, 1);

                    snapshot.ScaleNumber = m_scaleNumber;
                    // Spaces, including a blank sign, are stripped. For scale 3 and the match '3
                    // 12.50   0.00kGS ', the display field '   12.50' becomes '12.50' and the tare
                    // '   0.00' becomes '0.00'; units is 'k', mode 'G' and state 'S'.
                    snapshot.DisplayWeight = displayReading.Replace(" ", "");
                    snapshot.TareDisplayWeight = tareReading.Replace(" ", "");
                    snapshot.DiagnosticState = diagnosticState;
                    snapshot.UnitsString = unitsString;

                    // The comparison is case-sensitive (ignoreCase false): an upper-case letter
                    // gives a non-emulated reading and a lower-case one an emulated reading. The
                    // pattern admits only these four letters, so WeighMode is always set.
                    if (String.Compare(weighModeString, "G", false) == 0)
                    {
                        snapshot.WeighMode = WeighMode.Gross;
                        snapshot.IsEmulated = false;
                    }
                    else if (String.Compare(weighModeString, "g", false) == 0)
                    {
                        snapshot.WeighMode = WeighMode.Gross;
                        snapshot.IsEmulated = true;
                    }
                    else if (String.Compare(weighModeString, "N", false) == 0)
                    {
                        snapshot.WeighMode = WeighMode.Net;
                        snapshot.IsEmulated = false;
                    }
                    else if (String.Compare(weighModeString, "n", false) == 0)
                    {
                        snapshot.WeighMode = WeighMode.Net;
                        snapshot.IsEmulated = true;
                    }

                    if (weighState == "I")
                    {
                        snapshot.IsInvalid = true;
                        snapshot.IsCenterOfZero = false;
                        snapshot.IsStable = false;
                        snapshot.IsOverload = false;
                        snapshot.IsWarmup = false;
                    }
                    else if (weighState == "M")
                    {
                        snapshot.IsStable = false;
                        snapshot.IsCenterOfZero = false;
                        snapshot.IsOverload = false;
                        snapshot.IsInvalid = false;
                        snapshot.IsWarmup = false;
                    }
                    else if (weighState == "O")
                    {
                        snapshot.IsOverload = true;
                        snapshot.IsCenterOfZero = false;
                        snapshot.IsStable = false;
                        snapshot.IsInvalid = false;
                        snapshot.IsWarmup = false;
                    }
                    else if (weighState == "Z")
                    {
                        snapshot.IsStable = true;
                        snapshot.IsCenterOfZero = true;
                        snapshot.IsOverload = false;
                        snapshot.IsInvalid = false;
                        snapshot.IsWarmup = false;
                    }
                    else if (weighState == "W")
                    {
                        snapshot.IsStable = true;
                        snapshot.IsCenterOfZero = false;
                        snapshot.IsOverload = false;
                        snapshot.IsInvalid = false;
                        snapshot.IsWarmup = true;
                    }
                    else
                    {
                        snapshot.IsStable = true;
                        snapshot.IsCenterOfZero = false;
                        snapshot.IsOverload = false;
                        snapshot.IsInvalid = false;
                        snapshot.IsWarmup = false;
                    }

                    // Invalid or overloaded readings never touch the peak. Otherwise the stored
                    // peak for this scale is replaced and saved whenever GrossWeight exceeds it: a
                    // stored 100 with a reading of 120 stores 120, while a reading of 100 leaves
                    // it.
                    if (!snapshot.IsInvalid && !snapshot.IsOverload)
                    {
                        decimal peakWeightTmp = PeakWeight.GetPeakWeight(this.m_scaleNumber);
                        if (peakWeightTmp < snapshot.GrossWeight)
                        {
                            PeakWeight.SetNewPeak(m_scaleNumber, snapshot.GrossWeight);
                            PeakWeight.Save();
                        }
                    }
                    // The peak is settled and the snapshot cached before WeightAvailable fires, so
                    // a handler reading Snapshot gets this reading or a newer one.
                    SetCachedSnapshot(snapshot);
                    OnWeightAvailable(new WeightAvailableEventArgs(snapshot));
                }
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting ParseWeight");}
            }
        }

        /// <summary>
        /// Sets the cached weight snapshot.
        /// </summary>
        /// <param name="snapshot">the weight to cache.</param>
        private void SetCachedSnapshot(WeightSnapshot snapshot)
        {
            if (m_logger.IsInfoEnabled){m_logger.Info("Entering SetCachedSnapshot");}
            try{
                // Replacing the reference under the lock keeps it from interleaving with
                // Invalidate flagging the previous snapshot.
                using (EVTADOR.Threading.TimedLock.Lock(SnapshotLock))
                    m_cachedSnapshot = snapshot;
            }
            finally{
                if (m_logger.IsInfoEnabled){m_logger.Info("Exiting SetCachedSnapshot");}
            }
        }
        #endregion Methods
    }


    /// <summary>
	/// TareException - Exception thrown by the tare() method in the scale controller...
	/// </summary>
	[Serializable]
	public class TareException : Exception, System.Runtime.Serialization.ISerializable
	{
		public TareException() : base()
		{
		}

		public TareException(string message) : base(message)
		{
		}

		/// <summary>
		/// Keeps the causing exception as InnerException alongside the message.
		/// </summary>
		public TareException(string message, Exception e) : base(message, e)
		{
		}

		// Disable the "this exception class is not CLS-compliant" warning.
#pragma warning disable 3003
		protected TareException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context ) : base(info, context) { }
#pragma warning restore 3003		
	}
}
