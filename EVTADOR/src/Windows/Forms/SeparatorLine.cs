using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// A label that draws an etched separator line along the top edge.
	/// </summary>
	public class SeparatorLine : System.Windows.Forms.Label
	{
		private bool m_useThemes;
		private XPThemeManager mgr;

		/// <summary>
		/// Constructor
		/// </summary>
		public SeparatorLine()
			: base()
		{
			this.SetStyle( ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,
				true );
			// A separator shows no border or default text; the line itself is painted here.
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Text = "";
			mgr = new XPThemeManager( this );
		}

		/// <summary>
		/// Paints the separator line and the text within the control.
		/// </summary>
		/// <param name="e"><see cref="System.Windows.Forms.PaintEventArgs"/></param>
		/// <remarks>Called by windows whenever the control needs to be rendered.</remarks>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if( this.m_useThemes && XPThemeManager.IsAppThemed )
			{
				mgr.OpenThemeData( "TREEVIEW" );
				// The line colour is read from the tree view theme class; the numbers pass
				// straight to the theme manager.
				Color c = mgr.GetThemeColor( 1, 1, 3801 );
				e.Graphics.DrawLine( new Pen( c , 1 ) , 0 , 0 ,  this.Width , 0 );
				mgr.CloseThemeData();
			}
			else
			{
				// Two one-pixel lines, dark above light, give the etched look when no theme is
				// used.
				e.Graphics.DrawLine( SystemPens.ControlDark, 0, 0, this.Width, 0 );
				e.Graphics.DrawLine( SystemPens.ControlLightLight, 0, 1, this.Width, 1 );
			}

			// The base label paint runs after the line so any text draws over it.
			base.OnPaint (e);
		}

		#region Properties
		/// <summary>
		/// Gets or sets if the control should use themed colors.
		/// </summary>
		[DefaultValue(false),
		Category("Behavior"),
		Description("Get/Set if this control uses XP themes to determine colors.")]
		public bool UseThemes
		{
			get
			{
				return m_useThemes;
			}
			set
			{
				this.m_useThemes = value;
				this.Invalidate();
			}
		}
		#endregion Properties
	}
}
