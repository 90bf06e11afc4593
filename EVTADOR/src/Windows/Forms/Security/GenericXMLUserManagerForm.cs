/*
 * Shows the users stored in an XML file and lets the operator add users, change their roles or
 * password and remove them, writing each change through a new XMLLogonUserManager for that file.
 * The constructor builds the controls, then binds named commands to menu items, toolbar buttons
 * and the context menu; update handlers enable those commands from m_userFile and the details list
 * selection. LoadUsers turns each user element into a tree node tagged with a UserData, and
 * selecting a tree node fills the details list from those tags. Edit, remove and change password
 * act on the selected list item, while setting role permissions only raises the SetRolePermissions
 * event for a subscriber.
 */
namespace EVTADOR.Windows.Forms.Security 
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using EVTADOR.Security;
	using EVTADOR.Support;
	using EVTADOR.Windows.Forms.CommandManagement;

	/// <summary>
	/// Simple User Manager Form that uses the XMLLogonUserManager.
	/// </summary>
	public class GenericXMLUserManagerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem menuItem2;

		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MenuItem mnuAddUser;
		private System.Windows.Forms.MenuItem mnuEditUser;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem mnuRemoveUser;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem mnuSetPermissions;
		private System.Windows.Forms.StatusBar sbStatusBar;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		/// <summary>
		/// Path of the XML user file. An empty string means no file is chosen, which turns off the
		/// add, edit, remove and change-password commands through their update handlers.
		/// </summary>
		private string m_userFile;
		/// <summary>
		/// Roles handed to the edit dialog as the ones that can be assigned. The parameterless
		/// constructor leaves it null.
		/// </summary>
		private EVTADOR.Security.Roles m_roles;
		/// <summary>
		/// Created in every constructor through InitializeCommandManager and disposed in Dispose.
		/// </summary>
		private CommandManager m_commandManager;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolBarButton addUserToolbarButton;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.MenuItem mnuFileSep;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel3;
		private TileLabel tileLabel1;
		private TileLabel tileLabel2;
		private System.Windows.Forms.MenuItem mnuSelectUserFile;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton editUserToolbarButton;
		private System.Windows.Forms.ToolBarButton deleteUserToolbarButton;
		private System.Windows.Forms.ToolBarButton setPermissionsToolbarButton;
		private System.Windows.Forms.ImageList imageList16;
		private System.Windows.Forms.TreeView userTree;
		private System.Windows.Forms.ListView userDetails;
		private System.Windows.Forms.ColumnHeader nameColumn;
		private System.Windows.Forms.ColumnHeader rolesColumn;
		private System.Windows.Forms.ContextMenu detailsContextMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuContextChangePassword;
		private System.Windows.Forms.MenuItem mnuContextEditUser;

		#region Public Methods

		/// <summary>
		/// Construct The User Manager
		/// </summary>
		public GenericXMLUserManagerForm()
		{
			// Must run before InitializeCommandManager, because the command bindings refer to the
			// menu items and buttons created here.
			InitializeComponent();

			// Starts as empty rather than null so the Length checks in the update handlers can run
			// before any file is chosen.
			m_userFile = string.Empty;

			InitializeCommandManager();
		}

		/// <summary>
		/// Construct The User Manager
		/// </summary>
		/// <param name="userFile">The User File to Load</param>
		/// <param name="roles">The roles that can be assigned</param>
		public GenericXMLUserManagerForm(string userFile, Roles roles) : this() 
		{
			// Make sure we got a file

			if((userFile == null) || (userFile == string.Empty))
			{
				throw new ArgumentNullException( "userFile can not be empty");
			}
			
			// Set global roles configurtion

			if(roles == null)
			{
				// A missing roles argument becomes an empty Roles, so the edit dialog gets an
				// object here.
				m_roles = new Roles();
			}
			else
			{
				m_roles = roles;
			}

			// Hide File Menu Items

			mnuSelectUserFile.Visible = false;
			// The caller fixes the file, so choosing another one is hidden, along with its
			// separator, leaving only Exit under File.
			mnuFileSep.Visible = false;

			// Save The user file name

			m_userFile = userFile;

			// And load the users

			LoadUsers();
		}

		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GenericXMLUserManagerForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuSelectUserFile = new System.Windows.Forms.MenuItem();
			this.mnuFileSep = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.mnuAddUser = new System.Windows.Forms.MenuItem();
			this.mnuEditUser = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.mnuRemoveUser = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuSetPermissions = new System.Windows.Forms.MenuItem();
			this.sbStatusBar = new System.Windows.Forms.StatusBar();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.addUserToolbarButton = new System.Windows.Forms.ToolBarButton();
			this.editUserToolbarButton = new System.Windows.Forms.ToolBarButton();
			this.deleteUserToolbarButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.setPermissionsToolbarButton = new System.Windows.Forms.ToolBarButton();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.userDetails = new System.Windows.Forms.ListView();
			this.nameColumn = new System.Windows.Forms.ColumnHeader();
			this.rolesColumn = new System.Windows.Forms.ColumnHeader();
			this.imageList16 = new System.Windows.Forms.ImageList(this.components);
			this.tileLabel2 = new TileLabel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel2 = new System.Windows.Forms.Panel();
			this.userTree = new System.Windows.Forms.TreeView();
			this.tileLabel1 = new TileLabel();
			this.detailsContextMenu = new System.Windows.Forms.ContextMenu();
			this.mnuContextChangePassword = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuContextEditUser = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuFile,
																					  this.menuItem2});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuSelectUserFile,
																					this.mnuFileSep,
																					this.mnuExit});
			this.mnuFile.Text = "&File";
			// 
			// mnuSelectUserFile
			// 
			this.mnuSelectUserFile.Index = 0;
			this.mnuSelectUserFile.Text = "&Select User File";
			// 
			// mnuFileSep
			// 
			this.mnuFileSep.Index = 1;
			this.mnuFileSep.Text = "-";
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 2;
			this.mnuExit.Text = "E&xit";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuAddUser,
																					  this.mnuEditUser,
																					  this.menuItem7,
																					  this.mnuRemoveUser,
																					  this.menuItem8,
																					  this.mnuSetPermissions});
			this.menuItem2.Text = "&Edit";
			// 
			// mnuAddUser
			// 
			this.mnuAddUser.Index = 0;
			this.mnuAddUser.Text = "&Add User...";
			// 
			// mnuEditUser
			// 
			this.mnuEditUser.Index = 1;
			this.mnuEditUser.Text = "&Edit User...";
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 2;
			this.menuItem7.Text = "-";
			// 
			// mnuRemoveUser
			// 
			this.mnuRemoveUser.Index = 3;
			this.mnuRemoveUser.Text = "&Remove User";
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 4;
			this.menuItem8.Text = "-";
			// 
			// mnuSetPermissions
			// 
			this.mnuSetPermissions.Index = 5;
			this.mnuSetPermissions.Text = "&Set Role Permissions...";
			// 
			// sbStatusBar
			// 
			this.sbStatusBar.Location = new System.Drawing.Point(0, 323);
			this.sbStatusBar.Name = "sbStatusBar";
			this.sbStatusBar.Size = new System.Drawing.Size(576, 22);
			this.sbStatusBar.TabIndex = 0;
			this.sbStatusBar.Text = "Ready";
			// 
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.addUserToolbarButton,
																					   this.editUserToolbarButton,
																					   this.deleteUserToolbarButton,
																					   this.toolBarButton4,
																					   this.setPermissionsToolbarButton});
			this.toolBar.DropDownArrows = true;
			this.toolBar.ImageList = this.imageList;
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.ShowToolTips = true;
			this.toolBar.Size = new System.Drawing.Size(576, 36);
			this.toolBar.TabIndex = 1;
			this.toolBar.Wrappable = false;
			// 
			// addUserToolbarButton
			// 
			this.addUserToolbarButton.ImageIndex = 0;
			this.addUserToolbarButton.ToolTipText = "Add User";
			// 
			// editUserToolbarButton
			// 
			this.editUserToolbarButton.ImageIndex = 1;
			this.editUserToolbarButton.ToolTipText = "Edit User";
			// 
			// deleteUserToolbarButton
			// 
			this.deleteUserToolbarButton.ImageIndex = 2;
			this.deleteUserToolbarButton.ToolTipText = "Delete User";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// setPermissionsToolbarButton
			// 
			this.setPermissionsToolbarButton.ImageIndex = 3;
			this.setPermissionsToolbarButton.ToolTipText = "Set Role Permissions";
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(24, 24);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.DockPadding.All = 1;
			this.panel1.Location = new System.Drawing.Point(0, 36);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(576, 287);
			this.panel1.TabIndex = 2;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.userDetails);
			this.panel3.Controls.Add(this.tileLabel2);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(206, 1);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(369, 285);
			this.panel3.TabIndex = 2;
			// 
			// userDetails
			// 
			this.userDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.nameColumn,
																						  this.rolesColumn});
			this.userDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.userDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.userDetails.Location = new System.Drawing.Point(0, 24);
			this.userDetails.MultiSelect = false;
			this.userDetails.Name = "userDetails";
			this.userDetails.Size = new System.Drawing.Size(369, 261);
			this.userDetails.SmallImageList = this.imageList16;
			this.userDetails.TabIndex = 2;
			this.userDetails.View = System.Windows.Forms.View.Details;
			this.userDetails.SelectedIndexChanged += new System.EventHandler(this.userDetails_SelectedIndexChanged);
			// 
			// nameColumn
			// 
			this.nameColumn.Text = "Name";
			this.nameColumn.Width = 161;
			// 
			// rolesColumn
			// 
			this.rolesColumn.Text = "Roles";
			this.rolesColumn.Width = 164;
			// 
			// imageList16
			// 
			this.imageList16.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
			this.imageList16.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// tileLabel2
			// 
			this.tileLabel2.BorderColor = System.Drawing.SystemColors.Highlight;
			this.tileLabel2.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.tileLabel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.tileLabel2.EnableGradient = true;
			this.tileLabel2.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tileLabel2.ForeColor = System.Drawing.Color.White;
			this.tileLabel2.LeftColor = System.Drawing.SystemColors.InactiveCaption;
			this.tileLabel2.Location = new System.Drawing.Point(0, 0);
			this.tileLabel2.Name = "tileLabel2";
			this.tileLabel2.RightColor = System.Drawing.SystemColors.ActiveCaption;
			this.tileLabel2.Size = new System.Drawing.Size(369, 24);
			this.tileLabel2.TabIndex = 3;
			this.tileLabel2.Text = "Details";
			this.tileLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tileLabel2.UseMnemonic = false;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(200, 1);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(6, 285);
			this.splitter1.TabIndex = 1;
			this.splitter1.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.userTree);
			this.panel2.Controls.Add(this.tileLabel1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel2.Location = new System.Drawing.Point(1, 1);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(199, 285);
			this.panel2.TabIndex = 0;
			// 
			// userTree
			// 
			this.userTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.userTree.ImageList = this.imageList16;
			this.userTree.Location = new System.Drawing.Point(0, 24);
			this.userTree.Name = "userTree";
			this.userTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																				 new System.Windows.Forms.TreeNode("Users", 0, 0)});
			this.userTree.Scrollable = false;
			this.userTree.ShowRootLines = false;
			this.userTree.Size = new System.Drawing.Size(199, 261);
			this.userTree.TabIndex = 1;
			this.userTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.userTree_AfterSelect);
			// 
			// tileLabel1
			// 
			this.tileLabel1.BorderColor = System.Drawing.SystemColors.Highlight;
			this.tileLabel1.Direction = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.tileLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tileLabel1.EnableGradient = true;
			this.tileLabel1.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tileLabel1.ForeColor = System.Drawing.Color.White;
			this.tileLabel1.LeftColor = System.Drawing.SystemColors.InactiveCaption;
			this.tileLabel1.Location = new System.Drawing.Point(0, 0);
			this.tileLabel1.Name = "tileLabel1";
			this.tileLabel1.RightColor = System.Drawing.SystemColors.ActiveCaption;
			this.tileLabel1.Size = new System.Drawing.Size(199, 24);
			this.tileLabel1.TabIndex = 2;
			this.tileLabel1.Text = "Users";
			this.tileLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tileLabel1.UseMnemonic = false;
			// 
			// detailsContextMenu
			// 
			this.detailsContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.mnuContextChangePassword,
																								this.menuItem1,
																								this.mnuContextEditUser});
			// 
			// mnuContextChangePassword
			// 
			this.mnuContextChangePassword.Index = 0;
			this.mnuContextChangePassword.Text = "Change &Password...";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// mnuContextEditUser
			// 
			this.mnuContextEditUser.Index = 2;
			this.mnuContextEditUser.Text = "&Edit User...";
			// 
			// GenericXMLUserManagerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(576, 345);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.sbStatusBar);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "GenericXMLUserManagerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "User Manager";
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The command manager is disposed before the designer components.
				m_commandManager.Dispose();
				
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Command Initialization

		/// <summary>
		/// Initializes the Command Manager
		/// </summary>
		private void InitializeCommandManager()
		{
			// Each command pairs a name with an execute handler and an optional update handler;
			// Exit, SelectUserFile and SetPermissions pass null for the update handler.
			m_commandManager = new CommandManager();
			
			// Build the Commands

			m_commandManager.Commands.Add(new Command("Exit", new Command.ExecuteEventHandler(FileExitCommand), null));
			m_commandManager.Commands.Add(new Command("SelectUserFile", new Command.ExecuteEventHandler(SelectUserFileCommand), null));
			m_commandManager.Commands.Add(new Command("AddUser", new Command.ExecuteEventHandler(AddUserCommand), new Command.UpdateEventHandler(AddUserUpdate)));
			m_commandManager.Commands.Add(new Command("EditUser", new Command.ExecuteEventHandler(EditUserCommand), new Command.UpdateEventHandler(EditUserUpdate)));
			m_commandManager.Commands.Add(new Command("RemoveUser", new Command.ExecuteEventHandler(RemoveUserCommand), new Command.UpdateEventHandler(RemoveUserUpdate)));
			m_commandManager.Commands.Add(new Command("SetPermissions", new Command.ExecuteEventHandler(SetPermissionsCommand), null));
			m_commandManager.Commands.Add(new Command("ChangePassword", new Command.ExecuteEventHandler(ChangePasswordCommand), new Command.UpdateEventHandler(ChangePasswordUpdate)));
			
			// Bind the commands

			m_commandManager.Commands["Exit"].CommandInstances.Add(new object[]{ mnuExit });
			m_commandManager.Commands["SelectUserFile"].CommandInstances.Add(new object[]{ mnuSelectUserFile });
			// Each array lists every control tied to one command, so for example EditUser is
			// reached from the Edit menu, the toolbar and the details context menu.
			m_commandManager.Commands["AddUser"].CommandInstances.Add(new object[]{ mnuAddUser, addUserToolbarButton });
			m_commandManager.Commands["EditUser"].CommandInstances.Add(new object[]{ mnuEditUser, editUserToolbarButton, mnuContextEditUser });
			m_commandManager.Commands["RemoveUser"].CommandInstances.Add(new object[]{ mnuRemoveUser, deleteUserToolbarButton });
			m_commandManager.Commands["SetPermissions"].CommandInstances.Add(new object[]{ mnuSetPermissions, setPermissionsToolbarButton });
			m_commandManager.Commands["ChangePassword"].CommandInstances.Add(new object[]{ mnuContextChangePassword });
		}

		#endregion

		#region Roles, Users and Permissions

		/// <summary>
		/// Loads the user detail information. 
		/// </summary>
		private void LoadUsers()
		{
			// If the file does not exist, the document stays empty, SelectNodes finds nothing and
			// the else branch shows an empty tree.
			System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
			
			// A file that does not exist yet has no users; adding one creates it.
			if(System.IO.File.Exists(m_userFile))
				xd.Load(m_userFile);

			// The pattern matches user elements at any depth of the document.
			System.Xml.XmlNodeList nodes = xd.SelectNodes("//user");
			
			// When the file has no users the tree is reset to an empty root and the details
			// list is cleared.
			if((nodes != null) && (nodes.Count > 0))
			{
				userTree.BeginUpdate();

				// The tree is rebuilt from scratch on each load. The new root has no Tag, and
				// userTree_AfterSelect relies on that to recognise it.
				userTree.Nodes.Clear();
				userTree.Nodes.Add(new TreeNode("Users", 0 ,0));

				foreach(System.Xml.XmlNode userNode in nodes)
				{
					System.Xml.XmlElement xe = userNode as System.Xml.XmlElement;

					if(xe != null)
					{
						UserData ud = null;

						try
						{
							// A missing name or roles attribute throws, leaving ud null, so
							// AddUserToTree skips that element. Split does not trim: roles="Admin,
							// Guest" gives "Admin" and " Guest".
							ud = new UserData(xe.Attributes["name"].InnerText, xe.Attributes["roles"].InnerText.Split(','));
						}
						catch
						{
							System.Diagnostics.Trace.WriteLine("The Xml file is improperly formatted.");
						}

						AddUserToTree(ud);
					}
				}

				userTree.EndUpdate();

				userTree.ExpandAll();
				userTree.SelectedNode = userTree.Nodes[0];
				// Calling the handler directly fills the details list with all users without
				// depending on the selection change raising AfterSelect.
				userTree_AfterSelect(null, new TreeViewEventArgs(userTree.Nodes[0], TreeViewAction.Unknown));
			}
			else
			{
				userTree.Nodes.Clear();
				userTree.Nodes.Add(new TreeNode("Users", 0 ,0));
				// The root node has to be re-added even with no users, because other code indexes
				// userTree.Nodes[0].
				userDetails.Items.Clear();

				// No Users, notify
				sbStatusBar.Text += " (No Users Found)";
			}
		}

		/// <summary>
		/// Adds a User to the tree
		/// </summary>
		private void AddUserToTree(UserData ud)
		{
			if(ud != null)
			{
				// Image 1 is the user icon; the root node uses image 0.
				TreeNode node = new TreeNode(ud.name, 1, 1);
				node.Tag = ud;

				userTree.Nodes[0].Nodes.Add(node);
			}
		}

		/// <summary>
		/// Adds a User to the details list
		/// </summary>
		private void ShowUserDetails(UserData ud)
		{
			if(ud != null)
			{
				ListViewItem lvi = new ListViewItem(ud.name, 1);
				// The roles are shown joined by ", ", so {"Admin","Guest"} reads "Admin, Guest",
				// and an empty array gives an empty cell.
				lvi.SubItems.Add(string.Join(", ", ud.roles));
				lvi.Tag = ud;

				userDetails.Items.Add(lvi);
			}
		}

		/// <summary>
		/// One UserData object is the Tag of both a tree node and its details list item, so
		/// changing its fields changes what both show on the next refresh.
		/// </summary>
		private class UserData
		{
			public string name;
			public string[] roles;

			/// <summary>
			/// Constructs an empty user
			/// </summary>
			public UserData()
			{

			}

			/// <summary>
			/// Constructs an initialized user
			/// </summary>
			/// <param name="name">The Name of the user</param>
			/// <param name="roles">The Array of roles for the user</param>
			public UserData(string name, string[] roles)
			{
				this.name = name;
				this.roles = roles;
			}
		}

		public delegate void SetRolePermissionsEventHandler(object sender, EventArgs args);
		/// <summary>
		/// Raised by SetPermissionsCommand. Nothing happens if nothing subscribes.
		/// </summary>
		public event SetRolePermissionsEventHandler SetRolePermissions;
		protected virtual void OnSetRolePermissions(EventArgs e)
		{
			// Invokes the delegates. 
			if (SetRolePermissions != null) 
				SetRolePermissions(this, e);
		}

		#endregion

		#region Command Handlers
		
		// AddUser Commands

		private void AddUserUpdate(object sender, CommandUpdateEventArgs e)
		{
			// Adding needs only a chosen file, not a selection.
			e.Command.Enabled = m_userFile.Length > 0 ;
		}

		private void AddUserCommand(object sender, CommandExecuteEventArgs e)
		{
			using(XMLAddUserForm XMLAddUserForm = new XMLAddUserForm())
			{
				if(XMLAddUserForm.ShowDialog(this) == DialogResult.OK)
				{
					// A fresh manager is made for each operation from the current file path.
					XMLLogonUserManager userMgr = new XMLLogonUserManager(m_userFile);

					try
					{
						// New users start with an empty role array; roles are assigned later
						// through Edit User.
						UserData ud = new UserData(XMLAddUserForm.UserName, new string[0]);
						userMgr.AddUser(ud.name, XMLAddUserForm.Password, ud.roles);
						System.Windows.Forms.MessageBox.Show(this, "The user was added successfully.", "Add User", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
						// The node is added only after AddUser returns, so a failed add leaves the
						// tree unchanged.
						AddUserToTree(ud);
					}
					catch(Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(this, "There was an error encountered adding the user: " + ex.Message, "Add User Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						System.Diagnostics.Trace.WriteLine(ex.ToString());
					}

					// Refreshes from the root whatever node is selected, so the list shows all
					// users, including the new one.
					userTree_AfterSelect(null, new TreeViewEventArgs(userTree.Nodes[0], TreeViewAction.Unknown));
				}
			}
		}

		private void EditUserUpdate(object sender, CommandUpdateEventArgs e)
		{
			// A selected list item is required because EditUserCommand reads SelectedItems[0].
			e.Command.Enabled = m_userFile.Length > 0  && userDetails.SelectedItems.Count > 0;
		}

		private void EditUserCommand(object sender, CommandExecuteEventArgs e)
		{
			UserData ud = userDetails.SelectedItems[0].Tag as UserData;

			if(ud != null)
			{
				using(XMLEditUserForm XMLEditUserForm = new XMLEditUserForm(ud.name, ud.roles, this.m_roles))
				{
					if(XMLEditUserForm.ShowDialog(this) == DialogResult.OK)
					{
						XMLLogonUserManager userMgr = new XMLLogonUserManager(m_userFile);

						try
						{
							// ud is the object tagged on the tree node, so the refresh below shows
							// the roles assigned here.
							ud.roles = XMLEditUserForm.AssignedRoles;
							userMgr.UpdateUser(ud.name, ud.roles);
							System.Windows.Forms.MessageBox.Show(this, "The user role(s) was changed successfully.", "User Roles Changed", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
						}
						catch(Exception ex)
						{
							System.Windows.Forms.MessageBox.Show(this, "There was an error encountered when saving the changes: " + ex.Message, "Save Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
							System.Diagnostics.Trace.WriteLine(ex.ToString());
						}

						if(this.userTree.SelectedNode != null)
						{
							// Rebuilds the details list from the currently selected node so the
							// changed roles appear.
							userTree_AfterSelect(null, new TreeViewEventArgs(userTree.SelectedNode, TreeViewAction.Unknown));
						}
					}
				}
			}
		}

		// RemoveUser Commands
		
		private void RemoveUserUpdate(object sender, CommandUpdateEventArgs e)
		{
			e.Command.Enabled = m_userFile.Length > 0  && userDetails.SelectedItems.Count > 0;
		}

		private void RemoveUserCommand(object sender, CommandExecuteEventArgs e)
		{
			UserData ud = userDetails.SelectedItems[0].Tag as UserData;

			if(ud != null)
			{
				string message = "Are you sure you want to remove the user: " + ud.name + "?";
			
				if(System.Windows.Forms.MessageBox.Show(this, message, "Remove User?", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
				{
					XMLLogonUserManager userMgr = new XMLLogonUserManager(m_userFile);

					try
					{
						userMgr.RemoveUser(ud.name);
						System.Windows.Forms.MessageBox.Show(this, "The user was removed successfully.", "Remove User", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
					}
					catch(Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(this, "There was an error encountered while removing the user: " + ex.Message, "Remove Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						System.Diagnostics.Trace.WriteLine(ex.ToString());
					}

					// Reloads from the file instead of removing the node, so the tree shows what
					// the file holds after the attempt, whether or not it succeeded.
					LoadUsers();
				}
			}
		}

		private void SetPermissionsCommand(object sender, CommandExecuteEventArgs e)
		{
			// The form does not set permissions itself; a subscriber to SetRolePermissions does.
			OnSetRolePermissions(EventArgs.Empty);
		}

		private void ChangePasswordUpdate(object sender, CommandUpdateEventArgs e)
		{
			e.Command.Enabled = m_userFile.Length > 0  && userDetails.SelectedItems.Count > 0;
		}

		private void ChangePasswordCommand(object sender, CommandExecuteEventArgs e)
		{
			UserData ud = userDetails.SelectedItems[0].Tag as UserData;

			if(ud != null)
			{
				using(ChangePasswordForm ChangePasswordForm = new ChangePasswordForm(ud.name))
				{
					if(ChangePasswordForm.ShowDialog(this) == DialogResult.OK)
					{
						XMLLogonUserManager userMgr = new XMLLogonUserManager(m_userFile);

						try
						{
							// The current roles are passed back unchanged, so only the password is
							// replaced.
							userMgr.UpdateUser(ud.name, ChangePasswordForm.NewPassword, ud.roles);
							System.Windows.Forms.MessageBox.Show(this, "The password was changed successfully.", "Password Changed", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
						}
						catch(Exception ex)
						{
							System.Windows.Forms.MessageBox.Show(this, "There was an error encountered when saving the changes: " + ex.Message, "Save Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
							System.Diagnostics.Trace.WriteLine(ex.ToString());
						}
					}
				}
			}
		}

		// File Commands

		private void SelectUserFileCommand(object sender, CommandExecuteEventArgs e)
		{
			openFileDialog.DefaultExt = "xml";
			openFileDialog.Filter     = "XML User File (*.xml)|*.xml" ;
			openFileDialog.FilterIndex = 1;
			// The browse starts in the application folder, and RestoreDirectory puts the working
			// directory back after the dialog closes.
			openFileDialog.InitialDirectory = AppUtility.AppPath;
			openFileDialog.RestoreDirectory = true;
			openFileDialog.CheckFileExists = false;

			if(openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// The dialog does not require the file to exist, but LoadUsers loads it at once,
				// and a name that does not exist yet shows no users until one is added.
				m_userFile = openFileDialog.FileName;
				// LoadUsers may append " (No Users Found)" to this path.
				sbStatusBar.Text = m_userFile;

				LoadUsers();
			}
		}

		private void FileExitCommand(object sender, CommandExecuteEventArgs e)
		{
			this.Close();
		}

		#endregion

		#region Event Handlers

		private void userTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			userDetails.BeginUpdate();
			userDetails.Items.Clear();

			// If the selected node has no tag, the it's the root node so show all users

			if(e.Node.Tag == null)
			{
				// The root's children are user nodes, each tagged with UserData, so this lists
				// every user loaded.
				foreach(TreeNode node in e.Node.Nodes)
				{
					ShowUserDetails(node.Tag as UserData);
				}
			}
			else
			{
				ShowUserDetails(e.Node.Tag as UserData);
			}

			userDetails.EndUpdate();
		}

		private void userDetails_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(userDetails.SelectedItems.Count > 0)
			{
				// Re-evaluates these two commands' enabled state now that an item is selected.
				this.m_commandManager.Commands["ChangePassword"].ProcessUpdates();
				this.m_commandManager.Commands["EditUser"].ProcessUpdates();

				// The context menu is attached only while an item is selected, so right-clicking
				// an empty selection shows no menu.
				userDetails.ContextMenu = this.detailsContextMenu;
			}
			else
			{
				userDetails.ContextMenu = null;
			}
		}

		#endregion

	}
}
