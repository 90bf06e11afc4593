using System;
using System.Reflection;
using System.Timers;
using System.Threading;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

using Castle.Core;
using log4net;
using EVTADOR.Serial;
using EVTADOR.Threading;
using EVTADOR.VIRTUi.iQube;
using EVTADOR.VIRTUi.Serial;
using EVTADOR.VIRTUi.Settings;

namespace EVTADOR.VIRTUi.Scale
{
	/// <summary>
	/// iQube implementation of the IiQubeManager interface.
	/// </summary>
	[Transient]
	public class iQubeManager : IiQubeManager
	{
		#region Members (Private)

		/// <summary>
		/// One logger serves every instance, named after this class.
		/// </summary>
		private static readonly log4net.ILog m_logger = log4net.LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Defines the maximum number of errors before we send a communications error event.
		/// </summary>
		private const int MAX_WEIGHT_REQUEST_ERRORS = 10;		

		/// <summary>Used to monitor for cell issues.</summary>
		private CellMonitor m_cellMonitor;

		/// <summary>
		/// Sends every request; replies come back through ScaleCommunications_ReceivedPacket, not
		/// from these calls.
		/// </summary>
		private readonly IiQubeCommandHelper m_commandHelper;

		/// <summary>
		/// Guards m_demoMode between threads.
		/// </summary>
		private object DemoModeLock = new object();

		/// <summary>Indicates that the manager is in demo mode.</summary>
		private bool m_demoMode;

		/// <summary>This event is used to allow synchronizing communications with the iQube.</summary>
		private ManualResetEvent m_connectionEvent = new ManualResetEvent(false);

		private readonly IIndicator m_indicator;

		/// <summary>Holds a value indicating if we're in setup mode or not.</summary>
		private bool m_isInSetupMode;

		/// <summary>
		/// Guards m_isInSetupMode between the receive thread and IsInSetupMode.
		/// </summary>
		private object m_setupLock = new object();

		/// <summary>
		/// IsInSetupMode resets this before each request and waits on it for at most 200 ms.
		/// </summary>
		private AutoResetEvent m_setupModeEvent = new AutoResetEvent(false);

		private readonly IiQubeSerialNumber m_serialNumber;

		private readonly ISettingsManager m_settings;

		private readonly IiQubeVersionNumber m_versionNumber;

		/// <summary>Hold a count of the number of packet errors seen.</summary>
		private long m_weightRequestErrorCount;

		/// <summary>Timer used to poll the scales for weight and scale info.</summary>
		private System.Threading.Timer m_weightRequestTimer;

		/// <summary>
		/// Counter that we use to automatically poll for the Info on
		/// a infrequent basis.
		/// </summary>
		private int m_capacityCounter; 

		#endregion


		#region Events

		/// <summary>
		/// Event fired when the cell connect diagnostic data is received.
		/// </summary>
		public event EventHandler<DiagnosticDataEventArgs> CellConnectDiagnosticDataReceived;

		/// <summary>
		/// Event fired when the cell balance diagnostic data is received.
		/// </summary>
		public event EventHandler<DiagnosticDataEventArgs> CellBalanceDiagnosticDataReceived;

		/// <summary>
		/// Event fired when the cell drift diagnostic data is received.
		/// </summary>
		public event EventHandler<DiagnosticDataEventArgs> CellDriftDiagnosticDataReceived;

		/// <summary>
		/// Event fired when the cell noise diagnostic data is received.
		/// </summary>
		public event EventHandler<DiagnosticDataEventArgs> CellNoiseDiagnosticDataReceived;

		/// <summary>
		/// Event fired when the cell overload diagnostic data is received.
		/// </summary>
		public event EventHandler<DiagnosticDataEventArgs> CellOverloadDiagnosticDataReceived;

		/// <summary>
		/// Event fired when the cell underload diagnostic data is received.
		/// </summary>
		public event EventHandler<DiagnosticDataEventArgs> CellUnderloadDiagnosticDataReceived;

		/// <summary>
		/// Event fired when the cell zero reference diagnostic data is received.
		/// </summary>
		public event EventHandler<DiagnosticDataEventArgs> CellZeroReferenceDiagnosticDataReceived;

		/// <summary>
		/// Event fired when the communications with the indicator fails.
		/// </summary>
		public event EventHandler<CommunicationsErrorEventArgs> CommunicationsError;

		/// <summary>
		/// Event fired when the excitation voltage data is received.
		/// </summary>
		public event EventHandler<ExcitationVoltageReceivedEventArgs> ExcitationVoltageReceived;

		/// <summary>
		/// Event fired when the load cell CMV value is received.
		/// </summary>
		public event EventHandler<LoadCellValueReceivedEventArgs> LoadCellCMVReceived;

		/// <summary>
		/// Event fired when the load cell counts value is received.
		/// </summary>
		public event EventHandler<LoadCellValueReceivedEventArgs> LoadCellCountsReceived;

		/// <summary>
		/// Event fired when the load cell RMV value is received.
		/// </summary>
		public event EventHandler<LoadCellValueReceivedEventArgs> LoadCellRMVReceived;

