using System;
using System.Drawing;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// Base form for fixed-size dialogs. It creates and adds the close button; derived forms
	/// only place it. Clicking it calls OnCloseButtonClick, which closes the dialog.
	/// </summary>
	public class DialogBase : Form
	{
		protected Button closeButton;

		public DialogBase()
		{
			this.closeButton = new Button();
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(88, 32);
			this.closeButton.Text = "&Close";
			this.closeButton.Click += new EventHandler(this.closeButton_Click);
			this.Controls.Add(this.closeButton);

			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
		}

		/// <summary>
		/// Called when the close button is clicked; closes the dialog.
		/// </summary>
		protected virtual void OnCloseButtonClick()
		{
			this.Close();
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			OnCloseButtonClick();
		}
	}
}
