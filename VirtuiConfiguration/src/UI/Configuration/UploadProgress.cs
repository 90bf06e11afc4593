/*
 * Shows a progress dialog with an animated bar and a message line, which a background task updates
 * while it polls for cancellation. m_message and m_cancel are shared between threads and are read
 * and written under TimedLock on this form. Setting Message from any thread stores the text, and
 * RefreshMessage then moves the label update onto the UI thread. The Cancel button only sets a
 * flag; the worker must read Cancelled and stop itself.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using EVTADOR.Threading;
using EVTADOR.Windows.Forms;

using Size = System.Drawing.Size;

namespace EVTADOR.VIRTUi.UI.Configuration
{
	public class UploadProgress : System.Windows.Forms.Form, IUploadProgress, IDialog
	{
		private static readonly ILog m_logger =
			LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Goes from false to true only, through the Cancel button; it is read through Cancelled.
		/// </summary>
		private bool m_cancel;
		private string m_message = "";
		/// <summary>
		/// Read once in UploadProgress_Load, so it must be set before the form is shown.
		/// </summary>
		private bool m_showCancel = true;
		private System.Windows.Forms.Label message;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		private EVTADOR.Windows.Forms.NonProgressBar nonProgressBar1;

		public UploadProgress()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering UploadProgress");
			}

			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();

				RefreshMessage();
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting UploadProgress");
				}
			}
		}

		/// <summary>
		/// this() runs first, so InitializeComponent and the first RefreshMessage have already run
		/// when the flag is stored.
		/// </summary>
		public UploadProgress(bool showCancel) : this()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering UploadProgress");
			}

			try
			{
				m_showCancel = showCancel;
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting UploadProgress");
				}
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering cancelButton_Click");
			}

			try
			{
				// Locked because a worker thread may be reading Cancelled at the same moment.
				using ( TimedLock.Lock(this) )
				{
					m_cancel = true;
				}
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting cancelButton_Click");
				}
			}
		}

		void IDialog.Show()
		{
			base.Show();
		}
		DialogResult IDialog.ShowDialog(IWin32Window parent)
		{
			return ShowDialog(parent);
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
		void IDialog.Hide()
		{
			this.Hide();
		}
		void IDialog.Close()
		{
			this.Close();
		}

		private void RefreshMessage()
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering RefreshMessage");
			}

			try
			{

				// When it is called from another thread, the method posts itself to the UI thread
				// with BeginInvoke and returns at once. The posted call then takes this branch.
				if ( ! this.InvokeRequired )
				{
					using ( TimedLock.Lock(this) )
					{
						message.Text = m_message;
						// Refresh repaints the label immediately instead of waiting for the next
						// paint cycle.
						message.Refresh();
					}
				}
				else
				{
					MethodInvoker invoker = new MethodInvoker(this.RefreshMessage);
					this.BeginInvoke(invoker);
				}
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting RefreshMessage");
				}
			}
		}

		public bool Cancelled
		{
			get
			{
				using ( TimedLock.Lock(this) )
				{
					return m_cancel;
				}
			}
		}

		public string Message
		{
			get
			{
				using ( TimedLock.Lock(this) )
				{
					return m_message;
				}
			}
			set
			{
				using ( TimedLock.Lock(this) )
				{
					m_message = value;
				}
				// Called after the lock is released; the UI-thread pass reads m_message under the
				// lock again, so the newest text is the one shown.
				RefreshMessage();
			}
		}

		private void UploadProgress_Load(object sender, System.EventArgs e)
		{
			if ( m_logger.IsInfoEnabled )
			{
				m_logger.Info("Entering UploadProgress_Load");
			}

			try
			{
				cancelButton.Visible = m_showCancel;
				// The animation starts only once the form loads.
				nonProgressBar1.Start();
			}
			finally
			{
				if ( m_logger.IsInfoEnabled )
				{
					m_logger.Info("Exiting UploadProgress_Load");
				}
			}
		}

		private void UploadProgress_Paint(
			object sender,
			PaintEventArgs e)
		{
			// Fills the whole client area with a diagonal gradient on each paint, and disposes the
			// brush afterwards.
			using ( LinearGradientBrush br = new LinearGradientBrush(
						   this.ClientRectangle,
						   SystemColors.ControlLight,
						   SystemColors.Control,
						   LinearGradientMode.ForwardDiagonal
					   ) )
			{
				e.Graphics.FillRectangle(br, this.ClientRectangle);
			}
		}

		private void InitializeComponent()
		{
			this.message = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.nonProgressBar1 = new NonProgressBar();
			this.SuspendLayout();
			//
			// message
			//
			this.message.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) |
			System.Windows.Forms.AnchorStyles.Right;
			this.message.BackColor = Color.Transparent;
			this.message.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 0 ) ));
			this.message.Location = new System.Drawing.Point(16, 24);
			this.message.Name = "message";
			this.message.Size = new System.Drawing.Size(357, 24);
			this.message.TabIndex = 0;
			this.message.Text = "message";
			this.message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cancelButton
			//
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cancelButton.Location = new System.Drawing.Point(152, 99);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			//
			// nonProgressBar1
			//
			this.nonProgressBar1.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) |
			System.Windows.Forms.AnchorStyles.Right;
			this.nonProgressBar1.BackColor = System.Drawing.Color.Transparent;
			this.nonProgressBar1.Location = new System.Drawing.Point(14, 63);
			this.nonProgressBar1.MotionStyle = EVTADOR.Windows.Forms.NonProgressBar.HighlightMotionStyle.LeftToRight;
			this.nonProgressBar1.Name = "nonProgressBar1";
			this.nonProgressBar1.Size = new System.Drawing.Size(357, 25);
			this.nonProgressBar1.Style = EVTADOR.Windows.Forms.NonProgressBar.VisualStyle.Squares;
			this.nonProgressBar1.TabIndex = 3;
			this.nonProgressBar1.UseThemes = true;
			//
			// UploadProgress
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(385, 135);
			this.ControlBox = false;
			this.Controls.Add(this.nonProgressBar1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.message);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 0 ) ));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "UploadProgress";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Progress";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.UploadProgress_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.UploadProgress_Paint);
			this.ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
