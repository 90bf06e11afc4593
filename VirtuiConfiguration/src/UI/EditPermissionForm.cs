/*
 * A dialog for choosing which of three fixed roles may access one resource. The constructor fills
 * the checked list with Administrator, Dealer and User, then asks an XMLLogonUserManager resolved
 * from the kernel for the resource's current roles and name, and checks the matching items. The
 * ItemCheck handler keeps the first item checked. Save sets DialogResult to OK, and the caller
 * then reads the checked role names through AllowedRoles.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Castle.MicroKernel;
using EVTADOR.Security;

namespace EVTADOR.VIRTUi.UI
{
	/// <summary>
	/// Form that allows editing of the Roles associated to a resource.  
	/// </summary>
	public class EditPermissionForm : EVTADOR.Windows.Forms.DialogBase, IEditPermissionForm, IDialog
	{
		#region Private Constants
		/// <summary>
		/// Index of the Administrator item; it holds only because AddRoles adds Administrator
		/// first.
		/// </summary>
		private const int ADMIN_INDEX = 0;
		#endregion

		#region Private Variables
		private readonly IKernel m_kernel;
		/// <summary>
		/// Kept so LoadCurrent can ask the user manager for this resource's roles.
		/// </summary>
		private string m_resourceID;
		/// <summary>
		/// Passed to the kernel as the "userFileURL" parameter when resolving the user manager.
		/// </summary>
		private string m_userFile;
		#endregion

		#region Windows Form Designer Members
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Label themedLabel1;
		private System.Windows.Forms.Label resourceLabel;
		private System.Windows.Forms.CheckedListBox allowedRoles;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructors

		/// <summary>
		/// Initialize a new EditPermissionForm
		/// </summary>
		/// <param name="kernel">Instance of VIRTUi Container.</param>
		/// <param name="resourceID">ID of the resource to edit permissions for.</param>
		/// <param name="userFile">Location of the user file.</param>
		public EditPermissionForm(IKernel kernel, string resourceID, string userFile)
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering EditPermissionForm" );
			}
			try
			{
				InitializeComponent();

				m_kernel = kernel;
				m_resourceID = resourceID;
				m_userFile = userFile;

				// AddRoles must run before LoadCurrent, because LoadCurrent checks items by index
				// 0 to 2, and those items must already exist.
				AddRoles();
				LoadCurrent();

			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting EditPermissionForm" );
				}
			}
		}
		#endregion

		#region GUI Events - Protected Methods

		/// <summary>
		/// Overridden close event.
		/// </summary>
		protected override void OnCloseButtonClick()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering OnCloseButtonClick" );
			}
			try
			{
				// Set before the base close so the caller of ShowDialog sees Cancel.
				DialogResult = DialogResult.Cancel;
				// Call base class close form method.
				base.OnCloseButtonClick ();
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting OnCloseButtonClick" );
				}
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Add roles to the checked list box
		/// </summary>
		private void AddRoles()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering AddRoles" );
			}
			try
			{
				// The order of these three adds fixes the indices used by ADMIN_INDEX and by
				// LoadCurrent.
				allowedRoles.Items.Add (VirtuiRoles.Roles.Administrator.ToString());
				allowedRoles.Items.Add (VirtuiRoles.Roles.Dealer.ToString());
				allowedRoles.Items.Add (VirtuiRoles.Roles.User.ToString());
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting AddRoles" );
				}
			}
		}

		/// <summary>
		/// Ensure that Administrator is always checked.
		/// </summary>
		/// <param name="sender">Instance of calling control.</param>
		/// <param name="e">list of arguments passed to this event.</param>
		private void allowedRoles_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering allowedRoles_ItemCheck" );
			}
			try
			{
				//always make sure the admin role is checked.
				if(e.Index == ADMIN_INDEX)
				{
					// Overriding NewValue cancels any uncheck of Administrator. This covers
					// programmatic calls too, so LoadCurrent's SetItemChecked(0, false) still
					// leaves it checked.
					e.NewValue = CheckState.Checked;
				}
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting allowedRoles_ItemCheck" );
				}
			}

		}

		/// <summary>
		/// Load checked list box with the current roles.
		/// </summary>
		private void LoadCurrent()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering LoadCurrent" );
			}
			try
			{
				Hashtable userFileParam = new Hashtable();
				userFileParam.Add ("userFileURL",m_userFile);
				// The Hashtable supplies the constructor argument named "userFileURL" to the
				// container when it builds the manager.
				XMLLogonUserManager m = m_kernel.Resolve<XMLLogonUserManager>(userFileParam);
				string resourceName;
				string[] roles = m.GetRolesForResource(m_resourceID, out resourceName);
				resourceLabel.Text = resourceName;
				// BinarySearch needs a sorted array. For example, {"User","Administrator"} sorts
				// to {"Administrator","User"}; then Dealer is not found (a negative result), so
				// its item is left unchecked.
				Array.Sort (roles);
				// A result of zero or more means the role name was found in the resource's role
				// list.
				allowedRoles.SetItemChecked(0, (Array.BinarySearch (roles, VirtuiRoles.Roles.Administrator.ToString()) >= 0));
				allowedRoles.SetItemChecked(1, (Array.BinarySearch (roles, VirtuiRoles.Roles.Dealer.ToString()) >= 0));
				allowedRoles.SetItemChecked(2, (Array.BinarySearch (roles, VirtuiRoles.Roles.User.ToString()) >= 0));
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting LoadCurrent" );
				}
			}
		}

		/// <summary>
		/// Save click event for the form
		/// </summary>
		/// <param name="sender">Instance of calling control.</param>
		/// <param name="e">list of arguments passed to this event.</param>
		private void saveButton_Click(object sender, System.EventArgs e)
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info( "Entering saveButton_Click" );
			}
			try
			{
				// Setting DialogResult on a form shown modally closes it; Save is also the
				// AcceptButton, so Enter has the same effect.
				DialogResult = DialogResult.OK;
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info( "Exiting saveButton_Click" );
				}
			}

		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the array of allowed roles
		/// </summary>
		public string[] AllowedRoles
		{
			get
			{
				// CheckedIndices are listed in ascending order, so the result follows the list
				// order (Administrator, Dealer, User), whatever order the roles were loaded in.
				if(allowedRoles.CheckedItems.Count > 0)
				{
					string[] roles = new string[allowedRoles.CheckedItems.Count ];
					int i = 0;
					foreach (int idx in allowedRoles.CheckedIndices)
					{
						roles[i++] = allowedRoles.Items[idx].ToString ();
					}
					return roles;
				}
				else
					return new string[]{VirtuiRoles.Roles.Administrator.ToString()};
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.saveButton = new System.Windows.Forms.Button();
			this.themedLabel1 = new System.Windows.Forms.Label();
			this.resourceLabel = new System.Windows.Forms.Label();
			this.allowedRoles = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(272, 56);
			this.closeButton.Name = "closeButton";
			this.closeButton.TabIndex = 4;
			this.closeButton.Text = "&Cancel";
			// 
			// saveButton
			// 
			this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.saveButton.Location = new System.Drawing.Point(272, 16);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(88, 32);
			this.saveButton.TabIndex = 3;
			this.saveButton.Text = "&Save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// themedLabel1
			// 
			this.themedLabel1.BackColor = System.Drawing.Color.Transparent;
			this.themedLabel1.Location = new System.Drawing.Point(16, 16);
			this.themedLabel1.Name = "themedLabel1";
			this.themedLabel1.Size = new System.Drawing.Size(232, 32);
			this.themedLabel1.TabIndex = 0;
			this.themedLabel1.Text = "Select the roles allowed to access the protected resource.";
			// 
			// resourceLabel
			// 
			this.resourceLabel.BackColor = System.Drawing.Color.Transparent;
			this.resourceLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.resourceLabel.Location = new System.Drawing.Point(16, 64);
			this.resourceLabel.Name = "resourceLabel";
			this.resourceLabel.Size = new System.Drawing.Size(232, 32);
			this.resourceLabel.TabIndex = 1;
			this.resourceLabel.Text = "Resource";
			// 
			// allowedRoles
			// 
			this.allowedRoles.Location = new System.Drawing.Point(40, 104);
			this.allowedRoles.Name = "allowedRoles";
			this.allowedRoles.Size = new System.Drawing.Size(168, 52);
			this.allowedRoles.TabIndex = 2;
			this.allowedRoles.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.allowedRoles_ItemCheck);
			// 
			// EditPermissionForm
			// 
			this.AcceptButton = this.saveButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(370, 176);
			this.Controls.Add(this.allowedRoles);
			this.Controls.Add(this.resourceLabel);
			this.Controls.Add(this.themedLabel1);
			this.Controls.Add(this.saveButton);
			this.Name = "EditPermissionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Allowed Roles";
			this.Controls.SetChildIndex(this.saveButton, 0);
			this.Controls.SetChildIndex(this.themedLabel1, 0);
			this.Controls.SetChildIndex(this.resourceLabel, 0);
			this.Controls.SetChildIndex(this.allowedRoles, 0);
			this.Controls.SetChildIndex(this.closeButton, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // The container is disposed only on an explicit Dispose, and only when it has been
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}
		#region Logging Support
		/// <summary>
		/// One logger shared by all instances, named after this form's type; every method logs its
		/// entry and exit through it at Info level.
		/// </summary>
		private static readonly ILog m_logger = LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType );
		#endregion

		#region IDialog Members

		/// <summary>
		/// The IDialog members are implemented explicitly and forward straight to the Form base, so
		/// callers that hold only the interface get standard Form behaviour.
		/// </summary>
		System.Windows.Forms.DialogResult IDialog.ShowDialog(System.Windows.Forms.IWin32Window parent)
		{
			return base.ShowDialog (parent);
		}

		void IDialog.Close()
		{
			base.Close ();
		}

		void IDialog.Hide()
		{
			base.Hide();
		}

		void IDialog.Show()
		{
			base.Show();
		}

		bool IDialog.Visible
		{
			get{return base.Visible;}
			set{base.Visible = value;}
		}
		#endregion
	}
}
