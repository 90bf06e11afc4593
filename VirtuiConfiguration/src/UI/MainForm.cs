/*
 * Runs the main window: a navigation tree filled by MainNavigationController, a panel where the
 * chosen view loads, command menus, and a link status label. Selecting a tree item raises
 * NavigationItemClick with its id; the controller answers by calling CreateView and loading the
 * result. Scale views report calibration clicks back here, where the matching wizard is built. One
 * link object is opened on load, replaced when communication settings change, disposed on close,
 * and passed to wizards, monitors and senders. On idle, most commands are enabled only while a
 * user is logged in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Castle.MicroKernel;

using log4net;

using EVTADOR.Settings;
using EVTADOR.Windows.Forms;
using EVTADOR.Windows.Forms.Navigation;
using EVTADOR.Windows.Forms.Security;
using EVTADOR.VIRTUi.Communications;
using EVTADOR.VIRTUi.Settings;
using EVTADOR.VIRTUi.UI.Calibration;
using EVTADOR.VIRTUi.UI.Configuration;

namespace EVTADOR.VIRTUi.UI
{
	/// <summary>
	/// The main window: a navigation tree of the configuration views, the commands of the
	/// tool, and the link to the iQube that the views, wizards and monitors share.
	/// </summary>
	public class MainForm : Form, INavigationHost
	{
		#region standard template stuff

		private static readonly ILog m_logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region private declarations

		private readonly IKernel m_kernel;
		private readonly ISettingsManager m_settingsManager;
		private readonly ISecurityManager m_securityManager;
		private readonly ICommunicationsFactory m_communicationsFactory;
		private readonly ICommunicationsSettings m_communicationsSettings;
		private readonly ICalibrationSettings m_calibrationSettings;
		private readonly IiQubeErrorLoggingSettings m_loggingSettings;
		private readonly MainNavigationController m_navigation;
		/// <summary>
		/// Replaced by OpenCommunications and set to null by CloseCommunications. It can be null or
		/// unopened, for example after the factory or Open throws.
		/// </summary>
		private IIndicatorCommunications m_communications;
		private TreeView navigationTree;
		private Panel childPanel;
		private MenuStrip mainMenu;
		private StatusStrip statusBar;
		private ToolStripStatusLabel linkStatus;
		private ToolStripMenuItem logOnItem, logOffItem;
		/// <summary>
		/// Commands the idle handler enables only while logged in. Log on, log off and Exit are not
		/// in this list.
		/// </summary>
		private ToolStripMenuItem[] m_loggedOnItems;

		#endregion

		#region constructors

		public MainForm(IKernel kernel, ISettingsManager settingsManager, ISecurityManager securityManager,
			ICommunicationsFactory communicationsFactory, ICommunicationsSettings communicationsSettings,
			ICalibrationSettings calibrationSettings, IiQubeErrorLoggingSettings loggingSettings)
		{
			m_kernel = kernel;
			m_settingsManager = settingsManager;
			m_securityManager = securityManager;
			m_communicationsFactory = communicationsFactory;
			m_communicationsSettings = communicationsSettings;
			m_calibrationSettings = calibrationSettings;
			m_loggingSettings = loggingSettings;

			InitializeComponent();

			// Created after InitializeComponent, because Initialize is given childPanel and the
			// tree must already exist.
			m_navigation = new MainNavigationController(this);
			m_navigation.Initialize(this, childPanel);
			// A settings change reloads the visible view's data. A communications settings change
			// disposes the link and opens a new one.
			m_settingsManager.SettingsChanged += delegate { RefreshCurrentView(); };
			m_communicationsSettings.CommSettingsChanged += delegate { OpenCommunications(); };
			// Menu states are refreshed whenever the message loop goes idle. Application.Idle is
			// static, so OnFormClosed removes this handler.
			Application.Idle += OnApplicationIdle;
		}

		#endregion

		#region properties

		/// <summary>
		/// The link to the iQube; null or closed when the box can't be reached.
		/// </summary>
		public IIndicatorCommunications Communications
		{
			get { return m_communications; }
		}

		#endregion

		#region INavigationHost

		public event NavigationItemClickEventHandler NavigationItemClick;

		public INavigationGroup AddGroup(int id, string text, Image icon)
		{
			TreeNavigationGroup group = new TreeNavigationGroup();
			group.ID = id;
			group.Text = text;
			// Group and item objects are tree nodes themselves, which lets AddItem and the Remove
			// methods cast them back to TreeNode.
			navigationTree.Nodes.Add(group);
			return group;
		}

		public INavigationItem AddItem(int id, string text, Image icon, INavigationGroup parentGroup)
		{
			TreeNavigationItem item = new TreeNavigationItem();
			item.ID = id;
			item.Text = text;
			((TreeNode)parentGroup).Nodes.Add(item);
			return item;
		}

		public void RemoveItem(INavigationItem item)
		{
			((TreeNode)item).Remove();
		}

		public void RemoveGroup(INavigationGroup group)
		{
			((TreeNode)group).Remove();
		}

		public void RemoveAll()
		{
			navigationTree.Nodes.Clear();
		}

		public void ExpandAll()
		{
			navigationTree.ExpandAll();
		}

		public void CollapseAll()
		{
			navigationTree.CollapseAll();
		}

		#endregion

		#region overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SplashScreenController.Hide();
			// App has stopped the service's link before this form runs, so the port is free.
			OpenCommunications();
			// Loads the General view directly, without selecting a tree node.
			m_navigation.NavigateToInitialView();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Yes saves and then closes, No closes without saving, and Cancel keeps the form open.
			if (m_settingsManager.IsDirty)
			{
				DialogResult answer = MessageBox.Show(this, "The settings have changed. Save them before exiting?",
					Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (answer == DialogResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
				if (answer == DialogResult.Yes)
				{
					m_settingsManager.Save();
				}
			}
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			Application.Idle -= OnApplicationIdle;
			CloseCommunications();
			base.OnFormClosed(e);
		}

		#endregion

		#region communications

		private void OpenCommunications()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering OpenCommunications");
			try
			{
				// Disposes any previous link first, so reopening with new settings never leaves
				// the old one alive.
				CloseCommunications();
				m_communications = m_communicationsFactory.GetCommunications();
				// If GetCommunications or Open throws, the error is only logged. The finally block
				// then shows "not connected", whether the field is null or holds an unopened link.
				m_communications.Open();
			}
			catch (Exception ex)
			{
				m_logger.Error("Unable to open the link to the iQube", ex);
			}
			finally
			{
				linkStatus.Text = IsLinkOpen ? "iQube connected" : "iQube not connected";
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting OpenCommunications");
			}
		}

		private void CloseCommunications()
		{
			if (m_communications != null)
			{
				m_communications.Dispose();
				m_communications = null;
			}
		}

		private bool IsLinkOpen
		{
			// The null check lets callers such as the enable handler and
			// ShowCommunicationsSettings ask before any link exists.
			get { return m_communications != null && m_communications.IsOpen; }
		}

		#endregion

		#region views

		private void RefreshCurrentView()
		{
			// Views that do not implement IConfigurationControl are left as they are.
			IConfigurationControl view = m_navigation.CurrentChild as IConfigurationControl;
			if (view != null)
			{
				view.RefreshData();
			}
		}

		private void navigationTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TreeNavigationItem item = e.Node as TreeNavigationItem;
			// Group nodes are not TreeNavigationItem, so selecting one raises no event.
			if (item != null && NavigationItemClick != null)
			{
				NavigationItemClick(this, new NavigationItemEventArgs(item.ID, item.Text));
			}
		}

		/// <summary>
		/// Creates the configuration view of a navigation item and hooks the scale view's
		/// calibration events.
		/// </summary>
		internal Control CreateView(int id)
		{
			// The id is the view's position in Views, which BuildNavigation also uses as the item
			// id; for example, id 2 builds CellsControl. Scale, and any id outside the listed
			// cases, falls to default and builds a ScaleControl.
			switch ((MainNavigationController.Views)id)
			{
				case MainNavigationController.Views.General: return new GeneralControl(m_settingsManager);
				case MainNavigationController.Views.MasterSlave: return new MasterSlaveControl(m_settingsManager);
				case MainNavigationController.Views.Cells: return new CellsControl(m_settingsManager);
				case MainNavigationController.Views.LoadCellAssignment: return new LoadCellAssignmentControl(m_settingsManager);
				case MainNavigationController.Views.Setpoints: return new SetpointsControl(m_settingsManager);
				case MainNavigationController.Views.DigitalInput: return new DigitalInputControl(m_settingsManager);
				case MainNavigationController.Views.Diagnostics: return new DiagnosticsControl(m_settingsManager);
				default:
					ScaleControl scaleControl = new ScaleControl(m_settingsManager);
					scaleControl.CalibrateClicked += scaleControl_CalibrateClicked;
					scaleControl.TemporaryZeroCalibrationClicked += scaleControl_TemporaryZeroCalibrationClicked;
					scaleControl.TheoreticalCalibrationClicked += scaleControl_TheoreticalCalibrationClicked;
					scaleControl.EnableCalibration += scaleControl_EnableCalibration;
					return scaleControl;
			}
		}

		#endregion

		#region calibration

		private void scaleControl_CalibrateClicked(object sender, CalibrateClickedEventArgs e)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering scaleControl_CalibrateClicked");
			try
			{
				// ScaleNumber is 1-based, so scale 1 reads index 0.
				ScaleSettings scale = m_settingsManager.ScaleSettings[e.ScaleNumber - 1];
				Form wizard;
				// Calmatch and SectionMatch are checked before the cell count. Otherwise exactly
				// one assigned cell opens FactoryCalibrationWizard, and any other count opens
				// MultiCalibrationWizard. Example: a Calmatch scale with one cell still opens
				// CalMatchCalibrationWizard.
				if (scale.CalType == CalibrationType.Calmatch)
				{
					wizard = new CalMatchCalibrationWizard(m_calibrationSettings, m_securityManager, m_communications, m_settingsManager, e.ScaleNumber);
				}
				else if (scale.CalType == CalibrationType.SectionMatch)
				{
					wizard = new SectionCalibrationWizard(m_calibrationSettings, m_securityManager, m_communications, m_settingsManager, e.ScaleNumber);
				}
				else if (scale.AssignedCells.Count == 1)
				{
					wizard = new FactoryCalibrationWizard(m_calibrationSettings, m_securityManager, m_communications, e.ScaleNumber);
				}
				else
				{
					wizard = new MultiCalibrationWizard(m_calibrationSettings, m_securityManager, m_communications, m_settingsManager, e.ScaleNumber);
				}
				// ShowModal disposes the wizard when its dialog returns.
				ShowModal(wizard);
			}
			finally
			{
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting scaleControl_CalibrateClicked");
			}
		}

		private void scaleControl_TemporaryZeroCalibrationClicked(object sender, CalibrateClickedEventArgs e)
		{
			ShowModal(new TemporaryZeroCalibrationWizard(m_calibrationSettings, m_securityManager, m_communications, e.ScaleNumber));
		}

		private void scaleControl_TheoreticalCalibrationClicked(object sender, CalibrateClickedEventArgs e)
		{
			// Sends the stored calibration values only.
			SendConfiguration(false, false, true, false);
		}

		private void scaleControl_EnableCalibration(object sender, EnablableCalibrationButtonEventArgs e)
		{
			// Calibration buttons are enabled only when a user is logged in and the link is open.
			e.EnableCalibration = m_securityManager.IsLoggedIn && IsLinkOpen;
		}

		#endregion

		#region commands

		private void OnApplicationIdle(object sender, EventArgs e)
		{
			bool loggedOn = m_securityManager.IsLoggedIn;
			logOnItem.Enabled = !loggedOn;
			logOffItem.Enabled = loggedOn;
			foreach (ToolStripMenuItem item in m_loggedOnItems)
			{
				item.Enabled = loggedOn;
			}
		}

		private void ShowModal(Form form)
		{
			// The form is disposed when the dialog returns, so each caller passes a new instance.
			using (form)
			{
				form.ShowDialog(this);
			}
		}

		private void ShowComponent(IDialog dialog)
		{
			try
			{
				dialog.ShowDialog(this);
			}
			finally
			{
				// Container components are released through the kernel rather than disposed here,
				// even if ShowDialog throws.
				m_kernel.ReleaseComponent(dialog);
			}
		}

		private void SendConfiguration(bool includeStandard, bool includeDiagnostics, bool includeCalibration, bool includeSetpoints)
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering SendConfiguration");
			UploadProgress progress = new UploadProgress();
			try
			{
				progress.Message = "Sending the configuration to the iQube...";
				// Showing modelessly and then pumping messages lets the progress window paint
				// before Send blocks the UI thread.
				progress.Show(this);
				Application.DoEvents();
				ConfigurationSender sender = new ConfigurationSender(m_communications, m_settingsManager, m_communicationsSettings);
				// Both outcomes end in a message box. An exception skips it and goes straight to
				// the finally block.
				bool sent = sender.Send(includeStandard, includeDiagnostics, includeCalibration, includeSetpoints);
				progress.Close();
				MessageBox.Show(this, sent ? "The configuration was sent to the iQube." : "The iQube did not accept the configuration.",
					Application.ProductName, MessageBoxButtons.OK, sent ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
			}
			finally
			{
				// Disposing here also covers the case where Send throws before Close is reached.
				progress.Dispose();
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting SendConfiguration");
			}
		}

		private void GetConfiguration()
		{
			if (m_logger.IsInfoEnabled) m_logger.Info("Entering GetConfiguration");
			UploadProgress progress = new UploadProgress();
			try
			{
				progress.Message = "Reading the configuration from the iQube...";
				progress.Show(this);
				ConfigurationGetter getter = new ConfigurationGetter(m_communications, m_settingsManager, m_communicationsSettings);
				// Each progress report updates the text and pumps messages so the window repaints
				// while reading.
				getter.UploadProgress += delegate(object s, UploadProgressEventArgs e)
				{
					progress.Message = e.Message;
					Application.DoEvents();
				};
				getter.GetFromiQube();
				// Only the visible view is refreshed to show what was read.
				RefreshCurrentView();
			}
			finally
			{
				progress.Close();
				progress.Dispose();
				if (m_logger.IsInfoEnabled) m_logger.Info("Exiting GetConfiguration");
			}
		}

		private void ExportSettings()
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "Settings (*.xml)|*.xml";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// A cancelled dialog exports nothing. The chosen path becomes an XmlSettings
					// store under the product name.
					m_settingsManager.Export(new XmlSettings(Application.ProductName, dialog.FileName));
				}
			}
		}

		private void ImportSettings()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Settings (*.xml)|*.xml";
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// The visible view is refreshed afterwards so it shows the imported values.
					m_settingsManager.Import(new XmlSettings(Application.ProductName, dialog.FileName));
					RefreshCurrentView();
				}
			}
		}

		private void ShowUsers()
		{
			using (GenericXMLUserManagerForm users = new GenericXMLUserManagerForm(m_securityManager.UserFileURL, new VirtuiRoles()))
			{
				// Setting role permissions opens the container's permissions form, which
				// ShowComponent releases when it closes.
				users.SetRolePermissions += delegate { ShowComponent(m_kernel.Resolve<IPermissionsManagerForm>()); };
				users.ShowDialog(this);
			}
		}

		private void ShowCommunicationsSettings()
		{
			// The && means IsInSetupMode is read only when the link is open; otherwise false is
			// passed.
			ShowModal(new CommunicationsSettingsForm(m_communicationsSettings, m_securityManager, IsLinkOpen && m_communications.IsInSetupMode));
		}

		#endregion

		#region InitializeComponent

		private ToolStripMenuItem AddCommand(ToolStripMenuItem menu, string text, EventHandler handler)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text, null, handler);
			menu.DropDownItems.Add(item);
			return item;
		}

		private void InitializeComponent()
		{
			navigationTree = new TreeView();
			childPanel = new Panel();
			mainMenu = new MenuStrip();
			statusBar = new StatusStrip();
			linkStatus = new ToolStripStatusLabel();

			ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
			ToolStripMenuItem deviceMenu = new ToolStripMenuItem("&iQube");
			ToolStripMenuItem toolsMenu = new ToolStripMenuItem("&Tools");
			mainMenu.Items.AddRange(new ToolStripItem[] { fileMenu, deviceMenu, toolsMenu });

			logOnItem = AddCommand(fileMenu, "Log &On...", delegate { m_securityManager.PerformLogon(this); });
			logOffItem = AddCommand(fileMenu, "Log O&ff", delegate { m_securityManager.PerformLogoff(); });
			m_loggedOnItems = new ToolStripMenuItem[]
			{
				AddCommand(fileMenu, "&Save Settings", delegate { m_settingsManager.Save(); }),
				AddCommand(fileMenu, "Load &Defaults", delegate { m_settingsManager.LoadDefaults(); RefreshCurrentView(); }),
				AddCommand(fileMenu, "&Export Settings...", delegate { ExportSettings(); }),
				AddCommand(fileMenu, "&Import Settings...", delegate { ImportSettings(); }),
				AddCommand(deviceMenu, "&Send Configuration", delegate { SendConfiguration(true, true, false, true); }),
				AddCommand(deviceMenu, "&Get Configuration", delegate { GetConfiguration(); }),
				AddCommand(deviceMenu, "Cell &Monitor", delegate { ShowModal(new CellMonitorForm(m_settingsManager, m_communications)); }),
				AddCommand(deviceMenu, "&Diagnostics Monitor", delegate { ShowModal(new DiagnosticMonitorForm(m_communications)); }),
				AddCommand(deviceMenu, "Cell &Emulation", delegate { ShowModal(new CellEmulationForm(m_settingsManager, m_communications)); }),
				AddCommand(toolsMenu, "&Communications...", delegate { ShowCommunicationsSettings(); }),
				AddCommand(toolsMenu, "&Error Notification...", delegate { ShowModal(new ErrorNotificationConfigurationForm(m_loggingSettings)); }),
				AddCommand(toolsMenu, "&Next Calibration...", delegate { ShowModal(new NextCalibrationConfigurationForm(m_calibrationSettings, m_securityManager)); }),
				AddCommand(toolsMenu, "&Users...", delegate { ShowUsers(); }),
				AddCommand(toolsMenu, "&Permissions...", delegate { ShowComponent(m_kernel.Resolve<IPermissionsManagerForm>()); }),
				AddCommand(toolsMenu, "&Audit Trail...", delegate { ShowComponent(m_kernel.Resolve<IAuditTrailViewerForm>()); })
			};
			fileMenu.DropDownItems.Add(new ToolStripSeparator());
			AddCommand(fileMenu, "E&xit", delegate { Close(); });

			navigationTree.Dock = DockStyle.Left;
			navigationTree.Width = 200;
			navigationTree.HideSelection = false;
			navigationTree.AfterSelect += navigationTree_AfterSelect;
			childPanel.Dock = DockStyle.Fill;
			statusBar.Items.Add(linkStatus);

			Controls.Add(childPanel);
			Controls.Add(navigationTree);
			Controls.Add(mainMenu);
			Controls.Add(statusBar);
			MainMenuStrip = mainMenu;
			ClientSize = new Size(900, 640);
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Virtui Configuration";
		}

		#endregion
	}

	/// <summary>
	/// Fills the main window's tree with the configuration views and loads the one clicked.
	/// </summary>
	internal class MainNavigationController : NavigationControllerBase
	{
		/// <summary>
		/// Each member's number is its index in m_titles and the id of its navigation item. Adding
		/// a view means keeping the enum, m_titles and CreateView in step.
		/// </summary>
		internal enum Views { General, MasterSlave, Cells, LoadCellAssignment, Scale, Setpoints, DigitalInput, Diagnostics }

		/// <summary>
		/// Titles are indexed by Views; for example, index 1, MasterSlave, shows as "Device
		/// Configuration".
		/// </summary>
		private static readonly string[] m_titles = { "Other Settings", "Device Configuration", "Load Cells",
			"Load Cell Assignment", "Scales", "Setpoints", "Digital I/O", "Diagnostics" };

		private readonly MainForm m_mainForm;

		public MainNavigationController(MainForm mainForm)
		{
			m_mainForm = mainForm;
			// Each click builds a fresh view through CreateView and loads it into the host's
			// panel.
			NavigationItemClick += delegate(object sender, NavigationItemEventArgs e) { LoadChild(m_mainForm.CreateView(e.ID)); };
		}

		protected override void BuildNavigation()
		{
			// All items go under one group with id 0. Item ids are their index in m_titles, so
			// item 0 also has id 0, but only item nodes raise clicks.
			INavigationGroup group = Host.AddGroup(0, "Configuration", null);
			for (int view = 0; view < m_titles.Length; view++)
			{
				Host.AddItem(view, m_titles[view], null, group);
			}
			Host.ExpandAll();
		}

		protected override void RemoveNavigation()
		{
			Host.RemoveAll();
		}

		public override void NavigateToInitialView()
		{
			// Loads the General view without going through the tree.
			LoadChild(m_mainForm.CreateView((int)Views.General));
		}
	}
}
