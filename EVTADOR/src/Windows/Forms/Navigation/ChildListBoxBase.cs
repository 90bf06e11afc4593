using System.Windows.Forms;

namespace EVTADOR.Windows.Forms.Navigation
{
	/// <summary>
	/// A child view whose workspace holds a list of items on the left (itemsList), a splitter,
	/// and a data panel (panelData) that fills the rest and shows the selected item.
	/// </summary>
	public class ChildListBoxBase : ChildViewBase
	{
		protected ImageListBox itemsList;
		protected Splitter splitter;
		protected Panel panelData;

		public ChildListBoxBase()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.itemsList = new ImageListBox();
			this.splitter = new Splitter();
			this.panelData = new Panel();
			this.panelWorkspace.SuspendLayout();
			this.SuspendLayout();
			// 
			// itemsList
			// 
			this.itemsList.Dock = DockStyle.Left;
			this.itemsList.IntegralHeight = false;
			this.itemsList.Name = "itemsList";
			this.itemsList.Size = new System.Drawing.Size(140, 464);
			this.itemsList.TabIndex = 0;
			// 
			// splitter
			// 
			this.splitter.Location = new System.Drawing.Point(140, 0);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(6, 464);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// panelData
			// 
			this.panelData.AutoScroll = true;
			this.panelData.Dock = DockStyle.Fill;
			this.panelData.Name = "panelData";
			this.panelData.TabIndex = 2;
			// 
			// panelWorkspace
			// 
			this.panelWorkspace.Controls.Add(this.panelData);
			this.panelWorkspace.Controls.Add(this.splitter);
			this.panelWorkspace.Controls.Add(this.itemsList);
			// 
			// ChildListBoxBase
			// 
			this.Name = "ChildListBoxBase";
			this.panelWorkspace.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
