/*
 * Draws Label text itself when the application is themed. The parent's background is shown through
 * a partly transparent BackColor, and the text is aligned from TextAlign, in ForeColor or in the
 * disabled look. Unthemed, it resets Region and uses stock painting; a throwing themed paint also
 * falls back to stock painting.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace EVTADOR.Windows.Forms
{
	public class ThemedLabel : System.Windows.Forms.Label
	{
		/// <summary>
		/// Protected, so derived labels can make their own theme calls on the same manager.
		/// </summary>
		protected XPThemeManager mgr;
		public ThemedLabel()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
			this.mgr = new XPThemeManager(this);
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// Only a partly transparent BackColor on a themed application draws the parent's
			// background.
			if( !XPThemeManager.IsAppThemed || this.BackColor.A == 255 )
			{
				base.OnPaintBackground(pe);
				return;
			}
			try
			{
				mgr.OpenThemeData("BUTTON");
				mgr.DrawThemeParentBackground(pe.Graphics, ClientRectangle);
				mgr.CloseThemeData();
			}
			catch
			{
				base.OnPaintBackground (pe);
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			if (XPThemeManager.IsAppThemed)
			{
				OnPaintBackground (pe);
				try
				{
					// Text fills the whole client area; the '&' hotkey is shown underlined.
					StringFormat sf = this.GetStringFormat();
					using (Brush b = new SolidBrush (this.ForeColor))
					{
						if (this.Enabled)
						{
							pe.Graphics.DrawString(
								this.Text, this.Font, b, this.ClientRectangle, sf);
						}
						else
						{
							// Disabled text uses the system's disabled look against BackColor.
							ControlPaint.DrawStringDisabled (pe.Graphics,
								this.Text, this.Font, this.BackColor, this.ClientRectangle, sf);
						}
					}
				}
				catch
				{
					base.OnPaint (pe);
				}
			}
			else
			{
				// Unthemed: the control's Region is replaced with an infinite one before stock
				// painting.
				Region region = new Region();
				region.MakeInfinite();
				this.Region = region;
				base.OnPaint (pe);
			}
		}

		/// <summary>
		/// Same TextAlign mapping as the check box: the row picks LineAlignment and the column
		/// picks Alignment.
		/// </summary>
		private StringFormat GetStringFormat ()
		{
			StringFormat sf = new StringFormat();
			sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			switch (this.TextAlign)
			{
				case ContentAlignment.BottomCenter:
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomLeft:
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.BottomRight:
					sf.Alignment = StringAlignment.Far;
					sf.LineAlignment = StringAlignment.Far;
					break;
				case ContentAlignment.MiddleCenter:
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.MiddleLeft:
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.MiddleRight:
					sf.Alignment = StringAlignment.Far;
					sf.LineAlignment = StringAlignment.Center;
					break;
				case ContentAlignment.TopCenter:
					sf.Alignment = StringAlignment.Center;
					sf.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopLeft:
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Near;
					break;
				case ContentAlignment.TopRight:
					sf.Alignment = StringAlignment.Far;
					sf.LineAlignment = StringAlignment.Near;
					break;						
			}
			return sf;
		}

	}
}
