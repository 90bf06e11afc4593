namespace EVTADOR.Windows.Forms
{
	using System.Windows.Forms;
	/// <summary>
	/// This is just a page with transparent canvas.
	/// </summary>
	public class ThemedTabPage : TabPage
	{
		private XPThemeManager mgr;

		/// <summary>
		/// Constructor
		/// </summary>
		public ThemedTabPage ()
		{
			// The theme body is stretched to the full client area, so any resize has to repaint
			// all of it.
			SetStyle ( ControlStyles.ResizeRedraw, true );
			mgr = new XPThemeManager ( this );
		}
		/// <summary>
		/// Paints the background.
		/// </summary>
		/// <param name="e">The <see cref="T:System.Windows.Forms.PaintEventArgs"></see> instance containing the event data.</param>
		protected override void OnPaintBackground ( PaintEventArgs e )
		{
			if ( XPThemeManager.IsAppThemed )
			{
				try
				{
					mgr.OpenThemeData ( "TAB" );
					// State 1 is passed as-is for the body part; the whole page is filled, clipped
					// to the invalid area.
					mgr.DrawThemeBackground ( e.Graphics, (int) THEMEPART.TABP_BODY, 1, ClientRectangle, e.ClipRectangle );
					mgr.CloseThemeData();
				}
				catch
				{
					base.OnPaintBackground ( e );
				}
			}
			else
			{
				base.OnPaintBackground ( e );
			}
		}
	}
}