		/// <summary>
		/// Event fired when the load cell weight value is received.
		/// </summary>
		public event EventHandler<LoadCellValueReceivedEventArgs> LoadCellWeightReceived;

		/// <summary>
		/// Event fired when the master-slave diagnostic data is received.
		/// </summary>
		public event EventHandler<DiagnosticDataEventArgs> MasterSlaveCommunicationsDiagnosticDataReceived;

		/// <summary>
		/// Event fired when the power supply voltage data is received.
		/// </summary>
		public event EventHandler<PowerSupplyVoltageReceivedEventArgs> PowerSupplyVoltageReceived;

		/// <summary>
		/// Event fired when the system is initializing..
		/// </summary>
		public event EventHandler SystemInitializing;

		/// <summary>
		/// Event fired when the manager has updated the system due to connecting or reconnecting to it.
		/// </summary>
		public event EventHandler SystemUpdated;

		/// <summary>
		/// Event fired when a weight has been received by the system.
		/// </summary>
		public event EventHandler<WeightReceivedEventArgs> WeightReceived;
		
		#endregion


		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="settingsManager">The settings manager used to access the settings.</param>
		/// <param name="indicator">The indicator object that contains all the required information.</param>
		/// <param name="commandHelper">The helper object.</param>
		/// <param name="versionNumber">The version number object to get the version of the indicator.</param>
		/// <param name="serialNumber">The serial number object to get the serial number of the indicator.</param>
		public iQubeManager(ISettingsManager settingsManager, IIndicator indicator, IiQubeCommandHelper commandHelper,
			IiQubeVersionNumber versionNumber, IiQubeSerialNumber serialNumber)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering iQubeManager"); 

			try
			{
				m_indicator = indicator;
				// These handlers stay attached until the link raises Closing; attaching them again
				// without that would make each packet be handled twice.
				m_indicator.ScaleCommunications.ReceivedPacket += ScaleCommunications_ReceivedPacket;
				m_indicator.ScaleCommunications.PacketError += ScaleCommunications_PacketError;
				m_indicator.ScaleCommunications.Closing += ScaleCommunications_Closing;

				m_commandHelper = commandHelper;
				m_versionNumber = versionNumber;
				m_serialNumber = serialNumber;

				m_settings = settingsManager;
				// A settings change rebuilds everything in order: polling stops first so no
				// request goes out while the scales are invalidated and queried again, and polling
				// restarts with the new update rate.
				m_settings.SettingsChanged += (object sender, EventArgs e) =>
				{
					Stop();
					m_indicator.InvalidateScales();
					try
					{
						InitializeSystem();
					}
					catch (CommunicationsException ex)
					{
						m_logger.Error(ex);
					}
					finally
					{
						Start();
					}
				};

				m_isInSetupMode = false;
				// The cell monitor receives this manager while it is still being built, so it sees
				// the events but may not rely on polling having started.
				m_cellMonitor = new CellMonitor(this, m_settings);
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting iQubeManager"); 
			}
		}

		#endregion


		#region Protected event invokers

