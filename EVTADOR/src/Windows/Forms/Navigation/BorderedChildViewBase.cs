/*
 * Draws a one-pixel frame around a child view, taking its color from the active visual style's
 * file and color names when themed rendering is on, else from the system dark control color.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace EVTADOR.Windows.Forms.Navigation {
	public class BorderedChildViewBase : ChildViewBase
	{
		private XPThemeManager m_themeManager; 		

		public BorderedChildViewBase()
		{

			InitializeComponent();
			m_themeManager = new XPThemeManager(this);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// childTitle
			// 
			this.childTitle.Name = "childTitle";
			this.childTitle.Size = new System.Drawing.Size(328, 32);
			// 
			// panelWorkspace
			// 
			this.panelWorkspace.Name = "panelWorkspace";
			this.panelWorkspace.Size = new System.Drawing.Size(328, 232);
			//
			// Body
			//
			this.Name = "BorderedChildViewbase";
			this.Size = new System.Drawing.Size(328, 264);
			this.ResumeLayout(false);
		}

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// One is subtracted because a one-pixel DrawRectangle covers its right and bottom edge
			// pixels; a 328x264 client gives a frame ending at 327,263.
			Rectangle b = new Rectangle(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
			DrawTheBorder(e.Graphics, b);
		}

		private void DrawTheBorder(Graphics g, Rectangle rect)
		{
			try
			{
				if (XPThemeManager.RenderWithThemes)
				{
					//Draw the outer border
					string themeColorName, themeFileName;
					Color themeColor = SystemColors.ControlDark;
					themeColorName = m_themeManager.GetThemeColorName();
					themeFileName = m_themeManager.GetThemeFileName();

					// Style files are matched by substring; for Luna, any unlisted color name gets
					// the last color.
					if (themeFileName.IndexOf("Luna.msstyles") >= 0)
					{
						if (themeColorName == "NormalColor")
							themeColor = Color.FromArgb(3, 56, 147);
						else if (themeColorName == "HomeStead")
							themeColor = Color.FromArgb(99, 122, 68);
						else
							themeColor = Color.FromArgb(112, 111, 145);
					}
					else if (themeFileName.IndexOf("Royale.msstyles") >= 0)
						themeColor = Color.FromArgb(112, 111, 145);
					else
						themeColor = SystemColors.ControlDark;
					g.DrawRectangle(new Pen(themeColor, 1), rect);
				}
				else
				{
					g.DrawRectangle(SystemPens.ControlDark, rect);
				}
			}
			catch
			{
				// Any exception during theme lookup still leaves the default border drawn.
				g.DrawRectangle(SystemPens.ControlDark, rect);
			}
		}

		#endregion
	}
}
