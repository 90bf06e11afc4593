namespace EVTADOR.Windows.Forms
{
	using System.Drawing;
	using System.Windows.Forms;
	/// <summary>
	/// User control with a themed, transparent background.
	/// </summary>
	public class ThemedUserControl : UserControl
	{
		/// <summary>
		/// The theme manager holds information about themed user controls.
		/// </summary>
		protected XPThemeManager mgr;

		/// <summary>
		/// Initializes a new instance of the <see cref="ThemedUserControl"/> class.
		/// </summary>
		public ThemedUserControl ( )
		{
			SetStyle ( ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true );
			mgr = new XPThemeManager ( this );
		}

		/// <summary>
		/// Paints the background.
		/// </summary>
		/// <param name="pe">The <see cref="T:System.Windows.Forms.PaintEventArgs"></see> instance containing the event data.</param>
		protected override void OnPaintBackground ( PaintEventArgs pe )
		{
			// Same rule as the radio button: the parent is drawn through only for a partly
			// transparent BackColor under visual styles.
			if ( ! XPThemeManager.IsAppThemed || BackColor.A == 255 )
			{
				base.OnPaintBackground ( pe );
				return;
			}

			try
			{
				// The "BUTTON" class is opened only to get a theme handle for drawing the parent
				// background.
				mgr.OpenThemeData("BUTTON");
				mgr.DrawThemeParentBackground ( pe.Graphics, ClientRectangle );
				mgr.CloseThemeData();
			}
			catch
			{
				base.OnPaintBackground ( pe );
			}
		}

		/// <summary>
		/// Paints the background of the control.
		/// </summary>
		/// <param name="pe">The <see cref="T:System.Windows.Forms.PaintEventArgs"></see> that contains the event data.</param>
		protected override void OnPaint ( PaintEventArgs pe )
		{
			if ( ! XPThemeManager.IsAppThemed )
			{
				base.OnPaint ( pe );
				return;
			}
			// Under visual styles the background paint is repeated before the Paint event is
			// raised.
			OnPaintBackground ( pe );
			base.OnPaint ( pe );
		}
	}
}