		/// <summary>
		/// Event handler that is used to call all subscribers with the CellConnectDiagnosticDataReceived event.
		/// </summary>
		/// <param name="e">The DiagnosticDataEventArgs object containing the event data.</param>
		protected virtual void OnCellConnectDiagnosticDataReceived(DiagnosticDataEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnCellConnectDiagnosticDataReceived");

			try
			{
				if (CellConnectDiagnosticDataReceived != null)
				{
					CellConnectDiagnosticDataReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnCellConnectDiagnosticDataReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the CellDriftDiagnosticDataReceived event.
		/// </summary>
		/// <param name="e">The DiagnosticDataEventArgs object containing the event data.</param>
		protected virtual void OnCellDriftDiagnosticDataReceived(DiagnosticDataEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnCellDriftDiagnosticDataReceived");

			try
			{
				if (CellDriftDiagnosticDataReceived != null)
				{
					CellDriftDiagnosticDataReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnCellDriftDiagnosticDataReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the CellNoiseDiagnosticDataReceived event.
		/// </summary>
		/// <param name="e">The DiagnosticDataEventArgs object containing the event data.</param>
		protected virtual void OnCellNoiseDiagnosticDataReceived(DiagnosticDataEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnCellNoiseDiagnosticDataReceived");

			try
			{
				if (CellNoiseDiagnosticDataReceived != null)
				{
					CellNoiseDiagnosticDataReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnCellNoiseDiagnosticDataReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the CellOverloadDiagnosticDataReceived event.
		/// </summary>
		/// <param name="e">The DiagnosticDataEventArgs object containing the event data.</param>
		protected virtual void OnCellOverloadDiagnosticDataReceived(DiagnosticDataEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnCellOverloadDiagnosticDataReceived");

			try
			{
				if (CellOverloadDiagnosticDataReceived != null)
				{
					CellOverloadDiagnosticDataReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnCellOverloadDiagnosticDataReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the CellUnderloadDiagnosticDataReceived event.
		/// </summary>
		/// <param name="e">The DiagnosticDataEventArgs object containing the event data.</param>
		protected virtual void OnCellUnderloadDiagnosticDataReceived(DiagnosticDataEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnCellUnderloadDiagnosticDataReceived");

			try
			{
				if (CellUnderloadDiagnosticDataReceived != null)
				{
					CellUnderloadDiagnosticDataReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnCellUnderloadDiagnosticDataReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the CellZeroReferenceDiagnosticDataReceived event.
		/// </summary>
		/// <param name="e">The DiagnosticDataEventArgs object containing the event data.</param>
		protected virtual void OnCellZeroReferenceDiagnosticDataReceived(DiagnosticDataEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnCellZeroReferenceDiagnosticDataReceived");

			try
			{
				if (CellZeroReferenceDiagnosticDataReceived != null)
				{
					CellZeroReferenceDiagnosticDataReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnCellZeroReferenceDiagnosticDataReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the CommunicationsError event.
		/// </summary>
		/// <param name="e">The CommunicationsErrorEventArgs object containing the event data.</param>
		protected virtual void OnCommunicationsError(CommunicationsErrorEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnCommunicationsError");

			try
			{
				if (CommunicationsError != null)
				{
					CommunicationsError.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnCommunicationsError");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the ExcitationVoltageReceived event.
		/// </summary>
		/// <param name="e">The ExcitationVoltageReceivedEventArgs object containing the event data.</param>
		protected virtual void OnExcitationVoltageReceived(ExcitationVoltageReceivedEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnExcitationVoltageReceived");

			try
			{
				if (ExcitationVoltageReceived != null)
				{
					ExcitationVoltageReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnExcitationVoltageReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the LoadCellCMVReceived event.
		/// </summary>
		/// <param name="e">The LoadCellValueReceivedEventArgs object containing the event data.</param>
		protected virtual void OnLoadCellCMVReceived(LoadCellValueReceivedEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnLoadCellCMVReceived");

			try
			{
				if (LoadCellCMVReceived != null)
				{
					LoadCellCMVReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnLoadCellCMVReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the LoadCellCountsReceived event.
		/// </summary>
		/// <param name="e">The LoadCellValueReceivedEventArgs object containing the event data.</param>
		protected virtual void OnLoadCellCountsReceived(LoadCellValueReceivedEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnLoadCellCountsReceived");

			try
			{
				if (LoadCellCountsReceived != null)
				{
					LoadCellCountsReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnLoadCellCountsReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the LoadCellRMVReceived event.
		/// </summary>
		/// <param name="e">The LoadCellValueReceivedEventArgs object containing the event data.</param>
		protected virtual void OnLoadCellRMVReceived(LoadCellValueReceivedEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnLoadCellRMVReceived");

			try
			{
				if (LoadCellRMVReceived != null)
				{
					LoadCellRMVReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnLoadCellRMVReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the LoadCellWeightReceived event.
		/// </summary>
		/// <param name="e">The LoadCellValueReceivedEventArgs object containing the event data.</param>
		protected virtual void OnLoadCellWeightReceived(LoadCellValueReceivedEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnLoadCellWeightReceived");

			try
			{
				if (LoadCellWeightReceived != null)
				{
					LoadCellWeightReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnLoadCellWeightReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the MasterSlaveCommunicationsDiagnosticDataReceived event.
		/// </summary>
		/// <param name="e">The DiagnosticDataEventArgs object containing the event data.</param>
		protected virtual void OnMasterSlaveCommunicationsDiagnosticDataReceived(DiagnosticDataEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnMasterSlaveCommunicationsDiagnosticDataReceived");

			try
			{
				if (MasterSlaveCommunicationsDiagnosticDataReceived != null)
				{
					MasterSlaveCommunicationsDiagnosticDataReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnMasterSlaveCommunicationsDiagnosticDataReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the PowerSupplyVoltageReceived event.
		/// </summary>
		/// <param name="e">The PowerSupplyVoltageReceivedEventArgs object containing the event data.</param>
		protected virtual void OnPowerSupplyVoltageReceived(PowerSupplyVoltageReceivedEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnPowerSupplyVoltageReceived");

			try
			{
				if (PowerSupplyVoltageReceived != null)
				{
					PowerSupplyVoltageReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnPowerSupplyVoltageReceived");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the SystemInitializing event.
		/// </summary>
		/// <param name="e">The EventArgs object containing the event data.</param>
		protected virtual void OnSystemInitializing(EventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnSystemInitializing");

			try
			{
				if (SystemInitializing != null)
				{
					SystemInitializing.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnSystemInitializing");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the SystemUpdated event.
		/// </summary>
		/// <param name="e">The EventArgs object containing the event data.</param>
		protected virtual void OnSystemUpdated(EventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnSystemUpdated");

			try
			{
				if (SystemUpdated != null)
				{
					SystemUpdated.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnSystemUpdated");
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the WeightReceived event.
		/// </summary>
		/// <param name="e">The WeightReceivedEventArgs object containing the event data.</param>
		protected virtual void OnWeightReceived(WeightReceivedEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnWeightReceived");

			try
			{
				if (WeightReceived != null)
				{
					WeightReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnWeightReceived");
			}
		}

		#endregion


		#region Private event handlers for Communications

		/// <summary>
		/// Handles the encountering of a closing connection with the scale module.
		/// </summary>
		/// <param name="sender">The object that is performing the event.</param>
		/// <param name="e">The EventArgs object containing the event data.</param>
		private void ScaleCommunications_Closing(object sender, EventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering ScaleCommunications_Closing");
			
			try
			{
				// Handlers come off here so the closing link no longer calls into this manager;
				// Reinitialize attaches them again to the new link.
				m_indicator.ScaleCommunications.ReceivedPacket -= ScaleCommunications_ReceivedPacket;
				m_indicator.ScaleCommunications.PacketError -= ScaleCommunications_PacketError;
				m_indicator.ScaleCommunications.Closing -= ScaleCommunications_Closing;
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting ScaleCommunications_Closing"); 
			}
		}


		/// <summary>
		/// Handler for encountering a communication error while requesting weight
		/// from the indicator.
		/// </summary>
		/// <param name="sender">The object that is performing the event.</param>
		/// <param name="e">The EventArgs object containing the event data.</param>
		private void ScaleCommunications_PacketError(object sender, PacketErrorDataEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering ScaleCommunications_PacketError"); 

			try
			{
				// Packet errors are passed straight on; they do not change the count that the poll
				// timer keeps.
				OnCommunicationsError(new CommunicationsErrorEventArgs(e.Message));
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting ScaleCommunications_PacketError"); 
			}
		}


		/// <summary>
		/// Handler for receiving data from the scale module.
		/// </summary>
		/// <param name="sender">The object that is performing the event.</param>
		/// <param name="e">The EventArgs object containing the event data.</param>
		private void ScaleCommunications_ReceivedPacket(object sender, PacketDataEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering ScaleCommunications_ReceivedPacket");
			
			try
			{
				// Reset our weight request error timer to indicate we received a 
				// response from the request.
				Interlocked.Exchange(ref m_weightRequestErrorCount, 0);

				string reply = Encoding.ASCII.GetString(e.PacketData);
				// Weight frames start with "SY1.P=" and STX, carry one to five groups that each
				// begin with a scale digit 1-5 and a mode character 'g', 'n', 'G' or 'N', and end
				// with ETX or CR. Weight is tested before the generic "name=value" branch because
				// a weight frame also contains '='.
				if (Regex.IsMatch(reply, @"^SY1.P=\x02([1-5][ -\^\]][ \.\,\d\^\]]{7}[ \.\,\d\^\]]{7}.[gnGN]..){1,5}[\x03|\x0d]$", RegexOptions.Singleline))
				{
					OnWeightReceived(new WeightReceivedEventArgs(reply));
				}
				else if (reply.Contains("="))
				{
					// A SYSMODE reply is the answer InitializeSystem waits for, so it releases
					// that wait before the setup flag is stored.
					if (Regex.IsMatch(reply, @"^SYSMODE=[SETUP|WEIGH].*$", RegexOptions.Singleline))
					{
						// Indicate that the communications with the indicator is opened.
						m_connectionEvent.Set();
						// The setup flag is written here on the receive thread and read by
						// IsInSetupMode, so both sides take the same lock.
						using (var lockObj = TimedLock.Lock(m_setupLock))
						{
							// "SYSMODE=" is 8 characters, so Substring(8) leaves only the mode
							// text, e.g. "SETUP\r" gives true.
							var setupMode = reply.Substring(8);
							m_isInSetupMode = setupMode.Contains("SETUP");
						}
					}
					else if (Regex.IsMatch(reply, @"^SC1.CAPACITY=.*\|.*\|.*$", RegexOptions.Singleline))
					{
						// "SC1.CAPACITY=" is 13 characters, so Substring(13) leaves the three '|'
						// fields. For example "SC1.CAPACITY=60|0.02|kg" is stored as "60 x 0.02
						// kg".
						string[] results = reply.Substring(13).Trim().Split(new char[] { '|' });
						// Fewer than three fields or a middle field that is not a number throws
						// here, and the capacity is then shown as "Unknown" instead of stopping
						// the receive handler.
						try
						{
							// The middle field is parsed with the invariant culture, so the
							// device's '.' decimal point reads the same on any PC locale.
							m_indicator.ScaleControllers[0].Capacity = string.Format("{0} x {1} {2}", results[0],
								                                float.Parse(results[1], CultureInfo.InvariantCulture), results[2]);
						}
						catch (Exception)
						{
							m_indicator.ScaleControllers[0].Capacity = "Unknown";
						}
					}
					else if (Regex.IsMatch(reply, @"^SC2.CAPACITY=.*\|.*\|.*$", RegexOptions.Singleline))
					{
						// Same layout as scale 1; "SC2.CAPACITY=" is also 13 characters, and index
						// 1 in ScaleControllers holds scale 2.
						string[] results = reply.Substring(13).Trim().Split(new char[] { '|' });
						try
						{
							m_indicator.ScaleControllers[1].Capacity = string.Format("{0} x {1} {2}", results[0],
															float.Parse(results[1], CultureInfo.InvariantCulture), results[2]);
						}
						catch (Exception)
						{
							// A scale with no controller has nothing to mark.
							try
							{
								m_indicator.ScaleControllers[1].Capacity = "Unknown";
							}
							catch (Exception)
							{
							}
						}
					}
					else if (Regex.IsMatch(reply, @"^SC3.CAPACITY=.*\|.*\|.*$", RegexOptions.Singleline))
					{
						// Same layout as scale 1; index 2 holds scale 3.
						string[] results = reply.Substring(13).Trim().Split(new char[] { '|' });
						try
						{
							m_indicator.ScaleControllers[2].Capacity = string.Format("{0} x {1} {2}", results[0],
															float.Parse(results[1], CultureInfo.InvariantCulture), results[2]);
						}
						catch (Exception)
						{
							// A scale with no controller has nothing to mark.
							try
							{
								m_indicator.ScaleControllers[2].Capacity = "Unknown";
							}
							catch (Exception)
							{
							}
						}
					}
					else if (Regex.IsMatch(reply, @"^SC4.CAPACITY=.*\|.*\|.*$", RegexOptions.Singleline))
					{
						// Same layout as scale 1; index 3 holds scale 4.
						string[] results = reply.Substring(13).Trim().Split(new char[] { '|' });
						try
						{
							m_indicator.ScaleControllers[3].Capacity = string.Format("{0} x {1} {2}", results[0],
															float.Parse(results[1], CultureInfo.InvariantCulture), results[2]);
						}
						catch (Exception)
						{
							// A scale with no controller has nothing to mark.
							try
							{
								m_indicator.ScaleControllers[3].Capacity = "Unknown";
							}
							catch (Exception)
							{
							}
						}
					}
					else if (Regex.IsMatch(reply, @"^SC5.CAPACITY=.*\|.*\|.*$", RegexOptions.Singleline))
					{
						// Same layout as scale 1; index 4 holds scale 5.
						string[] results = reply.Substring(13).Trim().Split(new char[] { '|' });
						try
						{
							m_indicator.ScaleControllers[4].Capacity = string.Format("{0} x {1} {2}", results[0],
															float.Parse(results[1], CultureInfo.InvariantCulture), results[2]);
						}
						catch (Exception)
						{
							// A scale with no controller has nothing to mark.
							try
							{
								m_indicator.ScaleControllers[4].Capacity = "Unknown";
							}
							catch (Exception)
							{
							}
						}
					}
					else if (Regex.IsMatch(reply, @"^DIA.ZREF=.*$", RegexOptions.Singleline))
					{
						// Diagnostic replies pass on everything between the first and a second '='
						// with CR removed, e.g. "DIA.ZREF=OK\r" gives "OK".
						string[] resultNameValues = reply.Split(new char[] { '=' });
						OnCellZeroReferenceDiagnosticDataReceived(new DiagnosticDataEventArgs(
							resultNameValues[1].Replace("\r", "")));
					}
					else if (Regex.IsMatch(reply, @"^DIA.UNBAL=.*$", RegexOptions.Singleline))
					{
						string[] resultNameValues = reply.Split(new char[] { '=' });
						OnCellBalanceDiagnosticDataReceived(new DiagnosticDataEventArgs(
							resultNameValues[1].Replace("\r", "")));
					}
					else if (Regex.IsMatch(reply, @"^DIA.DRIFT=.*$", RegexOptions.Singleline))
					{
						string[] resultNameValues = reply.Split(new char[] { '=' });
						OnCellDriftDiagnosticDataReceived(new DiagnosticDataEventArgs(
							resultNameValues[1].Replace("\r", "")));
					}
					else if (Regex.IsMatch(reply, @"^DIA.NOISE=.*$", RegexOptions.Singleline))
					{
						string[] resultNameValues = reply.Split(new char[] { '=' });
						OnCellNoiseDiagnosticDataReceived(new DiagnosticDataEventArgs(
							resultNameValues[1].Replace("\r", "")));
					}
					else if (Regex.IsMatch(reply, @"DIA.OVERLOAD=.*", RegexOptions.Singleline))
					{
						string[] resultNameValues = reply.Split(new char[] { '=' });
						OnCellOverloadDiagnosticDataReceived(new DiagnosticDataEventArgs(
							resultNameValues[1].Replace("\r", "")));
					}
					else if (Regex.IsMatch(reply, @"^DIA.UNDERLOAD=.*$", RegexOptions.Singleline))
					{
						string[] resultNameValues = reply.Split(new char[] { '=' });
						OnCellUnderloadDiagnosticDataReceived(new DiagnosticDataEventArgs(
							resultNameValues[1].Replace("\r", "")));
					}
					else if (Regex.IsMatch(reply, @"^DIA.MSCONNECT=.*$", RegexOptions.Singleline))
					{
						string[] resultNameValues = reply.Split(new char[] { '=' });
						OnMasterSlaveCommunicationsDiagnosticDataReceived(new DiagnosticDataEventArgs(
							resultNameValues[1].Replace("\r", "")));
					}
					else if (Regex.IsMatch(reply, @"^DIA.CELLCONNECT=.*$", RegexOptions.Singleline))
					{
						string[] resultNameValues = reply.Split(new char[] { '=' });
						OnCellConnectDiagnosticDataReceived(new DiagnosticDataEventArgs(
							resultNameValues[1].Replace("\r", "")));
					}
					else if (Regex.IsMatch(reply, @"^SY[\d]\.VOLTSEXC=[\.\d]*.*$", RegexOptions.Singleline))
					{
						int index = 0;
						double voltage = Double.NaN;
						// The scale number comes from the text before the first '.', e.g.
						// "SY1.VOLTSEXC=10.02\r" gives index 1 and 10.02 volts.
						index = int.Parse(reply.Split(new char[] { '.' })[0].Replace("SY", ""), CultureInfo.InvariantCulture);
						// A value that does not parse is passed on as NaN so subscribers still
						// learn a reply arrived.
						if (!Double.TryParse(reply.Split(new char[] { '=' })[1].Replace("\r", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out voltage))
						{
							voltage = Double.NaN;
						}
						OnExcitationVoltageReceived(new ExcitationVoltageReceivedEventArgs(index, voltage));
					}
					else if (Regex.IsMatch(reply, @"^SY[\d]\.VOLTSPS=[\.\d]*.*$", RegexOptions.Singleline))
					{
						int index = 0;
						double voltage = Double.NaN;
						// Same layout as the excitation reply: "SY2.VOLTSPS=24.1" gives index 2
						// and 24.1 volts.
						index = int.Parse(reply.Split(new char[] { '.' })[0].Replace("SY", ""), CultureInfo.InvariantCulture);
						if (!Double.TryParse(reply.Split(new char[] { '=' })[1].Replace("\r", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out voltage))
						{
							voltage = Double.NaN;
						}
						OnPowerSupplyVoltageReceived(new PowerSupplyVoltageReceivedEventArgs(index, voltage));
					}
					else if (Regex.IsMatch(reply, @"^LC[\d]{1,2}\.CMV=[\.\d]*.*$", RegexOptions.Singleline))
					{
						int index = 0;
						double value = 0.0;
						// The cell number may have one or two digits, e.g. "LC12.CMV=1.5\r" gives
						// index 12 and value 1.5.
						string[] nameValues = reply.Split(new char[] { '.' });
						try
						{
							// If the cell number cannot be parsed the event is still raised, with
							// index 0.
							index = int.Parse(nameValues[0].Replace("LC", ""), CultureInfo.InvariantCulture);
						}
						catch (Exception)
						{
						}
						nameValues = reply.Split(new char[] { '=' });
						// An unparsable value is reported as NaN rather than the 0.0 it started
						// with, so a real zero can be told apart from bad data.
						if (!Double.TryParse(nameValues[1].Replace("\r", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						{
							value = Double.NaN;
						}
						OnLoadCellCMVReceived(new LoadCellValueReceivedEventArgs(index, value));
					}
					else if (Regex.IsMatch(reply, @"^LC[\d]{1,2}\.WEIGHT=[\.\d]*.*$", RegexOptions.Singleline))
					{
						int index = 0;
						double value = 0.0;
						// Same layout as the CMV reply: the cell number is before the first '.',
						// the value after the first '='.
						string[] nameValues = reply.Split(new char[] { '.' });
						try
						{
							index = int.Parse(nameValues[0].Replace("LC", ""), CultureInfo.InvariantCulture);
						}
						catch (Exception)
						{
						}
						nameValues = reply.Split(new char[] { '=' });
						if (!Double.TryParse(nameValues[1].Replace("\r", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						{
							value = Double.NaN;
						}
						OnLoadCellWeightReceived(new LoadCellValueReceivedEventArgs(index, value));
					}
					else if (Regex.IsMatch(reply, @"^LC[\d]{1,2}\.COUNTS=[\.\d]*.*$", RegexOptions.Singleline))
					{
						int index = 0;
						double value = 0.0;
						// Same layout as the CMV reply; counts are carried as a double like the
						// other cell values.
						string[] nameValues = reply.Split(new char[] { '.' });
						try
						{
							index = int.Parse(nameValues[0].Replace("LC", ""), CultureInfo.InvariantCulture);
						}
						catch (Exception)
						{
						}
						nameValues = reply.Split(new char[] { '=' });
						if (!Double.TryParse(nameValues[1].Replace("\r", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						{
							value = Double.NaN;
						}
						OnLoadCellCountsReceived(new LoadCellValueReceivedEventArgs(index, value));
					}
					else if (Regex.IsMatch(reply, @"^LC[\d]{1,2}\.RMV=[\.\d]*.*$", RegexOptions.Singleline))
					{
						int index = 0;
						double value = 0.0;
						// Same layout as the CMV reply.
						string[] nameValues = reply.Split(new char[] { '.' });
						try
						{
							index = int.Parse(nameValues[0].Replace("LC", ""), CultureInfo.InvariantCulture);
						}
						catch (Exception)
						{
						}
						nameValues = reply.Split(new char[] { '=' });
						if (!Double.TryParse(nameValues[1].Replace("\r", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
						{
							value = Double.NaN;
						}
						OnLoadCellRMVReceived(new LoadCellValueReceivedEventArgs(index, value));
					}
				}
				else
				{
					// Replies without '=' that are not weight frames are only logged; matching
					// "name=value" replies that hit no branch are dropped silently.
					if (m_logger.IsDebugEnabled) m_logger.DebugFormat("Unknown Packet:{0}", reply);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting ScaleCommunications_ReceivedPacket"); 
			}
		}

		#endregion


		#region Private helper methods

		/// <summary>
		/// Initializes the system.
		/// </summary>
		private void InitializeSystem()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering InitializeSystem"); 

			try
			{
				// Suspend polling.
				bool restartPolling = false;
				try
				{
					// A non-null timer means polling was running, and only then is it restarted at
					// the end.
					if (m_weightRequestTimer != null)
					{
						restartPolling = true;
						Stop();
					}

					// Subscribers hear about the start of initialization before any request is
					// sent.
					OnSystemInitializing(EventArgs.Empty);

					// Initialize the system.
					m_connectionEvent.Reset();
					// Put the scale controller into an awake state.
					m_indicator.ScaleCommunications.Send("\r\r");
					m_commandHelper.RequestSetupSwitchState();
					// A SYSMODE reply within 2.5 seconds is taken as proof the indicator answers;
					// without it the capacity, version and serial requests are skipped and the
					// exception reaches the caller.
					if (!m_connectionEvent.WaitOne(2500, false))
					{
						throw new CommunicationsException("");
					}

					foreach (IScaleController controller in m_indicator.ScaleControllers)
					{
						m_commandHelper.RequestScaleCapacity(controller.ScaleNumber);
						// The 50 ms pause spaces out requests so each controller gets its own
						// reply slot on the serial link.
						WaitDelay.GetInstance().Wait(50);
					}
					m_commandHelper.RequestVersionNumber();
					WaitDelay.GetInstance().Wait(50);
					m_commandHelper.RequestSerialNumber();
					// Capacities for scales 1 to 5 are requested again whatever the controller
					// list holds; replies for scales with no controller are dropped inside the
					// receive handler.
					m_commandHelper.RequestScaleCapacity(1);
					m_commandHelper.RequestScaleCapacity(2);
					m_commandHelper.RequestScaleCapacity(3);
					m_commandHelper.RequestScaleCapacity(4);
					m_commandHelper.RequestScaleCapacity(5);
				}
				finally
				{
					// Polling restarts even when the wait above timed out, so a link that fails
					// now is still watched by the timer's error count.
					if (restartPolling)
					{
						Start();
					}
				}
			}
			finally
			{
				// SystemUpdated is raised even after a failure, so listeners always see an end to
				// the SystemInitializing they were told about.
				OnSystemUpdated(EventArgs.Empty);
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting InitializeSystem"); 
			}
		}

		/// <summary>
		/// Timer event to request weight information from the scales.
		/// </summary>
		/// <param name="state">The object used to update state with the callback.</param>
		private void WeightRequestTimerCB(object state)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering WeightRequestTimerCB"); 

			try
			{
				// Check if we've reached the max number of errors.
				if (Interlocked.Read(ref m_weightRequestErrorCount) > MAX_WEIGHT_REQUEST_ERRORS)
				{
					// The count is cleared before the event so that one outage raises an error
					// about every 12 ticks rather than on every tick.
					Interlocked.Exchange(ref m_weightRequestErrorCount, 0);
					OnCommunicationsError(new CommunicationsErrorEventArgs(""));
				}
				else
				{
					Interlocked.Increment(ref m_weightRequestErrorCount);
				}

				try
				{
					m_commandHelper.RequestAllScalesStreamFrame();
					// Capacities are refreshed one scale at a time: scale 1 on tick 5, 2 on 10, 3
					// on 15, 4 on 20, 5 on 25. The count then returns to 0, so each scale is asked
					// once every 25 ticks.
					m_capacityCounter++;
					if (m_capacityCounter == 5)
					{
						m_commandHelper.RequestScaleCapacity(1);
					}
					else if (m_capacityCounter == 10)
					{
						m_commandHelper.RequestScaleCapacity(2);
					}
					else if (m_capacityCounter == 15)
					{
						m_commandHelper.RequestScaleCapacity(3);
					}
					else if (m_capacityCounter == 20)
					{
						m_commandHelper.RequestScaleCapacity(4);
					}
					else if (m_capacityCounter >= 25)
					{
						m_capacityCounter = 0;
						m_commandHelper.RequestScaleCapacity(5);
					}
				}
				catch (ObjectDisposedException)
				{
					// The object has been disposed, so this run we will not request any
					// weight or capacity information.
				}
				catch (Exception ex)
				{
					// Other failures are only logged so one bad tick does not stop the next ones.
					m_logger.Error(ex);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting WeightRequestTimerCB"); 
			}
		}

		#endregion
		#region IiQubeManager Members

		/// <summary>
		/// Gets the command helper object.
		/// </summary>
		public IiQubeCommandHelper Command { get { return m_commandHelper; } }

		/// <summary>
		/// Gets or sets a value indicating if we expect to be in demo mode.
		/// </summary>
		public bool DemoMode
		{
			get 
            {
                // Demo mode can be read and set from different threads, so both sides go through
                // one lock.
                using (TimedLock lockObj = TimedLock.Lock(DemoModeLock))
                {
                    return m_demoMode;
                }
            }
			set 
            {
                using (TimedLock lockObj = TimedLock.Lock(DemoModeLock))
                {
				    m_demoMode = value;
                }
            }
		}

		/// <summary>
		/// Gets whether the string terminal is in setup mode.
		/// </summary>
		public bool IsInSetupMode
		{
			get
			{
				// The event is reset before the request so only a signal after this request ends
				// the wait. The wait is bounded at 200 ms, after which the flag last stored by the
				// receive handler is returned.
				m_setupModeEvent.Reset();
				m_commandHelper.RequestSetupSwitchState();
				m_setupModeEvent.WaitOne(200, false);
				// The flag is read under the same lock the receive handler uses to write it.
				using (TimedLock lockObj = TimedLock.Lock(m_setupLock))
				{
					return m_isInSetupMode;
				}
			}
		}

		/// <summary>
		/// Gets the serial number object to get the serial number of the indicator.
		/// </summary>
		public IiQubeSerialNumber SerialNumber { get { return m_serialNumber; } }

		/// <summary>
		/// Gets the version number object to get the version of the indicator.
		/// </summary>
		public IiQubeVersionNumber VersionNumber { get { return m_versionNumber; } }

		/// <summary>
		/// Gets the cell monitoring instance.
		/// </summary>
		/// <returns>The cell monitoring instance.</returns>
		public ICellMonitor GetCellMonitor()
		{
			return m_cellMonitor;
		}

		/// <summary>
		/// Initializes the manager; turning it on if it has not yet been turned on.
		/// </summary>
		public void Initialize()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering Initialize"); 
			try
			{
				// Without a communications object there is nothing to talk to, so the manager
				// stays stopped and unchanged.
				if (m_indicator.ScaleCommunications != null)
				{
					// Polling stops before initializing so no timer request interleaves with the
					// setup requests.
					Stop();
					InitializeSystem();
					Start();
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Initialize"); 
			}
		}

		/// <summary>
		/// Event handler that is used to call all subscribers with the CellBalanceDiagnosticDataReceived event.
		/// </summary>
		/// <param name="e">The DiagnosticDataEventArgs object containing the event data.</param>
		public virtual void OnCellBalanceDiagnosticDataReceived(DiagnosticDataEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OnCellBalanceDiagnosticDataReceived");

			try
			{
				if (CellBalanceDiagnosticDataReceived != null)
				{
					CellBalanceDiagnosticDataReceived.Invoke(this, e);
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OnCellBalanceDiagnosticDataReceived");
			}
		}

		/// <summary>
		/// Reinitialize the manager; releasing and reacquiring the communications 
		/// object in the process.
		/// </summary>
		public void Reinitialize()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering Reinitialize"); 
			try
			{
				// Handlers are attached again because the Closing handler removed them from the
				// previous link; this assumes Closing ran first.
				m_indicator.ScaleCommunications.ReceivedPacket += ScaleCommunications_ReceivedPacket;
				m_indicator.ScaleCommunications.PacketError += ScaleCommunications_PacketError;
				m_indicator.ScaleCommunications.Closing += ScaleCommunications_Closing;

				// Cached serial and version numbers are cleared before InitializeSystem requests
				// them again, so old values from the previous link are not kept.
				m_serialNumber.Reinitialize();
				m_versionNumber.Reinitialize();
                InitializeSystem();
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Reinitialize"); 
			}
		}

		/// <summary>
		/// Start the weight on the display polling process.
		/// </summary>
		public void Start()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering Start"); 

			try
			{
				if (m_logger.IsWarnEnabled) m_logger.Warn("Starting iQube Polling");
				// Stopping first keeps only one timer alive, so calling Start twice does not
				// double the polling.
				Stop();
				// A due time of 0 makes the first poll run at once; later polls follow the update
				// rate from the settings, in milliseconds.
				m_weightRequestTimer = new System.Threading.Timer(
					this.WeightRequestTimerCB,
					null,
					0,
					(int)m_settings.VirtuiSettings.UpdateRate);
				if (m_logger.IsWarnEnabled) m_logger.Warn("Started iQube Polling");
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Start"); 
			}
		}

		/// <summary>
		/// Stop the weight on the display polling process.
		/// </summary>
		public void Stop()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering Stop"); 

			try
			{
				if (m_logger.IsWarnEnabled) m_logger.Warn("Stopping iQube Polling");
				if (m_weightRequestTimer != null)
				{
					// Disposing the timer stops new ticks, but a tick already running can still
					// finish, which is why the callback tolerates a disposed link.
					m_weightRequestTimer.Dispose();
					m_weightRequestTimer = null;
				}
				if (m_logger.IsWarnEnabled) m_logger.Warn("Stopped iQube Polling");
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting Stop"); 
			}
		}

		#endregion
	}
}
