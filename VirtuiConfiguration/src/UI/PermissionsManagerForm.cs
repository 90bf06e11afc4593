/*
 * Lists each resource from an XML user file, whose location comes from the security manager,
 * alongside its allowed roles, and lets the user change one resource's roles through a dialog
 * resolved from the Castle kernel. The constructor builds the controls, registers the form with
 * FormPosManager, keeps the kernel and file URL, wires the commands and only then loads the rows.
 * The Edit menu item, the toolbar button and a double-click all lead to EditRole, which updates
 * the row and saves the roles through a freshly resolved XMLLogonUserManager. The IDialog members
 * simply forward to the Form's own members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Castle.MicroKernel;
using log4net;
using EVTADOR.Windows.Forms;
using EVTADOR.Windows.Forms.CommandManagement;
using EVTADOR.Security;

namespace EVTADOR.VIRTUi.UI
{
	/// <summary>
	/// Form for managing the roles allowed for each resource.
	/// </summary>
	public class PermissionsManagerForm : System.Windows.Forms.Form, IPermissionsManagerForm, IDialog
	{
		private static readonly ILog m_logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Binds the "Exit" and "AllowedRoles" commands to their menu items and toolbar button.
		/// </summary>
		private EVTADOR.Windows.Forms.CommandManagement.CommandManager m_commandManager;
		/// <summary>
		/// Container used to resolve both the edit dialog and the user manager, with named
		/// parameters given on each call.
		/// </summary>
		private readonly IKernel m_kernel;
		/// <summary>
		/// Passed under the key "userFile" to the dialog and "userFileURL" to the user manager.
		/// </summary>
		private string m_userFileURL;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList24;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.ListView rolesList;
		private System.Windows.Forms.ColumnHeader resourceColumn;
		private System.Windows.Forms.ColumnHeader rolesColumn;
		private System.Windows.Forms.ImageList imageList16;
		private System.Windows.Forms.ToolBarButton editAllowedRolesButton;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuEdit;
		private System.Windows.Forms.MenuItem mnuAllowedRoles;

		public PermissionsManagerForm(IKernel kernel, ISecurityManager securityManager)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering PermissionsManagerForm");
			}

			try
			{
				// Must run first, because InitializeCommandManager binds menu items and a button
				// that are only created here.
				InitializeComponent();
				FormPosManager.GetInstance().RegisterForm(this);

				// Both fields are set before LoadRoles, which resolves the user manager from the
				// kernel using the URL.
				m_kernel = kernel;
				m_userFileURL = securityManager.UserFileURL;

				InitializeCommandManager();

				LoadRoles();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting PermissionsManagerForm");
				}
			}
		}

		#region IDialog Interface

		DialogResult IDialog.ShowDialog(IWin32Window parent)
		{
			return ShowDialog(parent);
		}

		void IDialog.Close()
		{
			Close();
		}

		void IDialog.Hide()
		{
			this.Hide();
		}

		void IDialog.Show()
		{
			base.Show();
		}

		bool IDialog.Visible
		{
			get
			{
				return this.Visible;
			}
			set
			{
				this.Visible = value;
			}
		}

		#endregion

		/// <summary>
		/// Event handler for allowed roles.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AllowedRolesHandler(object sender, CommandExecuteEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering AllowedRolesHandler");
			}

			try
			{
				EditRole();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting AllowedRolesHandler");
				}
			}
		}

		/// <summary>
		/// Update handler for allowed roles.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AllowedRolesUpdate(object sender, CommandUpdateEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering AllowedRolesUpdate");
			}

			try
			{
				// The command is enabled only while a row is selected; with MultiSelect off, that
				// means exactly one row.
				e.Command.Enabled = rolesList.SelectedItems.Count > 0;
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting AllowedRolesUpdate");
				}
			}
		}

		/// <summary>
		/// Show dialog for editing a role.
		/// </summary>
		private void EditRole()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering EditRole");
			}

			try
			{
				// Does nothing when no row is selected, for example after a double-click on empty
				// space.
				if (rolesList.SelectedItems.Count > 0)
				{
					ListViewItem item = rolesList.SelectedItems[0];
					// LoadRoles stores the resource ID in Tag, while the visible text is the
					// resource's display name.
					string resource = item.Tag.ToString();
					Hashtable namedParameters = new Hashtable();
					// Castle matches these keys by name against the component's constructor
					// arguments.
					namedParameters.Add("resourceID", resource);
					namedParameters.Add("userFile", m_userFileURL);

					IEditPermissionForm dialog = m_kernel.Resolve<IEditPermissionForm>(namedParameters);

					try
					{
						// On Cancel, neither the row nor the user file is changed.
						if (dialog.ShowDialog(this) == DialogResult.OK)
						{
							// For example, roles {"Admin","User"} are shown as "Admin,User".
							item.SubItems[1].Text = String.Join(",", dialog.AllowedRoles);	// Tag holds resource ID

							Hashtable namedParameters1 = new Hashtable();
							namedParameters1.Add("userFileURL", m_userFileURL);
							// Unlike LoadRoles, this call does not pass "cacheDocument".
							XMLLogonUserManager manager = m_kernel.Resolve<XMLLogonUserManager>(namedParameters1);
							manager.UpdateRolesForResource(resource, dialog.AllowedRoles);

						}
					}
					finally
					{
						// Hands the dialog back to the kernel whether it was confirmed, cancelled
						// or threw.
						m_kernel.ReleaseComponent(dialog);
					}
				}
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting EditRole");
				}
			}
		}

		/// <summary>
		/// Event handler for exit.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ExitHandler(object sender, CommandExecuteEventArgs e)
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering ExitHandler");
			}

			try
			{
				Close();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting ExitHandler");
				}
			}
		}

		private void InitializeCommandManager()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering InitializeCommandManager");
			}

			try
			{
				m_commandManager = new EVTADOR.Windows.Forms.CommandManagement.CommandManager();

				// Commands

				m_commandManager.Commands.Add(new Command("Exit", new Command.ExecuteEventHandler(ExitHandler), null));
				m_commandManager.Commands["Exit"].CommandInstances.Add(new object[] { mnuExit });

				// The update handler lets the command manager enable or disable the menu item and
				// the toolbar button together.
				m_commandManager.Commands.Add(new Command("AllowedRoles", 
					new Command.ExecuteEventHandler(AllowedRolesHandler),
					new Command.UpdateEventHandler(AllowedRolesUpdate)));
				m_commandManager.Commands["AllowedRoles"].CommandInstances.Add(new object[] { mnuAllowedRoles, editAllowedRolesButton });


			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting InitializeCommandManager");
				}
			}
		}

		private void LoadRoles()
		{
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering LoadRoles");
			}

			try
			{
				// BeginUpdate holds off repainting while rows are added, and EndUpdate redraws the
				// list once at the end.
				rolesList.BeginUpdate();
				// Clearing first keeps a repeated call from duplicating rows.
				rolesList.Items.Clear();

				Hashtable namedParameters = new Hashtable();
				namedParameters.Add("userFileURL", m_userFileURL);
				namedParameters.Add("cacheDocument", true);
				XMLLogonUserManager manager = m_kernel.Resolve<XMLLogonUserManager>(namedParameters);

				string[] resources = manager.GetResourceIDList().ToArray();

				foreach(string resource in resources)
				{
					string resourceName;
					// Returns the roles and passes the resource's display name back through the
					// out parameter.
					string[] roles = manager.GetRolesForResource(resource, out resourceName);

					// Uses image index 1 from imageList16, the list's small image list.
					ListViewItem item = new ListViewItem(resourceName, 1);
					item.SubItems.Add(String.Join(",", roles));
					item.Tag = resource;

					rolesList.Items.Add(item);
				}

				rolesList.EndUpdate();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting LoadRoles");
				}
			}
		}

		/// <summary>
		/// Double-clicking a row takes the same path as the menu item and the toolbar button.
		/// </summary>
		private void rolesList_DoubleClick(object sender, System.EventArgs e)
		{		
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info("Entering rolesList_DoubleClick");
			}

			try
			{
				EditRole();
			}
			finally
			{
				if (m_logger.IsInfoEnabled)
				{
					m_logger.Info("Exiting rolesList_DoubleClick");
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds the two image lists created in InitializeComponent.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PermissionsManagerForm));
			this.imageList24 = new System.Windows.Forms.ImageList(this.components);
			this.rolesList = new System.Windows.Forms.ListView();
			this.resourceColumn = new System.Windows.Forms.ColumnHeader();
			this.rolesColumn = new System.Windows.Forms.ColumnHeader();
			this.imageList16 = new System.Windows.Forms.ImageList(this.components);
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.mnuEdit = new System.Windows.Forms.MenuItem();
			this.mnuAllowedRoles = new System.Windows.Forms.MenuItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.editAllowedRolesButton = new System.Windows.Forms.ToolBarButton();
			this.SuspendLayout();
			// 
			// imageList24
			// 
			this.imageList24.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imageList24.ImageSize = new System.Drawing.Size(24, 24);
			this.imageList24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList24.ImageStream")));
			this.imageList24.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// rolesList
			// 
			this.rolesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.resourceColumn,
																						this.rolesColumn});
			this.rolesList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rolesList.FullRowSelect = true;
			this.rolesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.rolesList.Location = new System.Drawing.Point(0, 36);
			this.rolesList.MultiSelect = false;
			this.rolesList.Name = "rolesList";
			this.rolesList.Size = new System.Drawing.Size(496, 221);
			this.rolesList.SmallImageList = this.imageList16;
			this.rolesList.TabIndex = 1;
			this.rolesList.View = System.Windows.Forms.View.Details;
			this.rolesList.DoubleClick += new System.EventHandler(this.rolesList_DoubleClick);
			// 
			// resourceColumn
			// 
			this.resourceColumn.Text = "Resource";
			this.resourceColumn.Width = 250;
			// 
			// rolesColumn
			// 
			this.rolesColumn.Text = "Allowed Roles";
			this.rolesColumn.Width = 200;
			// 
			// imageList16
			// 
			this.imageList16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList16.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
			this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuFile,
																					 this.mnuEdit});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuExit});
			this.mnuFile.Text = "&File";
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 0;
			this.mnuExit.Text = "E&xit";
			// 
			// mnuEdit
			// 
			this.mnuEdit.Index = 1;
			this.mnuEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuAllowedRoles});
			this.mnuEdit.Text = "&Edit";
			// 
			// mnuAllowedRoles
			// 
			this.mnuAllowedRoles.Index = 0;
			this.mnuAllowedRoles.Text = "&Allowed Roles";
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.editAllowedRolesButton});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList24;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(496, 36);
			this.toolBar1.TabIndex = 2;
			this.toolBar1.TextAlign = System.Windows.Forms.ToolBarTextAlign.Right;
			// 
			// editAllowedRolesButton
			// 
			this.editAllowedRolesButton.ImageIndex = 0;
			this.editAllowedRolesButton.Text = "Edit Allowed Roles";
			this.editAllowedRolesButton.ToolTipText = "Edit Allowed Roles";
			// 
			// PermissionsManagerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(496, 257);
			this.Controls.Add(this.rolesList);
			this.Controls.Add(this.toolBar1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.Name = "PermissionsManagerForm";
			this.ShowInTaskbar = false;
			this.Text = "Permissions Manager";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
