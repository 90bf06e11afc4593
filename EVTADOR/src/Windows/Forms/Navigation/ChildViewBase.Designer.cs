namespace EVTADOR.Windows.Forms.Navigation
{
	/// <summary>
	/// The application uses the <see cref="ChildViewBase"/> class as a template to build
	/// the child views with, which are loaded into a child container by a navigation
	/// controller. It is up to you when you implement this to extend 
	/// the ChildViewBase class.
	/// </summary>
	partial class ChildViewBase : global::System.Windows.Forms.UserControl
	{
		protected TileLabel childTitle;
		protected System.Windows.Forms.Panel panelWorkspace;
		protected System.Windows.Forms.ErrorProvider errorProvider;
		private System.ComponentModel.Container components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.childTitle = new TileLabel();
            this.panelWorkspace = new System.Windows.Forms.Panel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            this.SuspendLayout();
            // 
            // childTitle
            // 
            this.childTitle.BackColor = System.Drawing.SystemColors.ControlDark;
            this.childTitle.BorderColor = System.Drawing.SystemColors.ActiveBorder;
            this.childTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.childTitle.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.childTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.childTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.childTitle.LeftColor = System.Drawing.SystemColors.ActiveCaption;
            this.childTitle.Location = new System.Drawing.Point(0, 0);
            this.childTitle.Name = "childTitle";
            this.childTitle.RightColor = System.Drawing.SystemColors.ActiveBorder;
            this.childTitle.Size = new System.Drawing.Size(624, 32);
            this.childTitle.TabIndex = 0;
            this.childTitle.Text = "Title";
            this.childTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelWorkspace
            // 
            this.panelWorkspace.AutoScroll = true;
            this.panelWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWorkspace.Location = new System.Drawing.Point(0, 32);
            this.panelWorkspace.Name = "panelWorkspace";
            this.panelWorkspace.Size = new System.Drawing.Size(624, 464);
            this.panelWorkspace.TabIndex = 1;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // ChildViewBase
            // 
            this.Controls.Add(this.panelWorkspace);
            this.Controls.Add(this.childTitle);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ChildViewBase";
            this.Size = new System.Drawing.Size(624, 496);
            this.ResumeLayout(false);

		}

		#endregion
	}
}
