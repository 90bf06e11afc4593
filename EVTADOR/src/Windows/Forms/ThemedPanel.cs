/*
 * Lets a Panel show its parent's themed background through a partly transparent BackColor;
 * everything else is painted the stock way. Child controls and Paint handlers draw on top.
 */
using System.Drawing;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms
{
	public class ThemedPanel : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Used only for the parent background; opened on "BUTTON" and closed within each call.
		/// </summary>
		private XPThemeManager mgr;
		public ThemedPanel()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
			this.mgr = new XPThemeManager(this);
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// Opaque or unthemed panels get the stock fill; theme failures fall back to it as
			// well.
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
				// With a theme active, the background is drawn first,
				// then Paint event handlers run through base.OnPaint.
				OnPaintBackground (pe);
				base.OnPaint (pe);
			}
			else
			{
				base.OnPaint (pe);
			}
		}
	}
}
