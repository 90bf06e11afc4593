/*
 * Paints a Label with an optional linear gradient fill and an optional one-pixel colored border,
 * then lets the base Label draw its text on top. Each property setter stores its value and calls
 * Invalidate, so any change repaints the control through OnPaint.
 */
using System.Windows.Forms;

using System.Drawing.Drawing2D;

using System.Drawing;



namespace EVTADOR.Windows.Forms
{
	/// <summary>
	/// draws a gradient background
	/// </summary>
	public class GradientLabel : Label
	{
		#region member fields -------------------------------------------------------

		Color _borderColor = SystemColors.Highlight;

		Color _leftColor = SystemColors.Window;

		Color _rightColor = SystemColors.Control;

		/// <summary>
		/// Left unset, so it starts at LinearGradientMode.Horizontal, the enum's zero value.
		/// </summary>
		LinearGradientMode _direction;

		/// <summary>
		/// Gradient is off by default, so only the border is added to the plain label.
		/// </summary>
		bool _enableGradient;

		bool _enableColorBorder = true;

		#endregion


		#region constructor ---------------------------------------------------------

		public GradientLabel()
		{
			// The outline comes from OnPaint's own rectangle, not from the Label's built-in
			// border.
			BorderStyle = BorderStyle.None;
		}

		#endregion


		#region OnPaint -------------------------------------------------------------

		protected override void OnPaint(PaintEventArgs e)
		{
			// DrawRectangle covers Width+1 pixels, so a 100x20 label uses a 99x19 rectangle whose
			// outline ends on column 99, the last visible one.
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);

			//
			// draw gradient
			//
			if (_enableGradient)
			{
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

				LinearGradientBrush b =
					new LinearGradientBrush(r, _leftColor, _rightColor, _direction);
					
				e.Graphics.FillRectangle(b, r);
			}


			//
			// draw border
			//
			if (_enableColorBorder)
			{
				e.Graphics.DrawRectangle(new Pen(_borderColor), r);
			}

			// Called after the fill and border so the text is drawn over them.
			base.OnPaint(e);
		}

		#endregion


		#region properties ----------------------------------------------------------

		public Color LeftColor 
		{ 
			get { return _leftColor; } 
			set { _leftColor = value; Invalidate();  } 
		}



		public Color RightColor 
		{ 
			get { return _rightColor; } 
			set { _rightColor = value; Invalidate();  } 
		}



		public Color BorderColor 
		{ 
			get { return _borderColor; } 
			set { _borderColor = value; Invalidate(); } 
		}



		public LinearGradientMode Direction 
		{ 
			get { return _direction; } 
			set { _direction = value; Invalidate(); } 
		}



		public bool EnableGradient 
		{ 
			get { return _enableGradient; } 
			set { _enableGradient = value; Invalidate(); } 
		}



		public bool EnableColorBorder
		{
			get { return _enableColorBorder; }
			set { _enableColorBorder = value; Invalidate(); }
		}

		#endregion
	}
}
